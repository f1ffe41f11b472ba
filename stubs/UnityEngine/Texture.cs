// Stand-in for UnityEngine.Texture and Texture2D (outside code, not in the repository). Sizes only, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
        public int anisoLevel = 1;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
