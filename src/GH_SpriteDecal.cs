using UnityEngine;

/// <summary>
/// Decal shown at full alpha for mLifeTime seconds, then faded out over a fixed one second and
/// deactivated.
/// </summary>
public class GH_SpriteDecal : MonoBehaviour {

    public tk2dSprite mSpr;
    public float mLifeTime = 0.5f;

    protected Color mColor;
    protected float mTimeDelta = 0.0f;
    protected bool mEnable = false;
    protected bool mFadeOutFlag = false;

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update() {
        if (!mEnable) {
            return;
        }
        mTimeDelta += Time.deltaTime;
        if (mFadeOutFlag) {
            if (mTimeDelta <= 1) {
                if (mSpr != null) {
                    mColor = mSpr.color;
                    // Example: 0.25 s into the fade, alpha is 0.75.
                    mColor.a = (1.0f - mTimeDelta) / 1.0f;
                    mSpr.color = mColor;
                }
            } else {
                gameObject.SetActive(false);
                mEnable = false;
                mFadeOutFlag = false;
            }
        } else {
            if (mTimeDelta >= mLifeTime) {
            	enableDecal = false;
            }
        }
    }

    /// <summary>
    /// Setting true shows the decal at full alpha and stops any fade; setting false only starts the
    /// fade. Either one resets the timer.
    /// </summary>
    public bool enableDecal {
        get {
            return mEnable;
        }
        set {
            if (value) {
                mEnable = value;
                mFadeOutFlag = false;
                if (mSpr != null) {
                    mColor = mSpr.color;
                    mColor.a = 1.0f;
                    mSpr.color = mColor;
                }
                gameObject.SetActive(mEnable);
            } else {
                mFadeOutFlag = true;
            }
            mTimeDelta = 0.0f;
        }
    }
}
