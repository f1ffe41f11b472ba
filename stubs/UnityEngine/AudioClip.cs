// Stand-in for UnityEngine.AudioClip (outside code, not in the repository). A blank clip with a name; Resources.Load
// gives one.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
