// Stand-in for UnityEngine.Texture and Texture2D (outside code, not in the repository). No pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int anisoLevel = 1;
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }
    }
}
