/*
 * Wraps the games service behind SocialPlatformUtils, whose Instance creates a
 * SocialPlatformUtilsAndroid on first access and returns that same object afterwards. The Android
 * version configures and activates Play Games in Initialize. It then routes sign-in, scores,
 * achievements and UI through UnityEngine.Social or PlayGamesPlatform.Instance. Initialize should
 * run before the UnityEngine.Social calls, since activation is what makes Play Games the platform
 * those calls reach. SocialPlatformUtilsDefault implements every member with no effect.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Belsavel.Social {
  /// <summary>
  /// The interface for all social platform classes.  The instance should only be accessed from Instance.
  /// Add a utility method to Instance to do platform specific code
  /// </summary>
  public abstract class SocialPlatformUtils {
    private static SocialPlatformUtils _instance;
    /// <summary>
    /// Gets the singleton for the platform.
    /// </summary>
    /// <value>The instance.</value>
    public static SocialPlatformUtils Instance {
      get {
        // Instance always builds the Android version; the default class is never picked here.
        if (_instance == null) {
          _instance = new SocialPlatformUtilsAndroid();
        }
        return _instance;
      }
    }

    public abstract void Initialize();
    public abstract void Authenticate(Action<bool> callback);
    public abstract bool Authenticated();
    public abstract void ShowLeaderboardUI(string leaderboardName);
    public abstract void ReportScore(long highScore, string leaderboardName, Action<bool> callback);
    public abstract void UnlockAchievement(string achievementName, Action<bool> callback);
    public abstract void ShowAchievementUI();
    public abstract void SignOut();
  }

  public class SocialPlatformUtilsAndroid : SocialPlatformUtils {
    public override void Initialize () {
      // A builder with no options set yields the plugin's default client configuration.
      PlayGamesClientConfiguration.Builder builder = new PlayGamesClientConfiguration.Builder ();
      PlayGamesClientConfiguration config = builder.Build ();
      PlayGamesPlatform.InitializeInstance (config);
      // We need to activate the PlayGamesPlatform manually in order to
      // register it properly
      PlayGamesPlatform.Activate ();
    }

    public override void Authenticate(Action<bool> callback) {
      // The wrapper lets callers pass a null callback.
      UnityEngine.Social.localUser.Authenticate((System.Boolean success) => {
        if (callback != null) {
          callback(success);
        }
      });
    }

    public override bool Authenticated() {
      return UnityEngine.Social.localUser.authenticated;
    }

    public override void ShowLeaderboardUI(string leaderboardName) {
      // Calls the plugin directly by leaderboard id, not through UnityEngine.Social.
      PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardName);
    }

    public override void ReportScore(long highScore, string leaderboardName, Action<bool> callback) {
      // A null leaderboard name returns at once, and the callback is never invoked.
      if (leaderboardName == null) {
        return;
      }
      UnityEngine.Social.ReportScore(highScore, leaderboardName, callback);
    }
    
    public override void UnlockAchievement(string achievementName, Action<bool> callback) {
      // Progress of 100.0 is the full percentage, which marks the achievement unlocked.
      UnityEngine.Social.ReportProgress(achievementName, 100.0, callback);
    }

    public override void ShowAchievementUI() {
      UnityEngine.Social.ShowAchievementsUI();
    }

    public override void SignOut() {
      PlayGamesPlatform.Instance.SignOut();
    }
  }

  /// <summary>
  /// Reports not authenticated and never invokes callbacks, so code waiting on Authenticate gets no
  /// answer.
  /// </summary>
  public class SocialPlatformUtilsDefault : SocialPlatformUtils {
    public override void Initialize() {
    }

    public override void Authenticate(Action<bool> callback) {}

    public override bool Authenticated () {
      return false;
    }

    public override void ShowLeaderboardUI(string leaderboardName) {
    }
    public override void ReportScore(long highScore, string leaderboardName, Action<bool> callback) {
    }
    public override void UnlockAchievement(string achievementName, Action<bool> callback) {
    }
    public override void ShowAchievementUI() {
    }
    public override void SignOut() {
    }
  }
}
