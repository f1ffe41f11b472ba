// Stand-in for UnityEngine.Coroutine (outside code, not in the repository).
// A routine run by the frame loop. It waits a frame on null (or anything else), game time on WaitForSeconds, until
// done on AsyncOperation, WWW or another Coroutine; a yielded IEnumerator runs inside it to its end first.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal bool mDone;
        internal int mLastFrame;
        private Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private object mWait;
        private double mWakeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        internal bool Ready()
        {
            if (mWait is WaitForSeconds)
                return Time.sTime + 1e-6 >= mWakeTime;
            AsyncOperation op = mWait as AsyncOperation;
            if (op != null)
                return op.isDone;
            WWW www = mWait as WWW;
            // Frames run faster than real time: a request waited on finishes within the frame (up to 5 s).
            if (www != null)
                return System.Threading.SpinWait.SpinUntil(() => www.isDone, 5000);
            Coroutine other = mWait as Coroutine;
            if (other != null)
                return other.mDone;
            return true;
        }

        // Runs to the next yield that waits, or to the end.
        internal void Advance()
        {
            mLastFrame = Engine.sFrame;
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    mDone = true;
                    return;
                }
                if (mDone)
                    return;
                if (!more)
                {
                    mStack.Pop();
                    if (mStack.Count == 0)
                        mDone = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    mStack.Push(nested);
                    continue;
                }
                mWait = current;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                    mWakeTime = Time.sTime + wait.mSeconds;
                return;
            }
        }
    }
}
