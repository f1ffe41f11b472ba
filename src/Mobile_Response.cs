/*
 * Dispatches server replies by their first byte to handlers registered in a 101-slot table. Each
 * handler parses its fields with a ByteStreamReader in the exact order the server wrote them,
 * mostly four-byte ints read with asc false; skipping or adding one read misaligns every later
 * field. Init must run before replies arrive, or OnResponse finds empty slots and drops them. The
 * handlers update the shared player singletons, lower the mask layer that Mobile_Post raised, and
 * open panels and tips. The login handler can also send further requests back through Mobile_Post.
 */
using UnityEngine;
using System;
using ZenleDor;

public class Mobile_Response
{
    /// <summary>
    /// Signature shared by every handler. Each table slot holds a multicast delegate of this type.
    /// </summary>
    public delegate bool Func(byte[] bytes);

    /// <summary>
    /// Indexed by command byte. OnResponse dispatches only indexes 1 to 100, so slot 0 is never
    /// called.
    /// </summary>
    public static Func[] func = new Func[101];
    /// <summary>
    /// Handlers are added with +=, so calling Init a second time registers each handler again, and
    /// it then runs twice per reply.
    /// </summary>
    public static void Init()
    {
        func[(int)GS2C_PROTOCOL.GS2C_LOGIN] += OnLoginResponse;
        func[(int)GS2C_PROTOCOL.GS2C_SHOP_STATUS_REQ] += OnShopStatusResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LEVEL_SEND_DATA_REQ] += OnLevelDataResponse;
        func[32] += OnMobileLevelResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MOBILE_PAYMENT_FLAG_REQ] += OnPayFlagResponse;

        func[(int)GS2C_PROTOCOL.GS2C_SIGNIN_REQ] += OnSigninResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LUCKY_WHEEL_REQ] += OnLuckyWheelResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LOGIN_BONUS_REQ] += OnLoginRewardResponse;
    }
    /// <summary>
    /// Its parameters match HttpClient.OnResponesDelegate. Null or empty input returns false. A
    /// first byte outside 1 to 100, or an empty slot, still returns true with nothing handled. The
    /// error and time arguments are not read here.
    /// </summary>
    public static bool OnResponse(byte[] bytes, byte protocol = 0, string error = "", float deltaTime = 0)
    {
        if (bytes == null)
            return false;
        if (bytes.Length == 0)
            return false;

        if (bytes[0] > 0 && bytes[0] < 101 && func[bytes[0]] != null)
        {
            func[bytes[0]](bytes);
        }

        return true;
    }
    /// <summary>
    /// Sends the follow-up stored by OnLoginPost before anything else, so the pending request goes
    /// out on every login reply. Only the first login reply is parsed further. It then compares
    /// level progress with the server and either uploads local data, checks records, or stores the
    /// server's records for a sync prompt.
    /// </summary>
    public static bool OnLoginResponse(byte[] bytes)
    {
        switch (Mobile_Post.mMPT)
        {
            case emMobilePostType.mpt_loginreward:
                Mobile_Post.OnLoginReward(Mobile_Post.mParam);
                break;
            case emMobilePostType.mpt_loginsign:
                Mobile_Post.OnSignin(Mobile_Post.mParam);
                break;
            case emMobilePostType.mpt_luckywheel:
                Mobile_Post.OnLuckyWheel(Mobile_Post.mParam);
                break;
            default:
                // Without a follow-up request no later reply will lower the mask, so it is lowered
                // here.
                GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
                break;
        }
        // mLoginFlag is static and stays true for the rest of the process.
        if(Mobile_Post.mLoginFlag == false)
        {
            Mobile_Post.mLoginFlag = true;
        }
        else
        {
            return true;//onlogin once
        }
        ByteStreamReader reader = new ByteStreamReader(bytes);
        bool asc = false;
        // Skips the command byte, then reads the connect ID and the server's highest level.
        reader.readByte();//mProtocol
        GH_LocalPlayer localPlayer = GH_LocalPlayer.Instance();


        int newconnectid = reader.readInt(asc);
        int maxlevelid = reader.readInt(asc);
        // Example: local 12 and server 10 means the device is ahead, so levels 1 to 11 are
        // uploaded and the rest of the reply is left unread.
        if (localPlayer.mMaxLevelID > maxlevelid)
        {
            Mobile_Post.SendLevelData();
            return true;
        }
        UnityEngine.Debug.Log("clinet:" + localPlayer.mMaxLevelID + "   server:" + maxlevelid);


        // Fixed block of thirteen ints: six item IDs, six counts and one reserved value, read in
        // this order to reach the flag bytes.
        int propid_challenger = reader.readInt(asc);
        int propid_skipstep = reader.readInt(asc);
        int propid_tnt = reader.readInt(asc);
        int propid_world = reader.readInt(asc);
        int propid_axe = reader.readInt(asc);
        int propid_quake = reader.readInt(asc);
        int propcount_challenger = reader.readInt(asc);
        int propcount_skipstep = reader.readInt(asc);
        int propcount_tnt = reader.readInt(asc);
        int propcount_world = reader.readInt(asc);
        int propcount_axe = reader.readInt(asc);
        int propcount_quake = reader.readInt(asc);
        int prop_reserved = reader.readInt(asc);

        byte flag1 = reader.readByte();
        byte flag2 = reader.readByte();
        
#region Verify
        // Each level record is three ints: level ID, score and star count. The short after the
        // count is read before the first record.
        int recordcount = reader.readInt(asc);
        int duplicate_count = reader.readShort(asc);
        GH_LocalPlayer player = GH_LocalPlayer.Instance();
        
        int mlevelid = 0;
        int mscore = 0;
        int mstarcount = 0;
        GH_LocalLevelData templevel = null;
        // Equal progress: the first record whose score or stars differ from the local copy
        // triggers a full upload and ends parsing. Records with no local entry are passed over.
        if (localPlayer.mMaxLevelID == maxlevelid)
        {
            for (int i = 0; i < recordcount; i++)
            {
                mlevelid = reader.readInt(asc);
                mscore = reader.readInt(asc);
                mstarcount = reader.readInt(asc);
                if (player.mLocalLevel.GetLocalLevelData(mlevelid, ref templevel))
                {
                    if (mscore != templevel.mScore
                        || mstarcount != templevel.mStarCount)
                    {
                        //上传所有level数据
                        Mobile_Post.SendLevelData();
                        return true;
                    }
                }
            }
        }
        else if (localPlayer.mMaxLevelID < maxlevelid)
        {
            // Server ahead: records go into mLocalLevelTemp along with the server's maximum level,
            // leaving mLocalLevel untouched here.
            for (int i = 0; i < recordcount; i++)
            {
                mlevelid = reader.readInt(asc);
                mscore = reader.readInt(asc);
                mstarcount = reader.readInt(asc);
                player.mLocalLevelTemp.SetInfo(mlevelid, mstarcount, mscore);
                player.mMaxLevelIDTemp = maxlevelid;
            }
            // The sync panel is only shown in the "enterMap" scene. In other scenes the temporary
            // data is stored without a prompt.
            if(UnityEngine.Application.loadedLevelName.Equals("enterMap"))
            {
                GameObject ref_obj = null;
                GH_UIManager.Show("_PanelLevelSync", ref ref_obj, emUIArea.mid_center);
                ref_obj.GetComponent<GH_PanelLevelSync>().SetInfo(maxlevelid);
            }

        }
#endregion


        // Second section: two more flag bytes, an int count and a short, then two ints per gift
        // record (ID and status).
        flag1 = reader.readByte();
        flag2 = reader.readByte();
#region Verify
        recordcount = reader.readInt(asc);
        duplicate_count = reader.readShort(asc);

        int giftid = 0;
        int giftstatus = 0;
        for (int i = 0; i < recordcount; i++)
        {
            giftid = reader.readInt(asc);
            giftstatus = reader.readInt(asc);
        }
#endregion
        return true;
    }
	
    /// <summary>
    /// Layout: command byte, result, result type, sign param, total, content, count. The mask is
    /// lowered first so that error replies leave the UI usable.
    /// </summary>
    public static bool OnSigninResponse(byte[] bytes)
    {
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
        ByteStreamReader reader = new ByteStreamReader(bytes);
        bool asc = false;
        reader.readByte();//mProtocol

        int signResult = reader.readInt(asc);
        int resultType = reader.readInt(asc);
        int signParam = reader.readInt(asc);
        int signTotal = reader.readInt(asc);
        int signContent = reader.readInt(asc);
        int signCount = reader.readInt(asc);

        // Negative results end handling and return true. A value of -1 shows a notice, -2 opens
        // the purchase request for daibi, and any other negative value does nothing.
        if(signResult < 0)
        {
            GameObject ref_obj_error = null;
            if(signResult == -1)
            {
                GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Invalid apply!", ref ref_obj_error);
            }
            else if (signResult == -2)
            {
                Net_Post.OnPurchaseInfoApply((int)emNAT.nat_daibi);
            }
            return true;
        }

        GameObject ref_obj = null;
        switch ((emSigninResultType)resultType)
        {
            // The list of level ID and score pairs follows the six fixed ints.
            case emSigninResultType.rt_no_award:

                int recordCount = reader.readInt(asc);
                int mlevelid = 0;
                int mscore = 0;
                for (int i = 0; i < recordCount; i++)
                {
                    mlevelid = reader.readInt(asc);
                    mscore = reader.readInt(asc);
                }
                // Example: signCount 7 with signTotal 7 sets the server player's awardStatus to 1
                // and stops the entry button's bump effect.
                if (signCount == signTotal)
                {
                    GH_ServerPlayer.Instance().awardStatus = 1;

                    if(GH_ButtonSigninEnter.instance != null)
                        GH_ButtonSigninEnter.instance.mBumpEffect.enableEffect = false;
                }
                if(GH_UIManager.Show("_PanelSign", ref ref_obj, emUIArea.mid_center))
                {
                    ref_obj.GetComponent<GH_PanelSignin>().SetContent(signContent, signCount, signTotal, signParam);
                }

                break;
            case emSigninResultType.rt_part_award:

                // An awardDaibi of 8000 or more is treated as an object ID. Its mBaseRes text pops
                // up, and one unit is added to both the server and local item counts. Smaller
                // values are added to the server player's daibi.
                int awardDaibi = reader.readInt(asc);
                int awardItemID = reader.readInt(asc);
                GH_LocalPlayer lc = null;
                lc = GH_LocalPlayer.Instance();
                if (awardDaibi >= 8000)
                {
                    GH_ObjDefine define = null;
                    if (GH_ObjDefineManager.instance.Get(awardDaibi, ref define))
                    {
                        GH_PopTips.Show(define.mBaseRes + " +1", 0.75f);
                    }
                    GH_SP_ItemInfo itm = null;
                    if (GH_ServerPlayer.Instance().GetItemInfo(awardDaibi, ref itm))
                    {
                        GH_ServerPlayer.Instance().SetItemCount(itm.mItemId, itm.mItemCount + 1);
                    }
                    if (lc.mMapItemCount.ContainsKey(awardDaibi))
                    {
                        lc.mMapItemCount[awardDaibi]++;
                    }
                }
                else
                {
                    GH_ServerPlayer.Instance().daibi += awardDaibi;
                    GH_PopTips.Show("金豆  +" + awardDaibi, 0.75f);
                }
                // In both branches the local daibi property is copied from the server player, so
                // the panel text shows the same total.
                lc.SetProperty(emPP.pp_daibi, GH_ServerPlayer.Instance().daibi);
                GH_GamePanelEnter.Instance().UpdateText();

                if (GH_UIManager.Show("_PanelSign", ref ref_obj, emUIArea.mid_center))
                {
                    ref_obj.GetComponent<GH_PanelSignin>().SetContent(signContent, signCount, signTotal, signParam);
                }

                GH_ServerPlayer.Instance().awardStatus = 1;
                if (GH_ButtonSigninEnter.instance != null)
                    GH_ButtonSigninEnter.instance.mBumpEffect.enableEffect = false;
                break;
            // For an unknown result type nothing is shown and false is returned.
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Lowers the mask, opens the wheel panel, then reads an option int. Option 1 carries a time
    /// value and the slot contents; option 2 carries a spin result. Any other option reads nothing
    /// more and returns true.
    /// </summary>
    public static bool OnLuckyWheelResponse(byte[] bytes)
    {
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
        ByteStreamReader reader = new ByteStreamReader(bytes);
        bool asc = false;
        reader.readByte();//mProtocol
        int option = reader.readInt(asc);

        GH_LuckyWheel wheel = null;
        GameObject ref_obj = null;
        if (GH_UIManager.Show("_PanelLuckyWheel", ref ref_obj, emUIArea.mid_center))
        {
            wheel = ref_obj.GetComponent<GH_LuckyWheel>();
        }
        
        switch (option)
        {
            case 1:
                int error = reader.readInt(asc);
                int time = reader.readInt(asc);

                
                // Each slot is an item ID and count pair, filled in order starting from slot 0.
                int num = reader.readInt( asc);
                int itemid = 0;
                int itemctn = 0;
                for(int i = 0; i < num; i++)
                {
                    itemid = reader.readInt(asc);
                    itemctn = reader.readInt(asc);
                    wheel.SetItemInfo(i, itemid, itemctn);
                }
                // A time of zero or less sets whellStatus to 1 and stops the entry button's bump
                // effect.
                if(time <= 0)
                {
                    GH_ServerPlayer.Instance().whellStatus = 1;

                    if (GH_ButtonLuckyEnter.instance != null)
                        GH_ButtonLuckyEnter.instance.mBump.enableEffect = false;

                }
                wheel.SetNum(time);
                break;
            case 2:
                GameObject ref_obj1 = null;
                int i_error = reader.readInt( asc);
                int i_detla = reader.readInt(asc);
                int i_daibi = reader.readInt(asc);

                // A value of -1 or -2 shows a notice and returns false. Any other value is used as
                // the landing position. Example: 3 moves the pointer to 3 and passes 2 to AddItem.
                if (i_error == -1)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Not engough times!", ref ref_obj1);
                    return false;
                }
                else if(i_error == -2)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Not engough money!", ref ref_obj1);
                    return false;
                }
                else
                {
                    GH_Point.instance.RunTo(i_error);
                    wheel.ReduceTimes(1);
                    wheel.AddItem(i_error-1);
                    GH_GamePanelEnter panel = GH_GameObject_Ref.instance.mGameEnterRef.GetComponent<GH_GamePanelEnter>();
                    panel.UpdateText();

                    GH_ServerPlayer.Instance().whellStatus = 1;

                    if (GH_ButtonLuckyEnter.instance != null)
                        GH_ButtonLuckyEnter.instance.mBump.enableEffect = false;
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// Lowers the mask and opens the panel before reading the option. Option 1 rebuilds the daily
    /// reward list, and option 2 applies one claim.
    /// </summary>
    public static bool OnLoginRewardResponse(byte[] bytes)
    {
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
        ByteStreamReader reader = new ByteStreamReader(bytes);
        bool asc = false;
        reader.readByte();//mProtocol
        int option = reader.readInt(asc);

        GH_PanelLoginReward panel = null;
        GameObject ref_obj = null;
        if (GH_UIManager.Show("_PanelLoginReward", ref ref_obj, emUIArea.mid_center))
        {
            panel = ref_obj.GetComponent<GH_PanelLoginReward>();
        }


        switch (option)
        {
            case 1:
                int loginStatus = reader.readInt( asc);
                int loginDay = reader.readInt(asc);
                int loginIndex = reader.readInt(asc);
                int loginListNum = reader.readInt(asc);
                int itemid = 0;
                int itemctn = 0;
                // A status of 1 is copied to the server player and stops the login button's bump.
                if (loginStatus == 1)
                {
                    GH_ServerPlayer.Instance().loginStatus = 1;
                    if (GH_ButtonLoginEnter.instance != null )
                        GH_ButtonLoginEnter.instance.mBump.enableEffect = false;
                }

                panel.SetNum(loginDay);
                GH_LoginItemInfo claim_info = new GH_LoginItemInfo();

                // The same GH_LoginItemInfo object is passed for every slot, with its fields
                // overwritten each time. Example with loginIndex 3 and loginStatus 0: slots 0 and
                // 1 are disabled, slot 2 is enabled, and slot 3 onward is disabled. With
                // loginStatus 1, slot 2 is disabled but shows its flag. Earlier and later slots
                // get identical settings.
                for (int i = 0; i < loginListNum; i++)
                {
                    itemid = reader.readInt(asc);
                    itemctn = reader.readInt(asc);
                    claim_info.mItemID = itemid;
                    claim_info.mCount = itemctn;

                    if (loginIndex == i + 1)
                    {
                        if (loginStatus == 1)
                        {
                            claim_info.mEnable = false;
                            claim_info.mShowIcon = true;
                            claim_info.mShowFlag = true;
                            claim_info.mChangeColor = true;
                        }
                        else
                        {
                            claim_info.mEnable = true;
                            claim_info.mShowIcon = true;
                            claim_info.mShowFlag = false;
                            claim_info.mChangeColor = true;
                        }
                    }
                    else if (loginIndex > i + 1)
                    {
                        claim_info.mEnable = false;
                        claim_info.mShowIcon = true;
                        claim_info.mShowFlag = false;
                        claim_info.mChangeColor = true;
                    }
                    else if (loginIndex < i + 1)
                    {
                        claim_info.mEnable = false;
                        claim_info.mShowIcon = true;
                        claim_info.mShowFlag = false;
                        claim_info.mChangeColor = true;
                    }
                    panel.SetItemInfo(i, claim_info);
                }
                break;
            case 2:
                GameObject ref_obj1 = null;
                int i_error = reader.readInt(asc);

                // A negative code shows a notice and returns true, leaving the panel as it was.
                if (i_error < 0)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Receive failed!", ref ref_obj1);
                    return true;
                }

                // i_index is one-based, so index 1 updates panel slot 0. That slot is disabled,
                // shows its flag and gets a count of -1.
                int i_index = reader.readInt( asc);
                int i_type = reader.readInt(asc);
                int i_ctn = reader.readInt(asc);

                GH_LoginItemInfo info = new GH_LoginItemInfo();
                info.mEnable = false;
                info.mShowIcon = true;
                info.mShowFlag = true;
                info.mCount = -1;
                panel.SetItemInfo(i_index - 1, info);
                // Daibi and tili bonuses update both the server and the local player. Other types
                // change no values, but loginStatus is still set to 1.
                switch (i_type)
                {
                    case (int)emBonusType.bt_daibi:
                        GH_ServerPlayer.Instance().daibi += i_ctn;
                        GH_LocalPlayer.Instance().IncreaseDaibi(i_ctn);
                        GH_PopTips.Show("金豆  +" + i_ctn, 0.75f);
                        break;
                    case (int)emBonusType.bt_tili:
                        GH_ServerPlayer.Instance().life += i_ctn;
                        GH_LocalPlayer.Instance().IncreaseTiLi(i_ctn);
                        GH_PopTips.Show("生命  +" + i_ctn, 0.75f);
                        break;
                    default:
                        break;
                }
                GH_GamePanelEnter.Instance().UpdateText();

                GH_ServerPlayer.Instance().loginStatus = 1;

                if (GH_ButtonLoginEnter.instance != null)
                    GH_ButtonLoginEnter.instance.mBump.enableEffect = false;
                break;
        }
        return true;
    }
    /// <summary>
    /// These four handlers return true without reading anything. Registering them in Init lets
    /// replies with their command bytes be accepted.
    /// </summary>
    public static bool OnShopStatusResponse(byte[] bytes)
    {
        return true;
    }
    public static bool OnLevelDataResponse(byte[] bytes)
    {
        return true;
    }
    public static bool OnMobileLevelResponse(byte[] bytes)
    {
        return true;
    }
    public static bool OnPayFlagResponse(byte[] bytes)
    {
        return true;
    }
}
