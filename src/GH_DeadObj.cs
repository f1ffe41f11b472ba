/*
 * Plays a one-second death animation on a pooled object. Play moves it to a position, restores
 * full size and opacity, and picks its sprite by icon id. FixedUpdate then spins, fades and
 * shrinks it together and deactivates it at the end. mTotalRotate is static, so it is shared by
 * every instance.
 */
using UnityEngine;

public class GH_DeadObj : MonoBehaviour {
    public tk2dSprite mSpr;

    public static float mTotalRotate = 720.0f;
    protected bool mFlag;
    protected float mDelta;
    protected Transform mTransTemp;
    protected Color mColorTemp;
    protected Vector3 mScaleTemp = Vector3.one;
    
    void Awake()
    {
        mTransTemp = this.transform;
        mColorTemp = Color.white;
    }

	void FixedUpdate () 
    {
        if (mFlag == false)
        {
            return;
        }

        mDelta += Time.fixedDeltaTime;

        // Clamping to 1 makes the last step land exactly on zero alpha and zero scale. Halfway, at
        // 0.5 s, the object has turned 360 of 720 degrees and has alpha 0.5 and scale 0.5.
        if (mDelta >= 1.0f)
        {
            mDelta = 1.0f;
            mFlag = false;
        }

		mTransTemp.localRotation = Quaternion.AngleAxis(mTotalRotate * mDelta, Vector3.forward);
        mColorTemp.a = 1.0f - mDelta;
        mSpr.color = mColorTemp;
        mScaleTemp.x = 1.0f - mDelta;
        mScaleTemp.y = 1.0f - mDelta;
        mTransTemp.localScale = mScaleTemp;

        // mFlag was cleared above on the frame that reached 1, so the final pose is written before
        // the object hides.
        if (!mFlag)
        {
            gameObject.SetActive(false);
        }
	}

    public void Play(Vector3 pos, int iconId)
    {
        mFlag = true;
        mDelta = 0.0f;
        mTransTemp.localRotation = Quaternion.identity;
        mTransTemp.localScale = Vector3.one;
        mTransTemp.position = pos;
        mColorTemp.a = 1.0f;
        mSpr.color = mColorTemp;
        mScaleTemp.x = 1.0f;
        mScaleTemp.y = 1.0f;
        mTransTemp.localScale = mScaleTemp;

        GH_ObjDefine objDefine = null;
        
        // If the id is not found, the sprite from the previous use stays.
        if (GH_ObjDefineManager.instance.Get(iconId, ref objDefine))
        {
            mSpr.SetSprite(objDefine.mIcon);
        }
    }
}
