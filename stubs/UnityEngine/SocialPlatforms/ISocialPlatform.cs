// Stand-in for the Unity engine's ISocialPlatform.
using System;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Declares fewer members than Unity's ISocialPlatform.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
