// The game's bomb blast effect: the particle burst that goes with the explosion animation, and the animation's end handler.
using UnityEngine;

/// <summary>
/// Sits on the pooled explosion object (pool GH_AllocaterName.BombExplode) beside its tk2dSpriteAnimator. The
/// stage plays the animation and hooks AnimationCompleteDelegate, which hides the object and so
/// frees it for the pool.
/// </summary>
public class GH_BombParticleEffect : MonoBehaviour
{
	public ParticleSystem mParticleSystem;

	public void Play()
	{
		mParticleSystem.gameObject.SetActive(true);
		mParticleSystem.Play();
	}

	/// <summary>
	/// Completion handler for the explosion animator; it unsubscribes itself so a reused object
	/// does not run it twice.
	/// </summary>
	public static void AnimationCompleteDelegate(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
	{
		ani.AnimationCompleted -= AnimationCompleteDelegate;
		ani.gameObject.SetActive(false);
	}
}
