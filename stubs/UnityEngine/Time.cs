// Stand-in for UnityEngine.Time (outside code, not in the repository).
// Game time follows the frame loop, a fixed 0.02 s a frame, with one FixedUpdate a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double sTime;

        public static float time
        {
            get { return (float)sTime; }
        }

        public static float deltaTime
        {
            get { return (float)Engine.FrameTime; }
        }

        public static float fixedDeltaTime
        {
            get { return (float)Engine.FrameTime; }
        }
    }
}
