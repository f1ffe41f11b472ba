// Stand-in for UnityEngine.AsyncOperation (outside code, not in the repository).
// A scene loading in the background (Application.LoadLevelAsync). Progress rises over three frames to 0.9 and stays
// there while allowSceneActivation is false; then the scene loads and the operation is done.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string mSceneName;
        internal int mSteps;
        internal float mProgress;
        internal bool mDone;

        internal AsyncOperation()
        {
            allowSceneActivation = true;
        }

        public bool isDone
        {
            get { return mDone; }
        }

        public float progress
        {
            get { return mProgress; }
        }

        public bool allowSceneActivation { get; set; }
    }
}
