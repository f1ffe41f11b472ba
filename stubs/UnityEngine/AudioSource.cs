// Stand-in for UnityEngine.AudioSource (outside code, not in the repository). Sounds nothing: a played clip
// counts as playing for its length of game time (Time.time), or until Stop when it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool mPlaying;
        private float mPlayEnd;
        private float mOneShotEnd;

        public bool isPlaying
        {
            get
            {
                float now = Time.time;
                return (mPlaying && (loop || now < mPlayEnd)) || now < mOneShotEnd;
            }
        }

        public void Play()
        {
            if (clip == null)
                return;
            mPlaying = true;
            mPlayEnd = Time.time + clip.length;
        }

        public void Stop()
        {
            mPlaying = false;
            mOneShotEnd = 0f;
        }

        public void PlayOneShot(AudioClip shot)
        {
            float end = Time.time + shot.length;
            if (end > mOneShotEnd)
                mOneShotEnd = end;
        }
    }
}
