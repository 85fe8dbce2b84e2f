// Stand-in for UnityEngine.UI's Toggle: setting isOn to a new value tells the onValueChanged listeners.
namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public class ToggleEvent : Events.UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool _isOn;

		public bool isOn
		{
			get { return _isOn; }
			set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
		}

		internal override void ResetEngineState(GameObject newOwner)
		{
			base.ResetEngineState(newOwner);
			onValueChanged = new ToggleEvent();
		}
	}
}
