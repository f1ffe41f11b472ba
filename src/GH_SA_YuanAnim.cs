/*
 * Plays the tweens on each mYuan object in turn and starts the miaobian effect alongside. Play
 * resets the sequence; Update then starts the next object's tweens each time the wait runs out,
 * shortening the wait after every step, and stops after the last object.
 */
using UnityEngine;

public class GH_SA_YuanAnim : MonoBehaviour {

    protected int mCurrentIndex = 0;
    protected float mDelta = 0.45f;
    protected float mDeltaReduce = 0.01f;
    protected float mDeltaTemp = 0.0f;

    protected bool mEnable = false;

    public GameObject[] mYuan;

    public GH_SA_YuanMiaobian mMiaobianEffect;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
    }

	// Update is called once per frame
	void Update () {
	    if(mEnable)
        {
            mDeltaTemp += Time.deltaTime;

            if(mDeltaTemp >= mDelta)
            {
                // With Play's values the waits are 0.4, 0.37, 0.34 seconds and so on; once the
                // wait drops to zero or below, one object starts every frame.
                mDelta -= mDeltaReduce;
                mDeltaTemp = 0.0f;

                GH_Tweener[] tweenerList = null;

                tweenerList = mYuan[mCurrentIndex].GetComponents<GH_Tweener>();

                for (int i = 0, cnt = tweenerList.Length; i < cnt; ++i)
                {
                    // Activates the object before restarting its tweens, so hidden objects appear
                    // as their turn comes.
                    tweenerList[i].gameObject.SetActive(true);
                    tweenerList[i].Reset();
                    tweenerList[i].Play(true);
                    tweenerList[i].enabled = true;
                }

                mCurrentIndex++;

                if (mCurrentIndex >= mYuan.Length)
                {
                    mEnable = false;
                }
            }
        }
	}

    public void Play()
    {
        mCurrentIndex = 0;
        mDelta = 0.4f;
        mDeltaReduce = 0.03f;
        mEnable = true;

        mMiaobianEffect.Play();
    }
}
