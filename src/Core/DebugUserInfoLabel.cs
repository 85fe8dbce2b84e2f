/*
 * Shows the current user's id in the Text component on the same object. The Text is looked up once
 * in Awake, and its text is rewritten every frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Core.GameContext;


namespace Belsavel.Core
{
    [RequireComponent(typeof(Text))]
    public class DebugUserInfoLabel : MonoBehaviour
    {
        public enum UserInfoProperty {
            UserId
        }

        public UserInfoProperty displayedProperty;

        Text _label;

        void Awake()
        {
            _label = gameObject.GetRequiredComponent<Text>();
        }

        void Update()
        {
            _label.text = UserInfo.Instance.Id.ToString();
        }
    }
}
