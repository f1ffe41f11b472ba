// Stand-in for UnityEngine.AudioSource (outside code, not in the repository). Sounds nothing: it keeps its clip and
// its loop switch.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip shot)
        {
        }
    }
}
