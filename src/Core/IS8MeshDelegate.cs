/*
 * Told by an S8Mesh when its clip has finished playing.
 */
namespace Belsavel.Core
{
    public interface IS8MeshDelegate
    {
        void AnimationDidFinish();
    }
}
