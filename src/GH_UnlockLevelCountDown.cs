/*
 * Counts a cooldown down in FixedUpdate and shows it as hours:minutes:seconds, telling
 * GH_PanelUnlockLevel through its static _instance when time runs out; that call comes back to
 * Hide and stops the countdown.
 */
using UnityEngine;

public class GH_UnlockLevelCountDown : MonoBehaviour {

    public tk2dTextMesh mTextMesh;

    protected float mSec = 0.0f;
    protected int mLastSec = 0;
    protected bool mEnable = false;

    // Use this for initialization
    void Start () {
	
	}

    void FixedUpdate()
    {
        if(!mEnable)
        {
            return;
        }

        mSec -= Time.fixedDeltaTime;

        if(mSec <= 0.0f)
        {
            mSec = 0.0f;

            // Passing 0 makes the panel call Hide here, which clears mEnable.
            GH_PanelUnlockLevel._instance.SetZasuoCountDown(0);
        }
        else
        {
            UpdateText();
        }

        // Stored after UpdateText so the next tick compares against this second.
        mLastSec = (int)mSec;
    }

    public void Show(int sec)
    {
        if(sec <= 0.0f)
        {
            return;
        }

        mSec = sec;
        gameObject.SetActive(true);
        mEnable = true;
    }

    public void Hide()
    {
        mEnable = false;
        gameObject.SetActive(false);
    }

    void UpdateText()
    {
        // Rewrites the text only when the whole-second value changes; 3725 seconds shows 01:02:05.
        if(mLastSec != (int)mSec)
        {
            string text = "请等待" + ((int)mSec / 3600).ToString("D2") + ":" + (((int)mSec % 3600) / 60).ToString("D2") + ":" + ((int)mSec % 60).ToString("D2");
            mTextMesh.Text = text;
        }
    }
}
