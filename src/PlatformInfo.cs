/*
 * A Unity component that obtains the platform credentials. LoadPlatFormInfo enables networking and
 * platform flags and calls the page's JavaScript function "GetUrl". GetPlatformInfo parses a URL
 * into the server address and four credentials stored in GH_Application, then posts the login. The
 * static mInstance gives other code access to the component.
 */
using System;
using UnityEngine;

public class PlatformInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to wake wins.
    /// </summary>
    public static PlatformInfo mInstance = null;
    void Awake()
    {
        mInstance = this;
    }
	// Use this for initialization
	void Start () 
	{

	}

    public void LoadPlatFormInfo()
    {
        GH_Application.mEnableNet = true;
        GH_Application.mEnablePlatform = true;
        Application.ExternalCall("GetUrl");

    }

    /// <summary>
    /// 记录从WEB获取的网址并解析出OpenID，OpenKey，PF，PFKey等基本信息
    /// </summary>
    /// <param name="url"></param>
    public void GetPlatformInfo(string url)
    {

        string[] param0 = url.Split('?');
        if (param0.Length < 2)
        {
            return;
        }

        GH_Application.mServerIP = param0[0];

        string[] param1 = param0[1].Split('&');
        // With fewer than four parameters it returns without logging in, but mServerIP has already
        // been set.
        if (param1.Length < 4)
        {
            return;
        }

        for (int i = 0; i < param1.Length; i++)
        {
            // param2[1] requires each of the first four parts to contain '='; any parts after the
            // fourth are split but not stored.
            string[] param2 = param1[i].Split('=');

            if (i == 0)
            {
                GH_Application.mOpenID = param2[1];
            }
            else if (i == 1)
            {
                GH_Application.mOpenKey = param2[1];
            }
            else if (i == 2)
            {
                GH_Application.mPF = param2[1];
            }
            else if (i == 3)
            {
                GH_Application.mPFKey = param2[1];
            }
        }

        //发送协议回服务器确认玩家合法性
        Net_Post.OnLoginPost(string.Empty);
    }

    /// <summary>
    /// 刷新平台openkey
    /// </summary>
    public void RefreshTokenInfo()
    {
        // Delegates entirely to Net_Post.OnShipGoods.
        Net_Post.OnShipGoods();
    }

}
