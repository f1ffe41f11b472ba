// Stand-in for UnityEngine.Screen (outside code, not in the repository).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }
}
