// Stand-in for the Unity engine's WaitForSeconds: a coroutine yield value that waits the given seconds of game time.
namespace UnityEngine
{
    public class WaitForSeconds : YieldInstruction
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
