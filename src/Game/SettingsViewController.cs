/*
 * Runs the settings dialog. The static Present call loads the "SettingsDialog" prefab and hands
 * this controller to the view, which reads and writes each setting through the Is and Set methods.
 * Those methods go straight to the shared UserInfo and AppUserInfo singletons. While the dialog is
 * open, the controller listens for game-context updates and reconfigures the view so it shows
 * fresh values; the listener is attached in the create callback and detached on dismiss. Social
 * login wraps asynchronous authentication in a processing dialog and reports failure with a
 * message dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;
using Belsavel.Audio;
using Belsavel.Social;

namespace Belsavel.Game
{
  public class SettingsViewController : IViewEventSubscriber, IViewDismissSubscriber
  {
    /// <summary>
    /// Set only once the prefab has loaded, so it stays null until the create callback runs; code
    /// that can run earlier has to check it.
    /// </summary>
    private SettingsView _settingsView;

    public SettingsViewController ()
    {
    }

    public static void Present(SettingsViewController controller)
    {
      controller.ShowView();
    }

    private void ShowView()
    {
      // The snapshot is paused and shown before the dialog exists; the SnapshotRemovalBehavior
      // attached to the dialog below is paired with this call.
      MainCanvasSnapshotter.PauseAndDisplay();

      ViewManagerRegistry.MainViewManager.Create<Dialog>("SettingsDialog", delegate(Dialog dialog) {
        _settingsView = dialog.gameObject.GetComponent<SettingsView>();
        _settingsView.Configure(this);
        dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
        dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
        dialog.SubscribeToViewEvents(this);
        dialog.Show();

        // Subscribing only after the view exists means no update reaches a null view.
        // OnViewDismiss undoes it, so every shown dialog must be dismissed, or the static event
        // keeps a reference to this controller.
        AddListeners();
      });
    }

    public void OnViewDismiss(GameObject view)
    {
      RemoveListeners();
      view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
    }

    private void AddListeners()
    {
      GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
    }

    private void RemoveListeners()
    {
      GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
    }

    /// <summary>
    /// Re-runs Configure so the toggles reflect values changed elsewhere; the dictionary of updated
    /// keys is not inspected.
    /// </summary>
    private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
    {
      if(_settingsView != null) {
        _settingsView.Configure(this);
      }
    }

    public bool IsSoundEffectsOn()
    {
      return UserInfo.Instance.EffectsSoundEnabled;
    }

    public bool IsMusicSoundOn()
    {
      return UserInfo.Instance.MusicSoundEnabled;
    }

    public bool IsHintsOn()
    {
      return AppUserInfo.Instance.HintsEnabled;
    }

    public bool IsNotificationsOn()
    {
      return UserInfo.Instance.AllLocalNotificationEnabled;
    }

    public bool IsRotationOn()
    {
      return UserInfo.Instance.RotationEnabled;
    }

    public bool IsRotationAvailable()
    {
      return ApplicationController.Instance.RotationAvailable;
    }

    public void SetNotifications(bool newValue)
    {
      UserInfo.Instance.AllLocalNotificationEnabled = newValue;
    }

    public void SetSoundEffects(bool newValue)
    {
      UserInfo.Instance.EffectsSoundEnabled = newValue;
      // Master SFX volume becomes 0 when the effect is turned off and 1 when it is on, so the
      // stored flag and the audio level stay in step.
      AudioController.Instance.SetMasterVolumeSFX(newValue == false ? 0 : 1);
    }

    public void SetMusicSound(bool newValue)
    {
      UserInfo.Instance.MusicSoundEnabled = newValue;
      AudioController.Instance.SetMasterVolumeMusic(newValue == false ? 0 : 1);
    }

    public void SetHints(bool newValue)
    {
      AppUserInfo.Instance.HintsEnabled = newValue;
    }

    public void SetRotation(bool newValue)
    {
      UserInfo.Instance.RotationEnabled = newValue;
    }

    public void PresentFAQDialog()
    {
      FAQViewController.Present(new FAQViewController());
    }

    public void OpenSocialPlatform()
    {
      if(SocialPlatformUtils.Instance.Authenticated()) {
        SocialPlatformUtils.Instance.ShowAchievementUI();
      } else {
        ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
        // The processing dialog is dismissed first in both outcomes. On success the view is
        // reconfigured so it shows the signed-in state before the achievement UI opens.
        SocialPlatformUtils.Instance.Authenticate(delegate(bool success) {
          ProcessingViewController.Dismiss();
          if(success) {
            _settingsView.Configure(this);
            SocialPlatformUtils.Instance.ShowAchievementUI();
          } else {
            string message = AppStrings.Instance.StringForKey("GOOGLE_PLAY:LOGIN_ERROR");
            MessageViewController.Present(new MessageViewController(AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"), message), ViewPresentation.Immediate);
          }
        });
      }
    }

    public void OpenSocialPlatformLogout()
    {
      SocialPlatformUtils.Instance.SignOut();
    }

    public bool IsGooglePlayLoggedIn()
    {
      return SocialPlatformUtils.Instance.Authenticated();
    }

    public void FacebookLogin()
    {
      AppFacebookHelper.Instance.Login();
    }

    public void FacebookLogout()
    {
      AppFacebookHelper.Instance.Logout();
    }
  }
}
