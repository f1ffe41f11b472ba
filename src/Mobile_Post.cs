/*
 * Builds binary request packets for the game server and hands them to the shared HTTP client. All
 * request methods except SendLevelData first check that server simulation is on and the device can
 * reach the network. They then raise the mask layer that blocks input until a reply handler lowers
 * it, write their fields with a fresh ByteStreamWriter, and send the bytes through Post.
 * OnLoginPost also stores a follow-up request in mMPT and mParam, which OnLoginResponse reads and
 * sends once the login reply arrives.
 */
using UnityEngine;
using System;
/// <summary>
/// Names the request to replay after login. OnLoginResponse handles mpt_loginreward, mpt_loginsign
/// and mpt_luckywheel; every other value only lowers the mask.
/// </summary>
public enum emMobilePostType
{
    mpt_default = 0,
    mpt_loginsign,
    mpt_loginreward,
    mpt_giftpurchased,
    mpt_freegift,
    mpt_luckywheel,
    mpt_levelsync,
}
public class Mobile_Post
{
    /// <summary>
    /// Pending follow-up request and its argument, set by OnLoginPost and read by OnLoginResponse.
    /// </summary>
    public static emMobilePostType mMPT = emMobilePostType.mpt_default;
    public static int mParam = 0;
    /// <summary>
    /// Set by the first login reply. Later login replies only replay the pending request and skip
    /// parsing the rest of the body.
    /// </summary>
    public static bool mLoginFlag = false;

    public Mobile_Post()
    {
    }
    /// <summary>
    /// Returns false only when networking is off or the stream is null. In the Windows editor
    /// nothing is sent, and outside the "enterMap" and "main" scenes no coroutine is started, yet
    /// both of these cases still return true.
    /// </summary>
    public static bool Post(byte[] byteStream, byte protocol = 0)
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        if (!GH_Application.mEnableNet)
            return false;
        if (null == byteStream)
            return false;

        if (GH_Application.mMobileHttpClient != null)
        {
            // The coroutine has to run on a MonoBehaviour that is alive in the current scene, so
            // that scene's singleton hosts it.
            if (UnityEngine.Application.loadedLevelName.Equals("enterMap"))
            {
                GH_EnterScene.instance.StartCoroutine(GH_Application.mMobileHttpClient.POST(byteStream, protocol));
            }
            else if (UnityEngine.Application.loadedLevelName.Equals("main"))
            {
                GH_Main.instance.StartCoroutine(GH_Application.mMobileHttpClient.POST(byteStream, protocol));
            }

        }
        return true;
    }

    /// <summary>
    /// Appends the client version as four bytes, lowest byte first, because asc is false.
    /// </summary>
    public static void WriteVersion(ZenleDor.ByteStreamWriter bw)
    {
        bw.writeInt(GH_Application.mVersion, false);
    }
    /// <summary>
    /// Returns false without sending when simulation is off or there is no network. Otherwise the
    /// mask stays up until a reply handler such as OnSigninResponse hides it.
    /// </summary>
    public static bool OnSignin(int type)
    {
        if (!GH_Application.mEnableServerSimulate)
            return false;
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);

        bool asc = false;
        ZenleDor.ByteStreamWriter bw = new ZenleDor.ByteStreamWriter();
        // Layout is the message header, version, command byte, then payload. The command byte comes
        // back as the first byte of the reply and selects its handler in Mobile_Response.func.
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        Mobile_Post.WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SIGN);
        bw.writeInt(type, asc);

        byte[] byteStream = bw.getBuffer();
        Mobile_Post.Post(byteStream);
        return true;
    }
    /// <summary>
    /// Same packet shape as OnSignin, but with the login-reward command. The type int is written
    /// lowest byte first.
    /// </summary>
    public static bool OnLoginReward(int type)
    {
        if (!GH_Application.mEnableServerSimulate)
            return false;
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);

        bool asc = false;
        ZenleDor.ByteStreamWriter bw = new ZenleDor.ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        Mobile_Post.WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LOGIN_REWARD);
        bw.writeInt(type, asc);

        byte[] byteStream = bw.getBuffer();
        Mobile_Post.Post(byteStream);
        return true;
    }

    /// <summary>
    /// Unlike the message requests, the login packet puts the login command byte before the
    /// version. It is sent with the passport protocol flag, which is the only flag for which
    /// HttpClient keeps the session cookie from the reply.
    /// </summary>
    public static bool OnLoginPost(String username, emMobilePostType mpt = emMobilePostType.mpt_default, int param = 0)
    {
        if (!GH_Application.mEnableServerSimulate || UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Shows a two-second tip and returns false when simulation is off or the network is
            // unreachable.
            GH_PopTips.Show("尚未开启网络", 2.0f);
            return false;
        }
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
        mMPT = mpt;
        mParam = param;

        ZenleDor.ByteStreamWriter bw = new ZenleDor.ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_LOGIN);
        bw.writeByte((byte)cmd_login.GH_LOGIN);

        WriteVersion(bw);

        // With platform login, the stored open ID replaces the username. The key and platform
        // strings follow, each as a two-byte length and then UTF-8 bytes.
        if (GH_Application.mEnablePlatform)
        {
            bw.writeUTF(GH_Application.mOpenID, false);
        }
        else
        {
            bw.writeUTF(username, false);
        }
        bw.writeUTF(GH_Application.mOpenKey, false);
        bw.writeUTF(GH_Application.mPF, false);
        bw.writeUTF(GH_Application.mPFKey, false);

        byte[] byteStream = bw.getBuffer();
        Mobile_Post.Post(byteStream, (byte)go_gh.GO_GH_FLAG_PASSPORT);

        return true;
    }

    /// <summary>
    /// Uploads stars and score for levels 1 to mMaxLevelID - 1 without raising the mask.
    /// OnLoginResponse calls it when local progress is ahead of the server or a record differs.
    /// </summary>
    public static bool SendLevelData()
    {
        if (!GH_Application.mEnableServerSimulate)
            return false;
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        bool asc = false;
        GH_LocalPlayer player = GH_LocalPlayer.Instance();
        int levelCount = player.mMaxLevelID - 1;
        ZenleDor.ByteStreamWriter bw = new ZenleDor.ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        Mobile_Post.WriteVersion(bw);
        bw.writeByte((byte)31);

        int packetlength = 5 * levelCount + 4 + 2;//5 = sizeof(byte)+sizeof(int)     4 = sizeof(int)  2 = sizeof(protocal)
        // Example: mMaxLevelID 11 gives levelCount 10 and a length of 5*10+4+2 = 56. This short is
        // the only field in the packet written highest byte first.
        bw.writeShort((short)packetlength, true);
        bw.writeInt(levelCount, asc);
        byte starCount = 0;
        int score = 0;
        // Levels are keyed from 1 and looked up by ushort. Each record is one star byte followed
        // by a four-byte score.
        for (int i = 1; i <= levelCount; ++i)
        {
            starCount = (byte)player.mLocalLevel.mMapLocalLevel[(ushort)i].mStarCount;
            score = player.mLocalLevel.mMapLocalLevel[(ushort)i].mScore;
            bw.writeByte(starCount);
            bw.writeInt(score, false);
        }

        byte[] byteStream = bw.getBuffer();
        Mobile_Post.Post(byteStream);
        return true;
    }
    /// <summary>
    /// Sends the lucky wheel command with type as its only payload. OnLuckyWheelResponse then reads
    /// an option of 1 or 2 from the reply.
    /// </summary>
    public static bool OnLuckyWheel(int type)
    {
        if (!GH_Application.mEnableServerSimulate)
            return false;
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
        bool asc = false;
        ZenleDor.ByteStreamWriter bw = new ZenleDor.ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        Mobile_Post.WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LUCKYWHEEL);
        bw.writeInt(type, asc);

        byte[] byteStream = bw.getBuffer();
        Mobile_Post.Post(byteStream);
        return true;
    }
}
