/*
 * Holds platform button handlers: recharge opens the invite-friend window through PF_Window, and
 * customer service and forum do nothing.
 */
using UnityEngine;

public class GH_PanelPlatform : MonoBehaviour
{
    public static GH_PanelPlatform mInstance;

    void Start()
    {

    }

    void Update()
    {
    }

    public void OnCustomerServiceClick()
    {
    }

    public void OnForumClick()
    {
    }

    public void OnReChargeClick()
    {
        PF_Window.OpenWd_InviteFriend();
    }
}
