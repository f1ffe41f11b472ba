// Stand-in for UnityEngine.Coroutine (outside code, not in the repository).
// A routine run by the frame loop. It waits a frame on null (or anything else), and until done on AsyncOperation or
// WWW.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal bool mDone;
        internal int mLastFrame;
        private IEnumerator mRoutine;
        private object mWait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
        }

        internal bool Ready()
        {
            AsyncOperation op = mWait as AsyncOperation;
            if (op != null)
                return op.isDone;
            WWW www = mWait as WWW;
            // Frames run faster than real time: a request waited on finishes within the frame (up to 5 s).
            if (www != null)
                return System.Threading.SpinWait.SpinUntil(() => www.isDone, 5000);
            return true;
        }

        // Runs to the next yield, or to the end.
        internal void Advance()
        {
            mLastFrame = Engine.sFrame;
            bool more;
            try
            {
                more = mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                mDone = true;
                return;
            }
            if (!more)
                mDone = true;
            else
                mWait = mRoutine.Current;
        }
    }
}
