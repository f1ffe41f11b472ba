// Stand-in for UnityEngine.AudioClip (outside code, not in the repository). A blank clip: a name and a length in seconds.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
    }
}
