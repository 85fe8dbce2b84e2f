/*
 * The settings dialog: one toggle for each setting, shown from the controller by Configure and
 * written back through it when the player flips it (rotation only where it is available), and a
 * button that opens the social platform.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class SettingsView : MonoBehaviour, IConfigurable<SettingsViewController>
    {
        public Toggle soundEffectsToggle;
        public Toggle musicToggle;
        public Toggle hintsToggle;
        public Toggle notificationsToggle;
        public Toggle rotationToggle;
        public Button socialPlatformButton;

        SettingsViewController _controller;

        public void Configure(SettingsViewController controller)
        {
            _controller = null;
            soundEffectsToggle.isOn = controller.IsSoundEffectsOn();
            musicToggle.isOn = controller.IsMusicSoundOn();
            hintsToggle.isOn = controller.IsHintsOn();
            notificationsToggle.isOn = controller.IsNotificationsOn();
            rotationToggle.isOn = controller.IsRotationOn();
            rotationToggle.interactable = controller.IsRotationAvailable();
            _controller = controller;
        }

        void Awake()
        {
            soundEffectsToggle.onValueChanged.AddListener(on => { if (_controller != null) _controller.SetSoundEffects(on); });
            musicToggle.onValueChanged.AddListener(on => { if (_controller != null) _controller.SetMusicSound(on); });
            hintsToggle.onValueChanged.AddListener(on => { if (_controller != null) _controller.SetHints(on); });
            notificationsToggle.onValueChanged.AddListener(on => { if (_controller != null) _controller.SetNotifications(on); });
            rotationToggle.onValueChanged.AddListener(on => { if (_controller != null) _controller.SetRotation(on); });
            socialPlatformButton.onClick.AddListener(() => _controller.OpenSocialPlatform());
        }
    }
}
