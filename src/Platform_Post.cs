/*
 * Builds platform request packets and sends them over the platform HTTP client. Each Apply method
 * checks the enable flags, writes the ID_GS2C_PLATFORM byte, a protocol byte and then
 * length-prefixed strings with ByteStreamWriter, and passes the buffer to Post. Post runs the HTTP
 * POST as a coroutine on whichever scene singleton is active. The credentials read here must
 * already be filled by PlatformInfo.GetPlatformInfo.
 */
using UnityEngine;

public class Platform_Post
{
    /// <summary>
    /// 统一的数据包发送入口
    /// </summary>
    public static bool Post(byte[] byteStream)
    {
        // Returns false only when networking is disabled or the buffer is null.
        if (!GH_Application.mEnableNet)
        {
            return false;
        }

        if (byteStream == null)
        {
            return false;
        }

        // A coroutine needs a live MonoBehaviour, so the host is chosen by scene name. In any
        // scene other than "enterMap" or "main", nothing is sent, yet the method still returns
        // true.
        if (UnityEngine.Application.loadedLevelName.Equals("enterMap"))
        {
            GH_EnterScene.instance.StartCoroutine(GH_Application.mHttpClientToPlatform.POST(byteStream));
        }
        else if (UnityEngine.Application.loadedLevelName.Equals("main"))
        {
            GH_Main.instance.StartCoroutine(GH_Application.mHttpClientToPlatform.POST(byteStream));
        }
        return true;
    }

    /// <summary>
    /// 发送玩家平台信息 请求
    /// </summary>
    public static bool ApplyPlatformPlayerInfo()
    {
        // The Apply methods require both networking and platform flags, while Post checks only
        // networking.
        if (!(GH_Application.mEnableNet && GH_Application.mEnablePlatform))
        {
            return false;
        }

        ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();

        // The field order must match what the server expects: message id, protocol, then openid,
        // openkey, pf and pfkey.
        sw.writeByte((byte)ZenleDor.MessageID.ID_GS2C_PLATFORM);
        sw.writeByte((byte)ZenleDor.PlatformProtocol.Protocol_ApplyPlatformInfo);
        sw.writeUTF(GH_Application.mOpenID, false);             //openid
        sw.writeUTF(GH_Application.mOpenKey, false);            //openkey
        sw.writeUTF(GH_Application.mPF, false);                 //pf
        sw.writeUTF(GH_Application.mPFKey, false);              //pfkey

        byte[] byteStream = sw.getBuffer();
        
        // Post's result is ignored, so true here means only that the flags allowed building the
        // packet.
        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 申请拉取玩家 平台好友 信息 请求
    /// </summary>
    public static bool ApplyPlatformFriendInfo()
    {
        if (!(GH_Application.mEnableNet && GH_Application.mEnablePlatform))
        {
            return false;
        }

        ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();

        sw.writeByte((byte)ZenleDor.MessageID.ID_GS2C_PLATFORM);
        sw.writeByte((byte)ZenleDor.PlatformProtocol.Protocol_GetPlatformFriendInfo);
        sw.writeUTF(GH_Application.mOpenID, false);
        sw.writeUTF(GH_Application.mOpenKey, false);
        sw.writeUTF(GH_Application.mPF, false);
        sw.writeUTF(GH_Application.mPFKey, false);

        byte[] byteStream = sw.getBuffer();
       
        Post(byteStream);
        
        return true;
    }

    /// <summary>
    /// 申请拉取API所需Cookie Pfkey 返回
    /// </summary>
    public static bool ApplyPFKey()
    {
        if (!(GH_Application.mEnableNet && GH_Application.mEnablePlatform ))
        {
            return false;
        }

        ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();

        sw.writeByte((byte)ZenleDor.MessageID.ID_GS2C_PLATFORM);
        // Only three credentials are sent; the key returned by the server is stored into mPFKey by
        // Platform_Response.ApplyPFKeyResponse.
        sw.writeByte((byte)ZenleDor.PlatformProtocol.Protocol_ApplyPFKey);
        sw.writeUTF(GH_Application.mOpenID, false);
        sw.writeUTF(GH_Application.mOpenKey, false);
        sw.writeUTF(GH_Application.mPF, false);

        byte[] byteStream = sw.getBuffer();

        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 发送提交feed的信息 请求
    /// </summary>
    public static bool ApplySetFeeds(string text)
    {
        if (!(GH_Application.mEnableNet && GH_Application.mEnablePlatform))
        {
            return false;
        }

        ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();

        sw.writeByte((byte)ZenleDor.MessageID.ID_GS2C_PLATFORM);
        // The feed packet carries openid, openkey and the caller's text, with no pf fields.
        sw.writeByte((byte)ZenleDor.PlatformProtocol.Protocol_SetFeeds);
        sw.writeUTF(GH_Application.mOpenID, false);             //openid
        sw.writeUTF(GH_Application.mOpenKey, false);            //openkey
        sw.writeUTF(text, false);

        byte[] byteStream = sw.getBuffer();
       
        Post(byteStream);

        return true;
    }
}
