using UnityEngine;

/// <summary>
/// Run restarts a squash step. Update then moves the target's x and y scale linearly from
/// mStep1Frome toward mStep1To over 0.11 s. When time runs out, it snaps to the end scale, stops
/// itself and starts the first scale tween in mStep.
/// </summary>
public class GH_DropObjectJellyEffect : MonoBehaviour {
    public GH_TweenScale[] mStep;
    public Transform mTargetObject;

    protected int mStepIndex;
    protected bool mRun;
    protected float mTimeDelta;
    protected float mStep1DeltaTime = 0.11f;
    protected Vector3 mStep1Frome = new Vector3(1, 1, 1);
    protected Vector3 mStep1To = new Vector3(1.1f, 0.75f, 1.0f);
    protected float mStep2DeltaTime = 0.16f;
    protected Vector3 mStep2Frome = new Vector3(1.2f, 0.65f, 1.0f);
    protected Vector3 mStep2To = new Vector3(0.75f, 1.25f, 1.0f);
    
    void Start()
    {
    }

    void Update()
    {
        if (!mRun)
        {
            return;
        }

        mTimeDelta += Time.deltaTime;

        if (mStepIndex == 0)
        {
            if (mTimeDelta >= mStep1DeltaTime)
            {
                // Clamping makes the last interpolation factor exactly 1. For comparison, at 0.055
                // s the factor is 0.5 and the scale is (1.05, 0.875, 1).
                mTimeDelta = mStep1DeltaTime;
                mStepIndex = 1;
                mRun = false;

                mStep[0].Reset();
                mStep[0].Play(true);
                mStep[0].enabled = true;

                mTargetObject.localScale = new Vector3(mStep1Frome.x + (mTimeDelta / mStep1DeltaTime) * (mStep1To.x - mStep1Frome.x),
                    mStep1Frome.y + (mTimeDelta / mStep1DeltaTime) * (mStep1To.y - mStep1Frome.y),
                    1.0f);
                mTimeDelta = 0.0f;
            }
            else
            {
                // Z is written as 1 rather than interpolated.
                mTargetObject.localScale = new Vector3(mStep1Frome.x + (mTimeDelta / mStep1DeltaTime) * (mStep1To.x - mStep1Frome.x), 
                    mStep1Frome.y + (mTimeDelta / mStep1DeltaTime) * (mStep1To.y - mStep1Frome.y), 
                    1.0f);
            }
        }
    }

    public void Run()
    {
        // Calling Run again mid-step restarts the time from zero.
        mRun = true;
        mTimeDelta = 0.0f;
        mStepIndex = 0;
    }
}
