/*
 * Plays a mesh animation clip (a .pbin file named by pbinPath) on its object. The clip data is
 * art that is not part of the code, so each play lasts clipLength seconds; after numberOfPlays
 * plays (or never, when looping) it tells its delegate that the clip has finished.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class S8Mesh : MonoBehaviour
    {
        public IS8MeshDelegate animationDelegate;
        public Material material;
        public int numberOfPlays = 1;
        public bool looping;
        public string pbinPath;
        public float clipLength = 0.5f;
        public bool playing;
        float _elapsed;

        public void ResetAndPlay()
        {
            _elapsed = 0;
            playing = true;
        }

        void Update()
        {
            if (!playing)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            if (!looping && _elapsed >= clipLength * numberOfPlays)
            {
                playing = false;
                if (animationDelegate != null)
                {
                    animationDelegate.AnimationDidFinish();
                }
            }
        }
    }
}
