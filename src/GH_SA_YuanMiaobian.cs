/*
 * Runs a staged star effect. Play restarts the scale tween and fades mTweenAlpha in; Update waits
 * mTurnStartDelta seconds, then drains blue from mStarMiaobian's colour while raising the mask's
 * alpha. When blue reaches 0.1 it fades mTweenAlpha out and clears mEnable, so the next OnEnd call
 * stops repeating the scale tween, plays mTweenYuan and launches the stars 0.3 seconds later
 * through GH_SA_StarLauncher.
 */
using UnityEngine;

public class GH_SA_YuanMiaobian : MonoBehaviour {

    public GH_TweenScale mTweenScale;
    public GH_TweenAlpha mTweenAlpha;
    public GH_TweenScale mTweenYuan;

    public tk2dSprite mStarMask;

    public tk2dSprite mStarMiaobian;

    public GameObject mStar;

    public GH_SA_StarLauncher mStarLauncher;

    public float mTurnStartDelta = 0.0f;

    protected float mTurnDeltaTemp = 0.0f;
    protected bool mEnable = false;
    protected bool mTurnYellow = false;

    protected Color mColorTemp = new Color();
    protected float mAlphaTemp = 0.0f;
    protected float mScaleDeltaTemp = 0.8f;

	// Use this for initialization
	void Start () {
	
	}



	// Update is called once per frame
	void Update () {
	    if(mEnable)
        {
            if (!mTurnYellow)
            {
                mTurnDeltaTemp += Time.deltaTime;

                if (mTurnDeltaTemp >= mTurnStartDelta)
                {
                    mTurnYellow = true;
                    mTurnDeltaTemp = 0.0f;
                    // Captures the colour once so later frames only lower its blue channel.
                    mColorTemp = mStarMiaobian.color;

                    Color col = mStarMask.color;
                    col.a = 0.0f;
                    mStarMask.color = col;

                    mStarMask.gameObject.SetActive(true);
                }            
            }
            else
            {
                // Both change at 0.3185 per second: from white, blue falls from 1.0 to 0.1 in
                // about 2.8 seconds, by which time alpha has reached its 0.9 cap.
                mColorTemp.b -= Time.deltaTime * 0.3185f;
                mAlphaTemp += Time.deltaTime * 0.3185f;

                if(mColorTemp.b <= 0.1f)
                {
                    mColorTemp.b = 0.1f;

                    mTweenAlpha.from = 1.0f;
                    mTweenAlpha.to = 0.0f;
                    mTweenAlpha.Reset();
                    mTweenAlpha.Play(true);
                    mTweenAlpha.gameObject.SetActive(true);

                    mEnable = false;
                }

                if(mAlphaTemp >= 0.9f)
                {
                    mAlphaTemp = 0.9f;
                }

                mStarMiaobian.color = mColorTemp;

                Color col = mStarMask.color;
                col.a = mAlphaTemp;
                mStarMask.color = col;
            }
        }
	}

    public void Play()
    {
        mEnable = true;
        mTurnYellow = false;

        mTweenScale.Reset();
        mTweenScale.Play(true);

        // Resets the outline to white and the mask to transparent white, kept hidden until the
        // turn stage.
        Color col = Color.white;
        mStarMiaobian.color = col;
        col.a = 0.0f;
        mStarMask.color = col;
        mStarMask.gameObject.SetActive(false);

        mAlphaTemp = 0.0f;
        mScaleDeltaTemp = 0.8f;

        mTweenScale.gameObject.SetActive(true);

        mStar.SetActive(true);

        mTweenAlpha.from = 0.0f;
        mTweenAlpha.to = 1.0f;
        mTweenAlpha.Reset();
        mTweenAlpha.Play(true);
        mTweenAlpha.gameObject.SetActive(true);
    }

    void OnEnd()
    {
        if(mEnable)
        {
            // While enabled, each OnEnd shortens the scale tween by 0.1 seconds: 0.7, 0.6 and so
            // on down to a floor of 0.2.
            mScaleDeltaTemp -= 0.1f;

            if (mScaleDeltaTemp <= 0.2f)
            {
                mScaleDeltaTemp = 0.2f;
            }              

            mTweenScale.duration = mScaleDeltaTemp;
            mTweenScale.Reset();
            mTweenScale.Play(true);
            mTweenScale.gameObject.SetActive(true);
        }
        else
        {
            mTweenScale.gameObject.SetActive(false);
            mStarMask.gameObject.SetActive(false);

            mStar.SetActive(false);

            mTweenYuan.Reset();
            mTweenYuan.Play(true);
            mTweenYuan.gameObject.SetActive(true);

            // LaunchStar is invoked by name 0.3 seconds after mTweenYuan starts.
            Invoke("LaunchStar", 0.3f);
        }

    }

    void LaunchStar()
    {
        mStarLauncher.Play();
    }
}
