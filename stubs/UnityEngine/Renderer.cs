// Stand-in for UnityEngine.Renderer (outside code, not in the repository). Draws nothing; keeps its switch.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
