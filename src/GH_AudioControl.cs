// The game's sound player: plays named clips as sound effects and the background music, each unless switched off.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One a scene. Effects go through mSoundSource, the looping background track through mMusicSource.
/// The on/off switches are GH_Application.mEnableSound and mEnableMusic, kept in step by
/// EnableSound and EnableMusic. The clips are loaded by name from Resources on first use.
/// </summary>
public class GH_AudioControl : MonoBehaviour
{
	public static GH_AudioControl instance = null;

	public AudioSource mSoundSource;
	public AudioSource mMusicSource;
	protected string mMusicName = "music";

	protected Dictionary<string, AudioClip> mClips = new Dictionary<string, AudioClip>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		mMusicSource.clip = GetClip(mMusicName);
		mMusicSource.loop = true;
		EnableMusic(GH_Application.mEnableMusic);
	}

	/// <summary>
	/// Plays the named clip once as a sound effect, unless sound is off.
	/// </summary>
	public void Play(string clipName)
	{
		if (!GH_Application.mEnableSound)
		{
			return;
		}
		mSoundSource.PlayOneShot(GetClip(clipName));
	}

	public void EnableMusic(bool enable)
	{
		GH_Application.mEnableMusic = enable;
		if (enable)
		{
			mMusicSource.Play();
		}
		else
		{
			mMusicSource.Stop();
		}
	}

	public void EnableSound(bool enable)
	{
		GH_Application.mEnableSound = enable;
		if (!enable)
		{
			mSoundSource.Stop();
		}
	}

	protected AudioClip GetClip(string clipName)
	{
		AudioClip clip = null;
		if (!mClips.TryGetValue(clipName, out clip))
		{
			clip = Resources.Load(clipName, typeof(AudioClip)) as AudioClip;
			mClips.Add(clipName, clip);
		}
		return clip;
	}
}
