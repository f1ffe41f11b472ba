using UnityEngine;

/// <summary>
/// Run restarts every child position tween and records the target's start position. From then on,
/// each frame places the target at that start plus mTrans's local position. OnFallEnd stops this,
/// snaps the target back and notifies the drop object.
/// </summary>
public class GH_DropObjectFallEffect : MonoBehaviour {
    public Transform mTarget;
    public GH_DropObject mDropObject;
    public Transform mTrans;

    protected Vector3 mLocalPostitonTemp;
    protected bool mRunEnable;
    protected GH_TweenPosition[] mTweenPosition;

	void Awake ()
    {
	}

    void Start()
    {
        // The tweens are found in Start, including inactive children, so Run needs Start to have
        // run first or the array is null.
        mTweenPosition = GetComponentsInChildren<GH_TweenPosition>(true);
    }

	void Update () 
    {
        if (!mRunEnable)
        {
            return;
        }

        mTarget.localPosition = mLocalPostitonTemp + mTrans.localPosition;
	}

    /// <summary>
    /// Called when the fall tween finishes; restores the captured position before telling the
    /// drop object the fall ended.
    /// </summary>
    void OnFallEnd()
    {
        mRunEnable = false;
        mTarget.localPosition = mLocalPostitonTemp;
        mDropObject.OnFallEnd();
    }

    public void Run()
    {
        int mTweenPositionLen = mTweenPosition.Length;

        for (int i = 0; i < mTweenPositionLen; ++i)
        {
            mTweenPosition[i].Reset();
            mTweenPosition[i].Play(true);
            mTweenPosition[i].enabled = true;
        }

        mLocalPostitonTemp = mTarget.localPosition;
        mRunEnable = true;
    }
}
