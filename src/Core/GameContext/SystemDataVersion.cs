/*
 * The system data version string (SDV) that the server sends in the game context under
 * "SystemDataVersion".
 */
namespace Belsavel.Core.GameContext
{
	public class SystemDataVersion : GameContextModel<string, SystemDataVersion>
	{
		public string SDV { get { return Data; } }

		void Awake()
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				propertyName = "SystemDataVersion";
			}
		}
	}
}
