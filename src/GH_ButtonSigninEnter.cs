/*
 * Handles the sign-in button in three modes. Without networking it opens the panel locally. With
 * server simulation it posts through Mobile_Post using the device id. Otherwise it sends the
 * sign-in request. Awake stores the most recent instance in a static field.
 */
using UnityEngine;

public class GH_ButtonSigninEnter : MonoBehaviour
{

    public GH_BumpEffect mBumpEffect = null;
    public static GH_ButtonSigninEnter instance = null;
    void Awake()
    {
        instance = this;
    }
	void OnClick () 
    {
        if (!GH_Application.mEnableNet)
        {
            GH_UIManager.Show("_PanelSign", emUIArea.mid_center);
        }
        else if (GH_Application.mEnableServerSimulate)
        {
            string uid = SystemInfo.deviceUniqueIdentifier;
            Mobile_Post.OnLoginPost(uid, emMobilePostType.mpt_loginsign, 1);
        }
        else
        {
            Net_Post.OnSignin(1);
        }

	}
}
