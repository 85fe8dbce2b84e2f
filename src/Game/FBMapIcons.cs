/*
 * The Facebook pictures on a world-map node. The player's picture sits at the node of the furthest
 * level the player has reached (or wherever it is forced) while Facebook is connected; friends'
 * pictures sit at the node of their furthest level, from the "Leaderboard" model (Facebook id to
 * level). A picture can be detached to fly to another node, where AttachMyPicture moves it over
 * the given seconds and FinishFlyingPicture sets it down. Pictures are blank placeholders named
 * after their Facebook id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Social;

namespace Belsavel.Game
{
    public class Leaderboard : GameContextModel<StringToIntDictionaryMessage, Leaderboard>
    {
    }

    public class FBMapIcons
    {
        readonly int _levelId;
        readonly GameObject _parent;
        readonly Vector3 _offset;
        bool _forceMyPicture;
        GameObject _myPicture;
        readonly List<GameObject> _friends = new List<GameObject>();

        public FBMapIcons(int levelId, GameObject parent, float xOffset, float yOffset)
        {
            _levelId = levelId;
            _parent = parent;
            _offset = new Vector3(xOffset, yOffset, 0f);
        }

        bool IsPlayersLevel
        {
            get
            {
                var progress = PuzzleLevelProgressDictionary.Instance;
                return progress.LevelProgressForLevel(_levelId) != null && progress.LevelProgressForLevel(_levelId + 1) == null;
            }
        }

        public void SetupPictures(bool forceShowMyPicture)
        {
            _forceMyPicture = forceShowMyPicture;
            SetupMyPicture();
            LoadFriends();
        }

        public void SetupMyPicture()
        {
            bool show = FacebookHelper.Instance.IsConnected && (_forceMyPicture || IsPlayersLevel);
            if (!show)
            {
                Object.Destroy(_myPicture);
                _myPicture = null;
            }
            else if (_myPicture == null)
            {
                _myPicture = MakePicture("me");
            }
        }

        public void LoadFriends()
        {
            DestroyFriends();
            if (!Leaderboard.Instance.HasData())
            {
                return;
            }
            foreach (KeyValuePair<string, int> friend in Leaderboard.Instance.Data.data)
            {
                if (friend.Value == _levelId)
                {
                    _friends.Add(MakePicture(friend.Key));
                }
            }
        }

        public void DestroyFriends()
        {
            foreach (GameObject friend in _friends)
            {
                Object.Destroy(friend);
            }
            _friends.Clear();
        }

        public GameObject DetachMyPicture()
        {
            GameObject picture = _myPicture;
            if (picture != null)
            {
                picture.transform.SetParent(null, true);
            }
            _myPicture = null;
            return picture;
        }

        public void AttachMyPicture(GameObject picture, float duration)
        {
            _myPicture = picture;
            picture.transform.SetParent(_parent.transform, true);
            CoroutineHelper.StartCoroutine(Fly(picture, duration));
        }

        public void FinishFlyingPicture()
        {
            if (_myPicture != null)
            {
                _myPicture.transform.localPosition = _offset;
            }
        }

        IEnumerator Fly(GameObject picture, float duration)
        {
            Vector3 start = picture.transform.localPosition;
            for (float elapsed = 0f; elapsed < duration && picture == _myPicture; elapsed += Time.deltaTime)
            {
                picture.transform.localPosition = Vector3.Lerp(start, _offset, elapsed / duration);
                yield return null;
            }
            FinishFlyingPicture();
        }

        GameObject MakePicture(string fbuid)
        {
            var picture = new GameObject(fbuid);
            picture.AddComponent<Image>();
            picture.transform.SetParent(_parent.transform, false);
            picture.transform.localPosition = _offset;
            return picture;
        }
    }
}
