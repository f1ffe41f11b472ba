/*
 * Slides a UI object between a shown and a hidden local position. Setting show starts the motion,
 * and Update moves the object each frame until it arrives, then stops. When mHideVisible is false,
 * the object is deactivated once it reaches the hidden spot.
 */
using UnityEngine;

public class GH_DoUIMove : MonoBehaviour {
	public float mSpeed = 100.0f;
    public Vector3 mShowPos;
    public Vector3 mHidePos;
    public bool mHideVisible = true;

    protected Vector3 mPosNow;
    protected bool mShow;
    protected bool mUpdateFlag;

	void Start () 
    {
        mPosNow = transform.localPosition;
	}

	void Update () 
    {
        if (mUpdateFlag == false)
        {
            return;
        }

        if (mShow == false)
        {
            // The step is 0.02 * mSpeed per frame, whatever the frame time; with mSpeed 100 it
            // moves 2 units each frame.
            mPosNow = Vector3.MoveTowards(mPosNow, mHidePos, 0.02f * mSpeed);
            transform.localPosition = mPosNow;

            if (mPosNow == mHidePos)
            {
                if (!mHideVisible)
                {
                    gameObject.SetActive(false);
                }

                mUpdateFlag = false;
            }
        }
        else
        {
            mPosNow = Vector3.MoveTowards(mPosNow, mShowPos, 0.02f * mSpeed);
            transform.localPosition = mPosNow;

            if (mPosNow == mShowPos)
            {
                if (!mHideVisible)
                {
                    gameObject.SetActive(true);
                }

                mUpdateFlag = false;
            }
        }
	}

    public bool show
    {
        get { return mShow; }
        // Every assignment restarts motion, even when the value is unchanged.
        set { mShow = value; mUpdateFlag = true; }
    }
}
