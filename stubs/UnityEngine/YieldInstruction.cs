// Stand-in for UnityEngine.YieldInstruction (outside code, not in the repository).
// The base of what a coroutine can wait for.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
