/*
 * Shows the countdown to the next life. SetRecoverTime starts it in seconds, or hides it for zero
 * or less. While lives are below the maximum, Update calls UpdateRecoverTime about once a second,
 * which ticks down this count and the player's refresh time. At full lives the timer is hidden
 * every frame.
 */
using UnityEngine;

public class GH_LifeRecoverTime : MonoBehaviour {
    private  int mRecoverTime;
    private  float mRefreshTime = 0f;
    public EasyFontTextMesh mTimeText;
    public static GH_LifeRecoverTime mInstance = null;
    protected bool mEnableTimeCoolDown = false;
    public GameObject mTimeObj;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
    }
	
	void Update () 
    {
        int m_iTizi = GH_LocalPlayer.Instance().GetProperty(emPP.pp_life);

        if (m_iTizi >= GH_DropScoreInfo.mMaxLife)
        {
            SetRecoverTime(-1);
            return;
        }

        mRefreshTime += Time.deltaTime;

        // The timer is set back to zero rather than reduced by one, so any fraction over a second
        // is dropped.
        if (mRefreshTime >= 1.0f)
        {
            UpdateRecoverTime();
            mRefreshTime = 0.0f;
        }
    }

    public void SetRecoverTime(int recoverTime)
    {
        if (recoverTime <= 0)
        {
            mEnableTimeCoolDown = false;
            mTimeText.Text = string.Empty;
            mTimeObj.gameObject.SetActive(false);

            return;
        }

        mRecoverTime = recoverTime;
        mTimeText.Text = GH_Application.TimeFormat(mRecoverTime);

        if (!mTimeObj.gameObject.activeSelf)
        {
            mTimeObj.gameObject.SetActive(true);
        }

        mEnableTimeCoolDown = true;
    }

    public void UpdateRecoverTime()
    {
        if (!mEnableTimeCoolDown)
        {
            return;
        }

        // Recovery is reported one tick after the display reaches zero: starting from 2, the ticks
        // show 1, then 0, then call Net_Post.OnLifeRecover.
        if (mRecoverTime <= 0)
        {
            mTimeText.Text = string.Empty;
            mTimeObj.gameObject.SetActive(false);
            mEnableTimeCoolDown = false;
            Net_Post.OnLifeRecover();
        }
        else
        {
            mRecoverTime--;
            GH_LocalPlayer.Instance().mNextTiLiRefreshTime--;
            mTimeText.Text = GH_Application.TimeFormat(mRecoverTime);
        }
    }

    public string GetRefreshTime()
    {
        return GH_Application.TimeFormat(mRecoverTime);
    }
}
