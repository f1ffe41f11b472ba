/*
 * Handles the login reward button in three modes. Without networking it opens the panel locally.
 * With server simulation it posts through Mobile_Post using the device id. Otherwise it sends the
 * login reward request. Awake stores the most recent instance in a static field.
 */
using UnityEngine;

public class GH_ButtonLoginEnter : MonoBehaviour
{
    public GH_BumpEffect mBump = null;
    public static GH_ButtonLoginEnter instance = null;
    void Awake()
    {
        instance = this;
    }
	void OnClick () 
    {
        if (!GH_Application.mEnableNet)
        {
            GH_UIManager.Show("_PanelLoginReward", emUIArea.mid_center);
        }

        else if (GH_Application.mEnableServerSimulate)
        {
            string uid = SystemInfo.deviceUniqueIdentifier;
            Mobile_Post.OnLoginPost(uid, emMobilePostType.mpt_loginreward, 1);
        }

        else
        {
             Net_Post.OnLoginReward(1);
        }
    }
}
