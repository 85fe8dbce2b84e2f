// Stand-in for UnityEngine.UI's Button: Click() plays the player's tap (stand-in only).
namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void Click() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }

		internal override void ResetEngineState(GameObject newOwner)
		{
			base.ResetEngineState(newOwner);
			onClick = new ButtonClickedEvent();
		}
	}
}
