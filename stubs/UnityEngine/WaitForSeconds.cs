// Stand-in for UnityEngine.WaitForSeconds (outside code, not in the repository).
// A coroutine waits that much game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }
}
