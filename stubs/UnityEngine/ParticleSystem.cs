// Stand-in for UnityEngine.ParticleSystem (outside code, not in the repository). Emits nothing; keeps its state.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        private bool mPlaying;

        public bool isPlaying
        {
            get { return mPlaying; }
        }

        public void Play()
        {
            mPlaying = true;
        }
    }
}
