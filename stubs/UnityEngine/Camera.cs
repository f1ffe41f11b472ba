// Stand-in for UnityEngine.Camera (outside code, not in the repository). Only held in a field by the game.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }
}
