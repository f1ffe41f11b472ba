// Stand-in for UnityEngine.MonoBehaviour (outside code, not in the repository).
// The base of the game's scripts: the engine finds their messages (Awake, Start, Update...) by name, and runs their
// Invokes and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        // OnEnable has run without a matching OnDisable: enabled, on an active object.
        internal bool mLive;
        internal bool mStarted;

        public void Invoke(string methodName, float time)
        {
            Engine.sInvokes.Add(new Invocation(this, methodName, Time.sTime + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.sInvokes.RemoveAll(delegate(Invocation i) { return i.mTarget == this && i.mMethod == methodName; });
        }

        // Runs the routine at once up to its first yield; it goes on from the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                System.Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.sCoroutines.Add(c);
            c.Advance();
            return c;
        }
    }
}
