/*
 * Toggles music and sound flags on button clicks and reports them through the delegates. Each
 * handler passes the value before flipping it, so the first click sends true while the flag
 * becomes false.
 */
using UnityEngine;

public class GH_SoundClick : MonoBehaviour {

    public delegate void OnControl(bool enable);

    public OnControl onMusicControl;
    public OnControl onSoundControl;

    protected bool mMusicEnable = true;
    protected bool mSoundEnable = true;

	// Use this for initialization
	void Start () {
	
	}

	void MusicButtonClick() {
        if (onMusicControl != null) {
            onMusicControl(mMusicEnable);
        }

        mMusicEnable = !mMusicEnable;
	}

    void SoundButtonClick() {
        if (onSoundControl != null) {
            onSoundControl(mSoundEnable);
        }
        
        mSoundEnable = !mSoundEnable;
    }
}
