/*
 * While running, it restarts every GH_Tweener on this object each time mSleepTimeMax seconds pass.
 * DoJumpEffectIM jumps on the next frame, and StopJumpEffect ends the loop.
 */
using UnityEngine;

public class GH_DropObjectJumpEffect : MonoBehaviour {
    protected GH_Tweener[] mJumpEffect;
    protected bool mRun;
    protected float mSleepTimeDelta = 0.0f;
    protected bool mSleep = true;
    protected float mSleepTimeMax = 1.5f;

    void Awake()
    {
        mJumpEffect = GetComponents<GH_Tweener>();
    }

    void Update()
    {
        if (!mRun)
        {
            return;
        }

        if (mSleep)
        {
            mSleepTimeDelta += Time.deltaTime;

            if (mSleepTimeDelta >= mSleepTimeMax)
            {
                Do();
                mSleepTimeDelta = 0.0f;
            }
        }
    }

    public void DoJumpEffect()
    {
        // A second call while running is ignored, so the head start below is not reapplied.
        if (mRun)
        {
            return;
        }

        mRun = true;
        // With the default 1.5 the counter starts at 0.8, so the first jump comes 0.7 s later. If
        // the maximum is 0.7 or less, the counter starts at or past it and the jump fires on the
        // next frame.
        mSleepTimeDelta = (mSleepTimeMax > 0.7f) ? mSleepTimeMax - 0.7f : 0.7f;
    }

    public void DoJumpEffectIM()
    {
        mRun = true;
        mSleepTimeDelta = mSleepTimeMax;
    }

    public void StopJumpEffect()
    {
        mRun = false;
    }

    protected void Do()
    {
        int mJumpEffectLen = mJumpEffect.Length;

        for (int i = 0; i < mJumpEffectLen; ++i)
        {
            mJumpEffect[i].Reset();
            mJumpEffect[i].Play(true);
            mJumpEffect[i].enabled = true;
        }
    }
}
