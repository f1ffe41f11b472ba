// Stand-in for UnityEngine.Collider and BoxCollider (outside code, not in the repository). No physics; keeps its switch.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }
}
