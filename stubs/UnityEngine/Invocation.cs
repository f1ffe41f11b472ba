// Stand-in for Unity's pending Invoke calls (outside code, not in the repository).
// A pending MonoBehaviour.Invoke or InvokeRepeating.
namespace UnityEngine
{
    internal sealed class Invocation
    {
        internal MonoBehaviour mTarget;
        internal string mMethod;
        // Game time when it is due.
        internal double mTime;
        // Seconds between calls; 0 for a single call.
        internal float mRepeat;

        internal Invocation(MonoBehaviour target, string method, double time, float repeat)
        {
            mTarget = target;
            mMethod = method;
            mTime = time;
            mRepeat = repeat;
        }
    }
}
