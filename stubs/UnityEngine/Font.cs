// Stand-in for UnityEngine.Font (outside code, not in the repository). Holds no glyphs.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size)
        {
        }
    }
}
