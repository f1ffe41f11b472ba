/*
 * Builds binary request packets for client actions and hands them to a single sender, which either
 * feeds a local server simulator or starts an HTTP POST coroutine on the current scene's
 * controller. Most builders follow the same order: check the GH_Application switches, create a
 * ByteStreamWriter, write the message-class byte, let WriteVersion add the client version, write
 * the request code, write the body fields in the order the server reads them, and call Post. The
 * mEnableNet switch and, for social, ranking and shop-delivery requests, mEnablePlatform decide
 * whether anything is sent. Several builders also change shared state, such as the local player's
 * level ids, the friend-rank flag on GH_DragMap or the loading overlay. A builder's bool result
 * says whether its own checks passed, not whether the server answered.
 */
using UnityEngine;
using ZenleDor;

/// <summary>
/// Static helpers with no fields of their own; all state they read or change lives in
/// GH_Application, GH_LocalPlayer and the scene singletons.
/// </summary>
public class Net_Post
{
    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="byteStream"></param>
    /// <param name="protocol"></param>
    /// <returns></returns>
    public static bool Post(byte[] byteStream, byte protocol = 0)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false) return false;

        // 如果发包为空
        if (byteStream == null) return false;

        // Simulation takes priority over scene routing: with mEnableServerSimulate on, the bytes
        // go straight to GH_LocalServerSimulate, and the protocol argument is not passed on.
        if (GH_Application.mEnableServerSimulate)
        {
            // 进行消息拦截，服务器本地模拟测试
            GH_LocalServerSimulate.InterceptMessage(byteStream);
        }
        else if (UnityEngine.Application.loadedLevelName.Equals("enterMap"))
        {
            // The HTTP request runs as a coroutine, so it needs a live MonoBehaviour to host it;
            // in the enterMap scene that host is GH_EnterScene.instance, and Unity stops the
            // coroutine if that object is destroyed or deactivated. Post returns as soon as the
            // coroutine starts, before any reply arrives.
            GH_EnterScene.instance.StartCoroutine(GH_Application.mHttpClient.POST(byteStream, protocol));
        }
        else if (UnityEngine.Application.loadedLevelName.Equals("main"))
        {
            // The main scene hosts the coroutine on GH_Main.instance. In any other scene neither
            // branch matches and nothing is sent, yet true is still returned, so a true result
            // only means the net switch and the null check passed.
            GH_Main.instance.StartCoroutine(GH_Application.mHttpClient.POST(byteStream, protocol));
        }
        // 默认都是成功
		return true;
	}

    /// <summary>
    /// Adds the client version as an int between the class byte and the request code, but only when
    /// not simulating; under simulation the request code directly follows the class byte, so the
    /// two paths see different layouts. Callers must invoke it after the class byte and before the
    /// request code.
    /// </summary>
    public static void WriteVersion(ByteStreamWriter bw)
    {
        if (GH_Application.mEnableServerSimulate == false)
        {
            bw.writeInt(GH_Application.mVersion, false);
        }
    }

	/// <summary>
	/// 打开系统界面消息
	/// </summary>
	/// <param name="type">打开界面的类型</param>
	/// <returns>是否成功</returns>
	public static bool OnShowOff(int type)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false) return false;

		return true;
	}

    /// <summary>
    /// 抽奖玩法中任意一种掷骰子消息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool OnLuckyWheel(int type)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false) return false;

        // swap is passed to every writeInt below; it is false in every builder, the same value
        // WriteVersion uses for the version int.
        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        // Layout: class byte, optional version int, request byte, then type as a single int.
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // write version
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LUCKYWHEEL);
        bw.writeInt(type, swap);

        byte[] byteStream = bw.getBuffer();
        // Post's result is not checked; once the net check above has passed, this method returns
        // true.
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 新手试玩结束之后发送的消息
    /// </summary>
    /// <param name="levelID"></param>
    /// <returns></returns>
    public static bool OnNewbieFinished(int levelID)
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        // Same layout as OnLuckyWheel, with the finished level id as the only body field.
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_NEWBIE_COMPLETE);
        bw.writeInt(levelID, swap);
        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

	/// <summary>
	/// 领取登陆豪礼事件
	/// </summary>
	/// <param name="type">0表示领取一般奖励，1表示双倍领取奖励</param>
	/// <returns></returns>
	public static bool OnLoginReward(int type)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false) return false;

		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// write version
		WriteVersion(bw);
		bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LOGIN_REWARD);
		// type is sent as given; no check that it is 0 or 1 is done here.
		bw.writeInt(type, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);

		return true;
	}

	/// <summary>
	/// 领取签到豪礼事件
	/// </summary>
	/// <param name="type">0表示领取一般奖励，1表示双倍领取奖励</param>
	/// <returns></returns>
	public static bool OnSignin(int type)
	{
		// 如果设置了不联网
		if (GH_Application.mEnableNet == false) return false;

		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// write version
		WriteVersion(bw);
		bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SIGN);
		// Same layout as the login reward request; only the request code differs, and type is not
		// range-checked here either.
		bw.writeInt(type, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);

		return true;

	}

	/// <summary>
	/// 请求购买信息
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public static bool OnPurchaseInfoApply(int type)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
		{
			return false;
		}

		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// 添加版本号
		WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SHOP_INFO);
        // Shop requests share one request code and are told apart by the emShopInfoType byte that
        // follows it; both this info query and OnPurchase then send three ints.
        bw.writeByte((byte)emShopInfoType.mBuyInfo);
		bw.writeInt( type, swap );
        // -1 fills the level and count slots, so the packet has the same three-int body as
        // OnPurchase.
        bw.writeInt(-1, swap);
        bw.writeInt(-1, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);
		return true;
	}

    /// <summary>
    /// 请求购买操作
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static bool OnPurchase(int type, int level, int count)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SHOP_INFO);
        // mBuyBoom selects the purchase branch; the fields follow in the order type, level, count.
        bw.writeByte((byte)emShopInfoType.mBuyBoom);
        bw.writeInt(type, swap);
        bw.writeInt(level, swap);
        bw.writeInt(count, swap);
        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 请求使用道具菜单信息
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public static bool OnItemInfoApply(int itemID)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
		{
			return false;
		}

		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// 添加版本号
		WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_ITEM_INFO);
		// Body is just the item id.
		bw.writeInt(itemID, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);
		return true;
	}

	/// <summary>
	/// 购买道具消息
	/// </summary>
	/// <param name="itemID"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	public static bool OnItemBuy(int itemID, int count)
	{
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
		{
			return false;
		}

		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// 添加版本号
		WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_ITEM_BUY);
		// Body is item id, then count, in that order.
		bw.writeInt(itemID, swap);
		bw.writeInt(count, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);

		return true;
	}

	/// <summary>
	/// 使用道具事件
	/// </summary>
	/// <param name="itemID"></param>
	/// <returns></returns>
	public static bool OnItemUse(int itemID)
	{
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        // 如果有新手引导不走服务器
        if (GH_NewbieGuide.instance != null && GH_NewbieGuide.instance.mActive != null)
        {
            return false;
        }

        // The local use counter for this item, keyed by the item id as a string, is raised before
        // the packet is built, so it counts the attempt whatever the server later replies.
        GH_LocalPlayer.Instance().AddLimitCount(itemID.ToString());
        
		bool swap = false;

		ByteStreamWriter bw = new ByteStreamWriter();
		bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
		// 添加版本号
		WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_ITEM_USE);
		bw.writeInt(itemID, swap);
		// Each use sends a count of 1.
		bw.writeInt(1, swap);
		byte[] byteStream = bw.getBuffer();
		Post(byteStream);
        return true;
	}

    /// <summary>
    /// 需要发送心跳包事件
    /// </summary>
    /// <returns></returns>
    public static bool OnPing()
    {
        return true;
    }

    /// <summary>
    /// 恢复生命事件
    /// </summary>
    /// <returns></returns>
    public static bool OnLifeRecover()
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        // The request code alone; no body fields follow.
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LIFE_RECOVER);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 登录过程中需要完成的几个协议，需要通过before和after而进行不同序列的发送
    /// </summary>
    /// <param name="username"></param>
    /// <returns></returns>
    public static bool OnLoginPost(string username)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        ByteStreamWriter bw = new ByteStreamWriter();

        // Login packets put the login class byte and a cmd_login sub-code before the version. In
        // the GH_PROTOCAL_MESSAGE builders, by contrast, the request code comes after the version.
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_LOGIN);
        bw.writeByte((byte)cmd_login.GH_LOGIN);

        // 添加版本号
        WriteVersion(bw);

        // 如果勾选了平台验证
        if (GH_Application.mEnablePlatform)
        {
            // With platform validation on, the platform openid takes the place of the given
            // username as the account string.
            bw.writeUTF(GH_Application.mOpenID, false);
        }
        else
        {
            bw.writeUTF(username, false);
        }

        // The key, pf and pfkey strings follow in this fixed order whether or not platform
        // validation is on.
        bw.writeUTF(GH_Application.mOpenKey, false);
        bw.writeUTF(GH_Application.mPF, false);
        bw.writeUTF(GH_Application.mPFKey, false);

        // 发送登录通知
        Mobile_Post.OnLoginPost(username, emMobilePostType.mpt_default, 0);

        // Mobile_Post.OnLoginPost has already been called by now, before this packet is posted
        // with the passport flag as Post's protocol argument.
        byte[] byteStream = bw.getBuffer();
        // 发送登录信息
        Post(byteStream, (byte)go_gh.GO_GH_FLAG_PASSPORT);

        return true;
    }

    /// <summary>
    /// 进入关卡的时候
    /// </summary>
    /// <param name="bigLevel">大关卡ID</param>
    /// <param name="gameLevelID">小关卡ID</param>
    /// <returns></returns>
    public static bool OnLevelEnter(int bigLevel, int gameLevelID)
    {
        // The mask layer and loading info are shown before the net check, so they appear even when
        // the method then returns false offline.
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
        GH_GameObject_Ref.instance.mLoadingInfo.SetActive(true);

        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_BEGIN);
        // Body: big level id, then game level id.
        bw.writeInt(bigLevel, swap);
        bw.writeInt(gameLevelID, swap);

        byte[] byteStream = bw.getBuffer();

        GH_LocalPlayer lp = GH_LocalPlayer.Instance();
        // The local player's current and big level ids are set from the arguments before Post, and
        // only once the net check has passed; refused calls leave them unchanged.
        lp.mCurrentLevelID = gameLevelID;
        lp.mBigLevelId = bigLevel;

        // GO_GH_FLAG_GAME is passed as Post's protocol argument; the simulator path does not
        // receive it.
        Post(byteStream, (byte)go_gh.GO_GH_FLAG_GAME);
        return true;
    }

    /// <summary>
    /// 离开关卡的时候
    /// </summary>
    /// <returns></returns>
    public static bool OnLevelFinished( int levelId, int levelScore, int synId, int item, int ret = 1)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        GH_LocalPlayer lp = GH_LocalPlayer.Instance();

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_END);

        // Body order: ret, level id, score, synId, item, then the check code computed below.
        bw.writeInt(ret, swap);
        bw.writeInt(levelId, swap);
        bw.writeInt(levelScore, swap);
        bw.writeInt(synId, swap);
        bw.writeInt(item, swap);

        int uin = GH_LocalPlayer.Instance().GetProperty(emPP.pp_id);
        // The check code combines score, level id, the player's pp_id property and
        // GH_LocalPlayer.mScoreRandomValue; for example, score 1000, level 5, id 42 and multiplier
        // 3 give (1000*5+42)*3 = 15126. The arithmetic is plain int, so large products wrap around
        // in the default unchecked context.
        int code = (levelScore * levelId + uin) * GH_LocalPlayer.mScoreRandomValue;
        bw.writeInt(code, swap);

        byte[] byteStream = bw.getBuffer();
        // Only a positive ret shows the overlay and posts with the game-result flag; ret 0 or
        // below posts with the default protocol 0 and leaves the overlay as it is.
        if (ret > 0)
        {
            GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
            GH_GameObject_Ref.instance.mLoadingInfo.SetActive(true);

            Post(byteStream, (byte)go_gh.GO_GH_FLAG_GAME_RESULT);
        }
        else
        {
            Post(byteStream);
        }
        return true;
    }

    /// <summary>
    /// 发送玩家的信息包
    /// </summary>
    /// <returns></returns>
    public static bool OnSendPlayerData()
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        GH_LocalPlayer lp = GH_LocalPlayer.Instance();
        // Friend count is taken from the local player's friend map and capped just below.
        int friendCount = lp.mMapFriendInfo.Count;

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_PLAYER_DATA);

        // At most 512 friend ids are sent; the count field and the size below both use the capped
        // value.
        if (friendCount > 512) friendCount = 512;

        // Size is one int per friend plus one for the count, then 2, 36 for the name and 200 for
        // the icon url. For example, 10 friends give 11*4+2+36+200 = 282, and the 512 cap gives
        // 2290, which fits in the short.
        int size = (friendCount + 1) * 4 + 2 + 36 + 50 * 4;
        // This length short is the only field here written with true as the swap argument; the
        // ints after it pass false.
        bw.writeShort((short)size, true);
        // Name and head icon url are written with the fixed lengths 36 and 200 used in the size
        // sum.
        bw.writeString(lp.name, 36, false);
        bw.writeString(lp.mStrHeadIconUrl, 50 * 4, false);
        bw.writeInt(friendCount, swap);

        int sendCount = 0;
        foreach (FriendInfo fi in lp.mMapFriendInfo.Values)
        {
            sendCount++;
            // sendCount rises before the test, so reaching the 513th friend breaks the loop; at
            // most 512 ids are written, matching the capped count field.
            if (sendCount > 512) break;
            bw.writeInt(fi.nGameID, swap);
        }

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 关卡排行榜信息申请
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool OnApplyLevelRankInfo(int levelId, int type)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LEVEL_RANK);
        // Body: type, level id, then a constant 0.
        bw.writeInt(type, swap);
        bw.writeInt(levelId, swap);
        bw.writeInt(0, swap);        // 暂时为能分享

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 好友排行榜信息申请
    /// </summary>
    /// <param name="type"></param>
    /// <param name="forMap"></param>
    /// <returns></returns>
    public static bool OnApplyFriendRank(int type, bool forMap = false)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        // The forMap choice is stored in the static GH_DragMap.mFriendRankForMap before sending;
        // it is written only when the checks pass, so a refused call keeps the previous value.
        GH_DragMap.mFriendRankForMap = forMap;

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_FRIEND_RANK);
        bw.writeInt(type, swap);
        bw.writeInt(0, swap);        // 暂时为能分享

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 获取新的礼物消息数量
    /// </summary>
    /// <returns></returns>
    public static bool OnApplyGiftMessage(int subProtocol)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_APPLY_GIFT_MESSAGE);
        // Body is the sub-protocol int alone.
        bw.writeInt(subProtocol, swap);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 申请触发赠送体力或道具
    /// </summary>
    /// <returns></returns>
    public static bool OnSendOrRequestGift(int protocolType, int sendType, bool isMultiple)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SEND_TRIGGER_OR_REQUEST_GIFT);

        // Targets come from the gift panel singleton's mApplySendList, so the panel instance must
        // exist and already hold the chosen ids before this call.
        GH_PanelGameGift pgg = GH_PanelGameGift.mInstance;

        // 多选
        int count = 0;
        int size = 0;
        if (isMultiple)
        {
            count = pgg.mApplySendList.Count;
            // Size is count ids plus three ints (protocol type, send type, count) plus 2; for
            // example, 4 targets give (4+3)*4+2 = 30.
            size = (count + 3) * 4 + 2;
            bw.writeShort((short)size, true);
            bw.writeInt(protocolType, swap);
            bw.writeInt(sendType, swap);
            bw.writeInt(count, swap);

            for (int i = 0; i < count; i++)
            {
                bw.writeInt(pgg.mApplySendList[i], swap);
            }
        }
        else
        {
            // 单选
            count = 1;
            // Single mode sends only the first list entry with count 1, giving size (1+3)*4+2 =
            // 18, and needs at least one entry in the list.
            size = (count + 3) * 4 + 2;
            bw.writeShort((short)size, true);
            bw.writeInt(protocolType, swap);
            bw.writeInt(sendType, swap);
            bw.writeInt(count, swap);
            bw.writeInt(pgg.mApplySendList[0], swap);
        }

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 领取礼物
    /// </summary>
    /// <param name="playerid"></param>
    /// <param name="item"></param>
    /// <param name="messageid"></param>
    /// <returns></returns>
    public static bool OnReceiveGift(int protocol, int messageid, int playerid, int item, int sendtype)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_RECEIVE_GIFT);
        // Body order: protocol, message id, player id, item, send type.
        bw.writeInt(protocol, swap);
        bw.writeInt(messageid, swap);
        bw.writeInt(playerid, swap);
        bw.writeInt(item, swap);
        bw.writeInt(sendtype, swap);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 赠送礼物或道具
    /// </summary>
    /// <param name="playerid"></param>
    /// <param name="item"></param>
    /// <param name="messageid"></param>
    /// <returns></returns>
    public static bool OnSendGiftFromMessage(int playerid, int item, int messageid)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SEND_GIFT_TO_FRIEND);
        // Body order: player id, item, message id.
        bw.writeInt(playerid, swap);
        bw.writeInt(item, swap);
        bw.writeInt(messageid, swap);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 申请好友邀请信息
    /// </summary>
    /// <param name="subProtocol"></param>
    /// <param name="playerid"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    public static bool OnApplyInviteInfo(int subProtocol, int playerid, int item)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_APPLY_INVITE_INFO);
        // Body order: sub-protocol, player id, item.
        bw.writeInt(subProtocol, swap);
        bw.writeInt(playerid, swap);
        bw.writeInt(item, swap);


        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 获取新的赠送消息数据
    /// </summary>
    /// <returns></returns>
    public static bool OnApplyNewGiftMessageCount()
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        // The request code alone, with no body.
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_APPLY_NEW_GIFT_MESSAGE_COUNT);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="type"></param>
    /// <param name="saleType"></param>
    /// <param name="goodId"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static bool ApplyPaymentInfo(int type, int saleType, int goodId, int num = 1)
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            (GH_Application.mEnablePlatform == false &&
             GH_Application.mEnableServerSimulate == false))
        {
            return false;
        }

        bool swap = false;

        // Unlike the other builders, payment is also allowed when platform validation is off but
        // the server simulator is on. Each string length is cast to a byte, so a length above 255
        // wraps (300 becomes 44), and that wrapped value is used both as the length byte and as
        // the write length below.
        byte openidLength = (byte)GH_Application.mOpenID.Length;
        byte openkeyLength = (byte)GH_Application.mOpenKey.Length;
        byte pfkeyLength = (byte)GH_Application.mPFKey.Length;

        // uin is always sent as 0 here.
        int uin = 0;

        // Length adds 4 for uin and 15 fixed bytes to the three string lengths. The 15 equals the
        // 2-byte length short plus type, sale type, goodId, num and the three length bytes
        // (1+1+4+4+3). With string lengths 32, 32 and 20 it comes to 4+15+84 = 103.
        short length = (short)(4 + 15 + openidLength + openkeyLength + pfkeyLength);

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_PAYMENT);

        // As in the other length-prefixed packets, the length short passes true for swap while the
        // ints pass false.
        bw.writeShort(length, true);
        bw.writeInt(uin, false);

        bw.writeByte((byte)type);
        bw.writeByte((byte)saleType);
        bw.writeInt(goodId, false);
        bw.writeInt(num, false);
        bw.writeByte(openidLength);
        bw.writeByte(openkeyLength);
        bw.writeByte(pfkeyLength);

        // The strings follow in the same order as their length bytes: openid, openkey, pfkey.
        bw.writeString(GH_Application.mOpenID, openidLength, false);
        bw.writeString(GH_Application.mOpenKey, openkeyLength, false);
        bw.writeString(GH_Application.mPFKey, pfkeyLength, false);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);

        return true;
    }

    /// <summary>
    /// 出货完成回调
    /// </summary>
    /// <returns></returns>
    public static bool OnShipGoods()
    {
        // 如果设置了不联网
        if (GH_Application.mEnableNet == false ||
            GH_Application.mEnablePlatform == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        // The request code alone; no body fields follow.
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SHIP_GOODS);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 上报结算服务器日志
    /// </summary>
    /// <returns></returns>
    public static bool OnSendLevelLog(int result, int levelID, int totalSocre, int costStep, int costTime, int finishScore)
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        // The class byte stays GH_PROTOCAL_MESSAGE, but the request byte comes from clientLogCmd.
        // The body is result, level id, total score, steps, time and finish score, in that order.
        bw.writeByte((byte)clientLogCmd.CLIENT_LOG_LEVEL_RESULT);
        bw.writeInt(result, swap);
        bw.writeInt(levelID, swap);
        bw.writeInt(totalSocre, swap);
        bw.writeInt(costStep, swap);
        bw.writeInt(costTime, swap);
        bw.writeInt(finishScore, swap);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 请求关卡奖励信息
    /// </summary>
    /// <returns></returns>
    public static bool OnRequestBonusInfo(int level, int score, int protocol)
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        // 请求原版奖励信息
        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LEVEL_BONUS_INFO);
        // protocol is both the first body int and the selector for how the packet is posted below.
        bw.writeInt(protocol, swap);
        bw.writeInt(level, swap);
        bw.writeInt(score, swap);

        byte[] byteStream = bw.getBuffer();
        // Only protocol 1 shows the overlay and posts with the bonus-info flag; any other value
        // posts with protocol 0.
        if (protocol == 1)
        {
            GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
            GH_GameObject_Ref.instance.mLoadingInfo.SetActive(true);
            Post(byteStream, (byte)go_gh.GO_GH_FLAG_BONUS_INFO);
        }
        else
        {
            Post(byteStream);
        }

        return true;
    }

    /// <summary>
    /// 请求VIP信息
    /// </summary>
    /// <param name="subPro"></param>
    /// <param name="presentType"></param>
    /// <returns></returns>
    public static bool OnRequestVipInfo(int subPro, int presentType)
    {
        // This method has no net check of its own; Post still refuses to send when mEnableNet is
        // off, but this method returns true regardless.
        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);

        bool swap = false;
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_VIP_INFO);
        // Body: sub-protocol, then present type.
        bw.writeInt(subPro, swap);
        bw.writeInt(presentType, swap);

        byte[] byteStream = bw.getBuffer();

        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 请求退出游戏
    /// </summary>
    /// <returns></returns>
    public static bool OnRequestPlayerQuit()
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap = false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        // The request code alone; no body fields follow.
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_PLAYER_QUIT);

        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// 请求关卡锁定信息
    /// </summary>
    /// <returns></returns>
    public static bool OnApplyLevelLockInfo(int subProtocol,int type)
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        bool swap= false;

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_LEVEL_LOCK_INFO);
        // Body: sub-protocol, then type.
        bw.writeInt(subProtocol, swap);
        bw.writeInt(type, swap);
        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }

    /// <summary>
    /// Asks for shop status with the class byte, the version, the request code and no body; it is
    /// sent only when the net switch is on.
    /// </summary>
    public static bool OnApplyShopStatusInfo()
    {
        if (GH_Application.mEnableNet == false)
        {
            return false;
        }

        ByteStreamWriter bw = new ByteStreamWriter();
        bw.writeByte((byte)cmd_gh.GH_PROTOCAL_MESSAGE);
        // 添加版本号
        WriteVersion(bw);
        bw.writeByte((byte)cmd_gh.ENTITIES_GH_REQUEST_SHOP_STATUS_INFO);
        byte[] byteStream = bw.getBuffer();
        Post(byteStream);
        return true;
    }
}
