/*
 * Drives the gopher's mesh animation. Configure binds a gopher, makes it the mesh's animation
 * delegate so finished clips report back to it, and loads the material. Refresh turns the gopher's
 * current AnimationState into a clip under the gopher folder and restarts the mesh with it. Clips
 * play once without looping, so any repeat comes from the gopher asking for the same clip again.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class TilePrimaryPropertyGopherBoardView :  MonoBehaviour, Core.IConfigurable<TilePrimaryPropertyGopher>
    {
        [SerializeField] private S8Mesh _animation;
        [SerializeField] private MeshRenderer _meshRenderer;

        private TilePrimaryPropertyGopher _gopher;
        public bool isInitialized = false;

        // Use this for initialization
        public void Configure(TilePrimaryPropertyGopher gopher)
        {
            // Making the gopher the delegate is what lets finished clips call back into its
            // AnimationDidFinish.
            _gopher = gopher;
            _animation.animationDelegate = gopher;

            // The renderer stays hidden until the material arrives, and isInitialized becomes true
            // only in that callback.
            _meshRenderer.enabled = false;

            MaterialLoader.LoadMaterialOnObject(_animation.gameObject, "gopher_material", delegate(Material material)
            {
                _animation.material = material;

                _meshRenderer.enabled = true;
                _meshRenderer.material = material;
                isInitialized = true;
            });
        }

        /// <summary>
        /// Each AnimationState maps to one file. A state with no mapping leaves the name null, and
        /// LoadAsset then keeps the current clip playing.
        /// </summary>
        public void Refresh()
        {
            string animationName = null;
            int numberOfPlays = 1;
            bool looping = false;

            switch (_gopher.animationState)
            {
                case (TilePrimaryPropertyGopher.AnimationState.DigIn):
                    animationName = "obstacle_gopher_advance_enter.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.DigOut):
                    animationName = "obstacle_gopher_advance_exit.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.DizzyStart):
                    animationName = "obstacle_gopher_stun_start.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.Dizzy):
                    animationName = "obstacle_gopher_stun_loop.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.DizzyEnd):
                    animationName = "obstacle_gopher_stun_end.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.FallStart):
                    animationName = "obstacle_gopher_fall_start.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.Fall):
                    animationName = "obstacle_gopher_fall_loop.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.FallEnd):
                    animationName = "obstacle_gopher_fall_end.pbin";
                    break;

                case (TilePrimaryPropertyGopher.AnimationState.Idle):
                    animationName = "obstacle_gopher_idle.pbin";
                    break;

                default:
                    break;
            }

            LoadAsset(animationName, numberOfPlays, looping);
        }

        private void LoadAsset(string assetName, int numberOfPlays, bool looping)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return;
            }

            _animation.numberOfPlays = numberOfPlays;
            _animation.looping = looping;

            // Example: DigIn gives the path gopher/obstacle_gopher_advance_enter.pbin, after which
            // the mesh resets and plays it.
            _animation.pbinPath = string.Format("gopher/{0}", assetName);
            _animation.ResetAndPlay();
        }
    }
}
