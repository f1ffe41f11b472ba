/*
 * Drives a row-clear effect made of four particle systems, but only on a Windows player or the
 * Windows editor. There, Play activates and starts all four systems, and FixedUpdate deactivates
 * the whole object once none of them is playing. On other platforms Play does nothing.
 */
using UnityEngine;

public class GH_RowClearParticleEffect : MonoBehaviour {

    public ParticleSystem mParticleSystemLeft;
    public ParticleSystem mParticleSystemRight;
    public ParticleSystem mParticleSystemLightLeft;
    public ParticleSystem mParticleSystemLightRight;

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (!gameObject.activeSelf) {
            return;
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
           Application.platform == RuntimePlatform.WindowsEditor) {
            if (!mParticleSystemLeft.isPlaying &&
               !mParticleSystemRight.isPlaying &&
               !mParticleSystemLightLeft.isPlaying &&
               !mParticleSystemLightRight.isPlaying) {
                gameObject.SetActive(false);
            }
        }
    }

    public void Play()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
           Application.platform == RuntimePlatform.WindowsEditor) {
           mParticleSystemLeft.gameObject.SetActive(true);
           mParticleSystemLeft.Play();
           
           mParticleSystemRight.gameObject.SetActive(true);
           mParticleSystemRight.Play();
           
           mParticleSystemLightLeft.gameObject.SetActive(true);
           mParticleSystemLightLeft.Play();
           
           mParticleSystemLightRight.gameObject.SetActive(true);
           mParticleSystemLightRight.Play();
        }
    }

    /// <summary>
    /// Removes itself from AnimationCompleted first, so it runs once per subscription. It hides the
    /// tk2dSprite on every platform, but deactivates the object only off Windows, because on
    /// Windows FixedUpdate handles that once the particles stop.
    /// </summary>
    public static void AnimationCompleteDelegate(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    {
        ani.AnimationCompleted -= AnimationCompleteDelegate;
        ani.GetComponent<tk2dSprite>().enabled = false;
        if (Application.platform != RuntimePlatform.WindowsPlayer &&
            Application.platform != RuntimePlatform.WindowsEditor) {
            ani.gameObject.SetActive(false);
        }
    }
}
