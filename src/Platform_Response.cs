/*
 * Routes platform responses to handlers through a table indexed by protocol number and updates the
 * local player from the parsed data. Init must run before OnResponse, which reads the protocol
 * from the first byte. The handlers form a chain: the player-info response requests friends, the
 * friend response sends player data and requests the PF key, and the key response stores it in
 * GH_Application. Every handler parses with ByteStreamReader in a fixed field order that has to
 * match the server's layout.
 */
using UnityEngine;
using ZenleDor;
/// <summary>
/// 平台消息对应的返回函数
/// </summary>
public class Platform_Response 
{

    public delegate bool Func(byte[] bytes);
    /// <summary>
    /// 101 slots indexed by PlatformProtocol values; unregistered slots stay null.
    /// </summary>
    public static Func[] func = new Func[101];

    public static void Init()
    {
        // += on a null slot stores just that handler; calling Init twice makes each handler run
        // twice per response.
        func[(int)PlatformProtocol.Protocol_ApplyPlatformInfo] += OnApplyPlatformInfoResponse;
        func[(int)PlatformProtocol.Protocol_GetPlatformFriendInfo] += OnApplyPlatformFriendResponse;
        func[(int)PlatformProtocol.Protocol_ApplyPFKey] += ApplyPFKeyResponse;
    }

    /// <summary>
    /// 平台消息 响应函数
    /// </summary>
    public static bool OnResponse(byte[] bytes, byte protocol = 0, string error = "", float deltaTime = 0.0f)
    {
        if (bytes == null)
            return false;

        if(bytes.Length == 0)
        {
            Debug.Log("Empty message.");
            return false;
        }

        // Both bounds are exclusive, so Protocol_MIN and Protocol_NumberTotal themselves are
        // rejected.
        if (bytes[0] > (int)PlatformProtocol.Protocol_MIN &&
            bytes[0] < (int)PlatformProtocol.Protocol_NumberTotal)
        {
            if (func[(int)bytes[0]] != null)
            {
                // The handler's return value is discarded; OnResponse returns false only for null
                // or empty input.
                func[(int)bytes[0]](bytes);
            }
            else
            {
                Debug.LogError("Invalid response func. Platform_Response::OnResponse [" + bytes[0] + "]");
            }
        }
        else
        {
            Debug.LogError("Invalid GS2C_PROTOCOL. Net_Response::OnResponse");
        }

        return true;
    }

    /// <summary>
    /// 玩家平台信息反馈
    /// </summary>
    public static bool OnApplyPlatformInfoResponse(byte[] bytes)
    {
        if (!GH_Application.mEnablePlatform)
        {
            return false;
        }

        ByteStreamReader reader = new ByteStreamReader(bytes);

        GH_LocalPlayer _lp = null;

        _lp = GH_LocalPlayer.Instance();

        // This handler skips one leading byte, while the friend and key handlers skip two.
        byte msgid = reader.readByte();
        int level = reader.readInt(false); //等级
        int gameid = reader.readInt(false);//游戏ID

        //名字
        int lenName = reader.readShort(false);
        string name = reader.readString(lenName, true);
        _lp.name = name;
        //头像url
        int lenHeadUrl = reader.readShort(false);
        string strHeadUrl = reader.readString(lenHeadUrl, true);
        _lp.headurl = strHeadUrl;

        // Six single bytes follow in a fixed order; all six must be read to match the layout, even
        // those not used below.
        int isVip = reader.readByte();
        int isVipYear = reader.readByte();
        int isVipLuxury = reader.readByte();
        byte viplevel = reader.readByte();
        byte gender = reader.readByte();
        byte param2 = reader.readByte();

        _lp.SetProperty(emPP.pp_isvip, isVip);
        _lp.SetProperty(emPP.pp_isvipyear, isVipYear);
        _lp.SetProperty(emPP.pp_isvipluxury, isVipLuxury);
        _lp.SetProperty(emPP.pp_viplevel, viplevel);
        // The three VIP flags are reduced to a portrait type, and gameid is converted to a string
        // by concatenation.
        GH_DragMap.instance.SetMineInfo(MapPortrait.GetLanZuanType(isVip > 0, isVipYear > 0, isVipLuxury > 0), viplevel, gameid + string.Empty, strHeadUrl, name);
        //申请拉取好友数据
        Platform_Post.ApplyPlatformFriendInfo();
        //如果不是藍鑽玩家
        if (isVip <= 0)
        {
            GH_PanelLowerRight._instance.mLanZuanAnim.Play("lanzuan_2");
        }
        return true;
    }

    /// <summary>
    /// 玩家平台 好友信息反馈
    /// </summary>
    public static bool OnApplyPlatformFriendResponse(byte[] bytes)
    {
        if (!GH_Application.mEnableNet)
        {
            return false;
        }

        GH_LocalPlayer _lp = null;
        _lp = GH_LocalPlayer.Instance();

        ByteStreamReader reader = new ByteStreamReader(bytes);

        int msgid = reader.readByte();
        byte protocol = reader.readByte();

        // Each entry holds an int id, a short-prefixed name, a short-prefixed head URL and six
        // bytes. Entries with id 0 are still fully read, which keeps the reader aligned, but are
        // not added.
        int number = reader.readShort(false); //好友数量

        for (int i = 0; i < number; i++) { 
            FriendInfo one = new FriendInfo();
            one.nGameID = reader.readInt(false);
            int lenName = reader.readShort(false);
            one.strName = reader.readString(lenName, true);
            // Only names pass through TextFilter; head URLs are stored as received.
            one.strName = GH_Application.TextFilter(one.strName);
            int lenHeadIcon = reader.readShort(false);
            one.strHeadIconUrl = reader.readString(lenHeadIcon, true);

            one.bIsVip = reader.readByte() != 0;
            one.bIsVipYear = reader.readByte() != 0;
            one.bIsVipLuxury = reader.readByte() != 0;
            
            one.btVipLevel = reader.readByte();
            one.btParam1 = reader.readByte();
            one.btParam2 = reader.readByte();
            //增加到好友列表里面去 
            if (one.nGameID != 0) 
            { 
                _lp.AddFriend(one);
            }
  
        }//end for

        // After the friends, the local player is added to the same list, built from its stored
        // properties.
        FriendInfo _me = new FriendInfo();
        _me.nGameID = _lp.GetProperty(emPP.pp_id);
        _me.strName = _lp.mName;
        _me.strHeadIconUrl = _lp.mStrHeadIconUrl;
        if (_lp.GetProperty(emPP.pp_isvip) > 0)
        {
            _me.bIsVip = true;
        }
        else 
        {
            _me.bIsVip = false;
        }

        if (_lp.GetProperty(emPP.pp_isvipyear) > 0)
        {
            _me.bIsVipYear = true;
        }
        else
        {
            _me.bIsVipYear = false;
        }

        if (_lp.GetProperty(emPP.pp_isvipluxury) > 0 )
        {
            _me.bIsVipLuxury = true;
        }
        else
        {
            _me.bIsVipLuxury = false;
        }

        // The VIP level property is truncated to a byte.
        _me.btVipLevel = (byte)_lp.GetProperty(emPP.pp_viplevel);
        _lp.AddFriend(_me);

        // Player data is sent before the PF key is requested; the key request ends the chain.
        Net_Post.OnSendPlayerData(); 
        //请求PFKey
        Platform_Post.ApplyPFKey();

        return true;
    }

    /// <summary>
    /// 申请拉取API所需Cookie Pfkey 返回 协议
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static bool ApplyPFKeyResponse(byte[] bytes)
    {
        // Unlike the other handlers, this one checks no enable flag and reads its length as an int
        // with the flag set to true. It replaces mPFKey and logs only the key's length.
        ByteStreamReader reader = new ByteStreamReader(bytes);
        reader.readByte();
        reader.readByte();
        int keyLen = reader.readInt(true);
        GH_Application.mPFKey = reader.readString(keyLen, true);
        Debug.Log("pfkey received, length: " + (GH_Application.mPFKey == null ? 0 : GH_Application.mPFKey.Length));
        return true;
    }
}
