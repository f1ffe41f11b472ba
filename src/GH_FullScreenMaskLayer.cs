/*
 * Each time the mask is enabled after login, it counts frame time, and after ten seconds it
 * deactivates itself and shows a pop-up tip.
 */
using UnityEngine;

public class GH_FullScreenMaskLayer : MonoBehaviour 
{
    /// <summary>
    /// 默认禁用
    /// 启用后，10秒消失
    /// 断网后该界面不消失
    /// </summary>

    protected bool mCountDownFlag;
    protected float mTimeDelta;
	
	void Start () {
	}

    void OnEnable()
    {
        if (!GH_Application.mLogin)
        {
            // Without a login the countdown is off, so the mask stays until something else
            // disables it.
            mCountDownFlag = false;
            return;
        }

        mCountDownFlag = true;
        // The count restarts from zero on every enable, so toggling the mask resets the ten
        // seconds.
        mTimeDelta = 0.0f;
    }

	void Update () 
    {
        if (mCountDownFlag)
        {
            mTimeDelta += Time.deltaTime;

            if (mTimeDelta >= 10.0f)
            {
                mCountDownFlag = false;
                gameObject.SetActive(false);
                GH_PopTips.Show("网络异常", 2);
            }
        }
	}
}
