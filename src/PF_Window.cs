/*
 * Opens platform pages (friend invite, buy box, VIP box, payment center) in an external browser
 * program that sits next to the game's data folder. Every entry point returns at once unless
 * QQGameMsgDllWrapper.bInit is set, then builds a URL and hands it to OpenUrl. OpenUrl drops calls
 * that come within 1.5 seconds of the last accepted one. It starts the browser if no instance is
 * running; otherwise it writes the URL to a temp file and posts the registered "PPBallPay" message
 * so the running browser picks it up. CloseUrl kills the tracked process.
 */
using System;
using UnityEngine;
using System.Diagnostics;
using System.IO;

public class PF_Window
{
    /// <summary>
    /// RegisterWindowMessage returns the same id in every process that registers the same name, so
    /// the browser program can recognise the notification posted in OpenUrl.
    /// </summary>
    static int msg = QQGameMsgDllWrapper.RegisterWindowMessage("PPBallPay");//要发的消息，是一个PPY信息
    /// <summary>
    /// Set only by OpenUrl and cleared only by CloseUrl; if the browser exits on its own, the stale
    /// object stays here until HasExited is checked.
    /// </summary>
    static Process urlProcess = null;

    /// <summary>
    /// Time.time of the last accepted OpenUrl call; dropped calls leave it unchanged.
    /// </summary>
    static float m_fTimeLastOpenUrl = 0f;
    public static void OpenWd_InviteFriend()
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
            
        }
        string strUrl = "http://qqgameplatcdn.qq.com/social_hall/app_frame/?appid=YOUR_APP_ID&param=invitebox";
        OpenUrl(strUrl);
    }

    public static void OpenWd_Buybox(string buyUrl)
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
        }
        // buyUrl is appended directly after "param=buybox", so these rewrites change its own
        // separators, e.g. "&sig=x%2By" becomes "$sig=x$BBBy".
        buyUrl = buyUrl.Replace("&sig", "$sig");
        buyUrl = buyUrl.Replace("&appid", "$appid");
        buyUrl = buyUrl.Replace("%2B", "$BBB");
        string strUrl = "http://qqgameplatcdn.qq.com/social_hall/app_frame/?appid=YOUR_APP_ID&param=buybox" + buyUrl;
        // Credentials come from GH_Application as filled by PlatformInfo.GetPlatformInfo and are
        // appended unencoded.
        strUrl = strUrl + "&openid=" + GH_Application.mOpenID;
        strUrl = strUrl + "&openkey=" + GH_Application.mOpenKey;
        strUrl = strUrl + "&pf=" + GH_Application.mPF;
        strUrl = strUrl + "&pfkey=" + GH_Application.mPFKey;
        
        OpenUrl(strUrl);
    }

    public static void OpenWd_vipBox()
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
        }

        string strUrl = "http://qqgameplatcdn.qq.com/social_hall/app_frame/?appid=YOUR_APP_ID&param=vipbox";
        
        OpenUrl(strUrl);
    }

    public static void OpenWd_QBBox()
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
        }
        
        string strUrl = "http://pay.qq.com/minipay/paycenter/index.shtml";
        OpenUrl(strUrl);
    }

    /// <summary>
    /// 打开一个网址
    /// </summary>
    public static void OpenUrl(string url)
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
        }

        float flTime = UnityEngine.Time.time;
        // The flTime > 0 test disables the throttle at time zero. Example: last open at 10.0, a
        // call at 11.0 gives 1.0 < 1.5 and is dropped; a call at 11.6 is accepted.
        if (flTime > 0 && flTime - m_fTimeLastOpenUrl < 1.5f)
        {
            return;
        }
        m_fTimeLastOpenUrl = flTime;

        // The browser executable is expected one directory above Application.dataPath.
        string strPath = Application.dataPath + "\\..\\MFC_WebBrowser.exe";

        if (urlProcess == null || urlProcess.HasExited)
        {
            urlProcess = Process.Start(strPath, url);    //开启程序
        }
        else
        {
            // The file is overwritten each time and closed before the message is posted, so the
            // browser reads the complete new URL.
            StreamWriter sw = new StreamWriter(Path.GetTempPath() + "\\tmpPayUrl");   //保存新的url
            UnityEngine.Debug.Log(Path.GetTempPath());
            sw.Write(url);
            sw.Close();

            // 0xffff is HWND_BROADCAST, so the message goes to all top-level windows; the return
            // value is ignored.
            QQGameMsgDllWrapper.PostMessage((IntPtr)0xffff, msg, (IntPtr)0, 0);   //通知程序，url已经修改，要求程序更新url
        }
    }

    public static void CloseUrl()
    {
        if (!QQGameMsgDllWrapper.bInit)
        {
            return;
        }
        // After the kill the field is nulled, so the next OpenUrl starts a fresh process.
        if (urlProcess != null && !urlProcess.HasExited)     //程序还开着
        {
            urlProcess.Kill();                               //强行杀死程序

            urlProcess = null;
        }
    }
}
