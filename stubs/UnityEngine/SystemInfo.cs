// Stand-in for the Unity engine's SystemInfo: describes this machine.
namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>
		/// A fresh random id each run, unlike Unity's per-device value.
		/// </summary>
		static readonly string _id = System.Guid.NewGuid().ToString("N");

		public static string deviceUniqueIdentifier { get { return _id; } }
		public static string deviceModel { get { return "Desktop"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}
}
