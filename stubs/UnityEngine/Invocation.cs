// Stand-in for Unity's pending Invoke calls (outside code, not in the repository).
// A pending MonoBehaviour.Invoke.
namespace UnityEngine
{
    internal sealed class Invocation
    {
        internal MonoBehaviour mTarget;
        internal string mMethod;
        // Game time when it is due.
        internal double mTime;

        internal Invocation(MonoBehaviour target, string method, double time)
        {
            mTarget = target;
            mMethod = method;
            mTime = time;
        }
    }
}
