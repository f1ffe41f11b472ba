// Stand-in for UnityEngine.ParticleEmitter, the legacy particles (outside code, not in the repository). Emits nothing.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;

        public int particleCount
        {
            get { return 0; }
        }
    }
}
