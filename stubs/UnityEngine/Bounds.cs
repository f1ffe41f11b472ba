// Stand-in for UnityEngine.Bounds (outside code, not in the repository).
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size;
    }
}
