/*
 * Shakes this object's local position for a set time. Run saves the starting position. Each
 * FixedUpdate adds a sum of four sine waves along the four axis directions. Once the elapsed time
 * reaches the limit, the saved position is restored. Run is ignored while a shake is already in
 * progress.
 */
using UnityEngine;

//召唤震动

public class GH_CameraShaker : MonoBehaviour
{
    protected float mShakeDelta = 0;
    protected float mShakeTime = 0f;
    protected bool mRun = false;

    protected float[] mSpeed = new float[4];
    protected Vector2[] mDir = new Vector2[4];
    protected Vector2 mOffset = new Vector2();
    protected float[] mPhase = new float[4];

    protected Vector3 mOldPosition = new Vector3();
    protected Vector3 mOffsetTemp = new Vector3();

    void Start()
    {
        mSpeed[0] = 2.2f;
        mSpeed[1] = 0.9f;
        mSpeed[2] = 0.4f;
        mSpeed[3] = 1.7f;
        // Scales each base speed by 0.75, so 2.2 becomes 1.65.
        for(int i = 0, imax = mSpeed.Length; i < imax; i++)
        {
            mSpeed[i] *= 0.75f;
        }
        mDir[0] = new Vector2(1, 0);
        mDir[1] = new Vector2(0, 1);
        mDir[2] = new Vector2(-1, 0);
        mDir[3] = new Vector2(0, -1);

        for(int i = 0; i < 4; i++)
        {
            mDir[i].Normalize();
        }
    }

    public void Run(float time)
    {
        if (mRun)
        {
            return;
        }

        mRun = true;
        mShakeTime = time;
        mShakeDelta = 0;
        mOldPosition = this.gameObject.transform.localPosition;
    }

    /// <summary>
    /// Stops the shake without restoring mOldPosition, so the object stays at its last shaken
    /// offset.
    /// </summary>
    public void Stop()
    {
        mRun = false;
    }

    private void FixedUpdate() 
    {
        // Checked before the step, so a shake with zero time restores the position on the first
        // fixed update.
        if(mRun && mShakeDelta >= mShakeTime)
        {
            this.gameObject.transform.localPosition = mOldPosition;
            mRun = false;
        }
        if (mRun)
        {
            mOffset.x = mOffset.y = 0;
            float wave = 0;

            for (int i = 0; i < 4; i++)
            {
                // Phases are never reset by Run, so each shake continues the waves where the last
                // one stopped. With 0.02-second steps, wave 0 advances 1.65 radians per step.
                mPhase[i] += Time.fixedDeltaTime * mSpeed[i] * 50;
                wave = Mathf.Sin(mPhase[i]);
                mOffset.x += mDir[i].x * wave;
                mOffset.y += mDir[i].y * wave;
            }

            // x is sin(phase0) − sin(phase2) and y is sin(phase1) − sin(phase3), each within −2 to
            // 2, so the scaled offset stays within ±5 on each axis.
            mOffsetTemp.x = mOffset.x * 2.5f;
            mOffsetTemp.y = mOffset.y * 2.5f;
            this.gameObject.transform.localPosition = mOldPosition + mOffsetTemp;
            mShakeDelta += Time.fixedDeltaTime;
        }
    }
}
