/*
 * Decodes the game server's replies and applies them to player state and UI panels. Init fills a
 * static table, indexed by the reply's first byte, with one handler delegate per reply type.
 * OnResponse receives each raw reply, reports null or empty replies through a retry panel and the
 * event log, and otherwise calls the handler stored at the slot named by the first byte. Most
 * handlers read that byte first and then read their own fields with the big-endian flag false, in
 * a fixed order that must match the server's layout field for field. Handlers share state through
 * static fields on GH_LocalPlayer, GH_Application, GH_PanelBuyToken and GH_GameStageDropDriver,
 * and several of them send follow-up requests through Net_Post.
 */
using UnityEngine;
using ZenleDor;
using System.Collections.Generic;

/// <summary>
/// Holds only static members: the dispatch table, the ping retry counter and one handler per reply
/// type. All of them are reached through OnResponse once Init has filled the table.
/// </summary>
public class Net_Response
{
    /// <summary>
    /// Every handler receives the whole reply, including its leading protocol byte, and returns a
    /// bool that OnResponse never reads.
    /// </summary>
    public delegate bool Func(byte[] bytes);

    /// <summary>
    /// Slots 1 to 100 can hold handlers, because OnResponse rejects index 0 and any index of 101 or
    /// more. A slot stays null until Init adds to it, and += on a null slot just stores the
    /// handler.
    /// </summary>
    public static Net_Response.Func[] func = new Func[101];

    //protocol error: ping too many times
    protected static int mErrorPingCount = 0;
    /// <summary>
    /// Must run once, before any reply arrives. Each slot is filled with +=, so a second call would
    /// turn every slot into a two-handler multicast delegate and every reply would be handled
    /// twice. Slots for protocols not listed here stay null, and OnResponse logs an error when a
    /// reply names one of them.
    /// </summary>
    public static void Init()
    {
        func[(int)GS2C_PROTOCOL.GS2C_LOGIN] += OnLoginResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LEVEL_ENTER_REQ] += OnLevelEnterResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LEVEL_FINISHED_REQ] += OnLevelFinishedResponse;
        func[(int)GS2C_PROTOCOL.GS2C_PING_REQ] += OnPingResponse;
        func[(int)GS2C_PROTOCOL.GS2C_ITEM_BUY_REQ] += OnItemBuyResponse;
        func[(int)GS2C_PROTOCOL.GS2C_ITEM_USE_REQ] += OnItemUseResponse;
        func[(int)GS2C_PROTOCOL.GS2C_PURCHASE_INFO_APPLY_REQ] += OnItemInfoApplyResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LIFE_RECOVER_REQ] += OnLifeRecover;
        func[(int)GS2C_PROTOCOL.GS2C_PURCHASE_REQ] += OnPurchaseResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LOGIN_BONUS_REQ] += OnLoginRewardResponse;
        func[(int)GS2C_PROTOCOL.GS2C_SIGNIN_REQ] += OnSigninResponse;
        func[(int)GS2C_PROTOCOL.GS2C_FRIEND_DATA_SEND_REQ] += OnSendFriendDataResponse;
        func[(int)GS2C_PROTOCOL.GS2C_RANK_LEVEL_APPLY_REQ] += OnApplyLevelRankResponse;
        func[(int)GS2C_PROTOCOL.GS2C_RANK_FRIEND_APPLY_REQ] += OnApplyFriendRankResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LUCKY_WHEEL_REQ] += OnLuckyWheelResponse;
        func[(int)GS2C_PROTOCOL.GS2C_SEND_OR_REQEST_REQ] += OnSendOrRequestResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MESSAGE_APPLY_REQ] += OnApplyGiftMessageResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MESSAGE_GIFT_RECEIVE_REQ] += OnReceiveGiftResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MESSAGE_GIFT_SEND_REQ] += OnSendGiftFromMessageResponse;
        func[(int)GS2C_PROTOCOL.GS2C_INVITE_INFO_APPLY_REQ] += OnApplyInviteFriendInfoResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MESSAGE_NEW_APPLY_REQ] += OnApplyNewMessageCountResponse;
        func[(int)GS2C_PROTOCOL.GS2C_PAYMENT_INFO_APPLY_REQ] += OnApplyPaymentResponse;
        func[(int)GS2C_PROTOCOL.GS2C_SHIP_GOODS_REQ] += OnShipGoodsResponse;
        func[(int)GS2C_PROTOCOL.GS2C_BONUS_INFO_REQ] += OnBonusInfoResponse;
        func[(int)GS2C_PROTOCOL.GS2C_VIP_INFO_APPLY_REQ] += OnApplyVipResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LEVEL_LOCKED_INFO_REQ] += OnApplyLevelLockResponse;
        func[(int)GS2C_PROTOCOL.GS2C_NEWBIE_FINISHED_REQ] += OnNewbieFinishedResponse;
        func[(int)GS2C_PROTOCOL.GS2C_SHOP_STATUS_REQ] += OnApplyShopStatusResponse;
        func[(int)GS2C_PROTOCOL.GS2C_LEVEL_SEND_DATA_REQ] += OnSendLevelDataResponse;
        func[(int)GS2C_PROTOCOL.GS2C_MOBILE_PAYMENT_FLAG_REQ] += OnMobilePayFlagResponse;
    }

    /// <summary>
    /// Entry point for one finished request. A null buffer means the request failed and an empty
    /// buffer means the server sent nothing back. Both return false and, unless server simulation
    /// is on, show the retry panel and post an error-box log whose last argument is 0 for null and
    /// 1 for empty. Any non-empty buffer returns true, even when its first byte names no handler.
    /// </summary>
    public static bool OnResponse(byte[] bytes, byte protocol = 0, string error = "", float deltaTime = 0)
    {
        if (bytes == null)
        {
            // With simulation on, a failed request produces no panel and no log and simply returns
            // false.
            if (!GH_Application.mEnableServerSimulate)
            {
                OnErrorMessage(protocol, error);

                // deltaTime is truncated by the int cast before it is logged, so 2.9 is logged as
                // 2.
                GH_EventLog.PostErrBoxLog(string.Empty + GH_Application.mPlayerID, GH_Application.mOpenID, (int)deltaTime, protocol, 0);
            }
            
            return false;
        }
        if (bytes.Length == 0)
        {
            if (!GH_Application.mEnableServerSimulate)
            {
                // The protocol passed here is the id of the request that got the empty reply, not
                // a reply id. OnEmptyMessage compares it against C2GS values.
                OnEmptyMessage(protocol);

                GH_EventLog.PostErrBoxLog(string.Empty + GH_Application.mPlayerID, GH_Application.mOpenID, (int)deltaTime, protocol, 1);
            }

            Debug.Log("Empty message.");
            return false;
        }
        // The first byte selects the handler, so a reply starting with 19 runs func[19]. Byte 0
        // and any value of 101 or more fail this range check and only log an error.
        if (bytes[0] > 0 && bytes[0] < func.Length)
        {
            if (func[bytes[0]] != null)
            {
                // The handler's bool result is discarded, so a handler that returns false does not
                // change what OnResponse returns.
                func[bytes[0]](bytes);
            }
            else
            {
                Debug.LogError("Invalid response func. Net_Response::OnResponse [" + bytes[0] + "]");
            }
        }  
        else
        {
            Debug.LogError("Invalid GS2C_PROTOCOL. Net_Response::OnResponse");
        }

        return true;
    }

    /// <summary>
    /// Failed ping requests are retried quietly before any panel appears. The counter is checked
    /// before it is incremented, so the values 0 through 10 each allow one more ping. That gives
    /// eleven retries in a row, and the twelfth failure without a ping reply in between falls
    /// through to the retry panel. Failures for any other protocol go straight to the panel.
    /// </summary>
    public static void OnErrorMessage(byte protocol, string error)
    {
        if (protocol == (int)C2GS_PROTOCOL.C2GS_PING_REQ)
        {
            if (mErrorPingCount <= 10)
            {
                Net_Post.OnPing();
                mErrorPingCount++;
                return;
            }
        }

        GameObject _obj = null;
        GH_PanelNetRetry _component = null;
        // The retry panel is shown only when Get cannot find it or it is inactive, so more
        // failures while it is open do not reset it. The WebErr event is still posted for every
        // failure that reaches this point.
        if (!GH_UIManager.Get("_PanelNetRetry", ref _obj, false, emUIArea.mid_center) || !_obj.activeSelf)
        {
            if (GH_UIManager.Show("_PanelNetRetry", ref _obj, emUIArea.mid_center))
            {
                GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

                _component = _obj.GetComponent<GH_PanelNetRetry>();

                // Type 0 marks a transport failure and passes the error text to the panel.
                // OnEmptyMessage passes the request's protocol as the type instead.
                _component.SetType(0, error);
            }
            
        }

        GH_EventLog.Post(GH_Application.mOpenID, emEventLogType.WebErr);
    }

    /// <summary>
    /// Only empty replies to the login, level enter, level finished and bonus info requests raise
    /// the retry panel, using the request's protocol as its type and no text. An empty reply to any
    /// other request changes nothing here, beyond the log OnResponse has already posted.
    /// </summary>
    public static void OnEmptyMessage(byte protocol)
    {
        GameObject _obj = null;
        GH_PanelNetRetry _component = null;

        switch (protocol)
        {
            case (int)C2GS_PROTOCOL.C2GS_LOGIN:
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_ENTER_REQ:
            case (int)C2GS_PROTOCOL.C2GS_LEVEL_FINISHED_REQ:
            case (int)C2GS_PROTOCOL.C2GS_BONUS_INFO_REQ:
                if (!GH_UIManager.Get("_PanelNetRetry", ref _obj, false, emUIArea.mid_center) || !_obj.activeSelf)
                {
                    if (GH_UIManager.Show("_PanelNetRetry", ref _obj, emUIArea.mid_center))
                    {
                        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

                        _component = _obj.GetComponent<GH_PanelNetRetry>();

                        _component.SetType(protocol, string.Empty);
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Drives the login reward panel. After the protocol byte comes a status int: 1 carries the
    /// reward list to display and 2 carries the outcome of claiming one day. The panel is shown
    /// before the status is checked, so both branches write to the same panel instance.
    /// </summary>
    public static bool OnLoginRewardResponse(byte[] bytes)
    {
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _loginStatus = _reader.readInt(_isBigEndian);

        GH_PanelLoginReward _panel = null;
        GameObject _panelLoginRewardObject = null;
        if (GH_UIManager.Show("_PanelLoginReward", ref _panelLoginRewardObject, emUIArea.mid_center))
        {
            _panel = _panelLoginRewardObject.GetComponent<GH_PanelLoginReward>();
        }

        switch (_loginStatus)
        {
            // Layout for status 1: success flag, login count, current day counted from 1 and item
            // count, followed by one id and count pair per day.
            case 1:
                int _successFlag = _reader.readInt(_isBigEndian);
                int _loginNum = _reader.readInt(_isBigEndian);
                int _currentLoginDay = _reader.readInt(_isBigEndian);
                int _loginItemCount = _reader.readInt(_isBigEndian);

                int _loginItemID = 0;
                int _loginItemNum = 0;
                _panel.SetNum(_loginNum);

                // A single GH_LoginItemInfo is created before the loop. Its fields are rewritten
                // for each slot before it is passed to SetItemInfo.
                GH_LoginItemInfo _itemInfo = new GH_LoginItemInfo();
                for (int i = 0; i < _loginItemCount; ++i)
                {
                    _loginItemID = _reader.readInt(_isBigEndian);
                    _loginItemNum = _reader.readInt(_isBigEndian);
                    _itemInfo.mItemID = _loginItemID;
                    _itemInfo.mCount = _loginItemNum;
                    // Slot i stands for day i + 1. With current day 3 and five items, slots 0 and
                    // 1 are past days, slot 2 is today and slots 3 and 4 are still to come. Only
                    // today's slot can be enabled, and only while the success flag is not 1. A
                    // flag of 1 turns on the flag marker for that day instead.
                    if (_currentLoginDay == i + 1)
                    {
                        if (_successFlag == 1)
                        {
                            _itemInfo.mEnable = false;
                            _itemInfo.mShowIcon = true;
                            _itemInfo.mShowFlag = true;
                            _itemInfo.mChangeColor = true;
                        }
                        else
                        {
                            _itemInfo.mEnable = true;
                            _itemInfo.mShowIcon = true;
                            _itemInfo.mShowFlag = false;
                            _itemInfo.mChangeColor = true;
                        }
                    }
                    else if (_currentLoginDay > i + 1)
                    { 
                        _itemInfo.mEnable = false;
                        _itemInfo.mShowIcon = true;
                        _itemInfo.mShowFlag = false;
                        _itemInfo.mChangeColor = true;
                    }
                    else if (_currentLoginDay < i + 1)
                    {
                        _itemInfo.mEnable = false;
                        _itemInfo.mShowIcon = true;
                        _itemInfo.mShowFlag = false;
                        _itemInfo.mChangeColor = true;
                    }
                    _panel.SetItemInfo(i, _itemInfo);
                }
                break;

            // Layout for status 2: a result int, then the 1-based index of the claimed day, the
            // reward type and the reward amount.
            case 2:
                GameObject _tipsTextBox = null;
                int _successFlag2 = _reader.readInt(_isBigEndian);
                // A negative result shows a notice and returns at once, so the bump effect on the
                // login button below is left as it was.
                if (_successFlag2 < 0)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Receive failed!", ref _tipsTextBox);
                    return true;
                }

                int _index = _reader.readInt(_isBigEndian);
                int _rewardType = _reader.readInt(_isBigEndian);
                int _rewardNum = _reader.readInt(_isBigEndian);

                GH_LoginItemInfo _itemInfo2 = new GH_LoginItemInfo();
                _itemInfo2.mEnable = false;
                _itemInfo2.mShowIcon = true;
                _itemInfo2.mShowFlag = true;
                // The claimed slot is written with a count of -1, and its item id keeps the
                // default value of a new GH_LoginItemInfo.
                _itemInfo2.mCount = -1;
                // The server counts days from 1, so a claimed index of 3 updates slot 2.
                _panel.SetItemInfo(_index - 1, _itemInfo2);

                // Only the two listed reward types add to the local totals and show a pop tip. Any
                // other type updates the slot but adds nothing.
                switch (_rewardType)
                {
                    case (int)emBonusType.bt_daibi:
                        GH_LocalPlayer.Instance().IncreaseDaibi(_rewardNum);
                        GH_PopTips.Show("金豆  +" + _rewardNum, 0.75f);
                        break;

                    case (int)emBonusType.bt_tili:
                        GH_LocalPlayer.Instance().IncreaseTiLi(_rewardNum);
                        GH_PopTips.Show("生命  +" + _rewardNum, 0.75f);
                        break;

                    default:
                        break;
                }

                GH_GamePanelEnter.Instance().UpdateText();
                break;

            default:
                break;
        }

        // Reached for status 1, for status 2 with a non-negative result, and for unknown statuses.
        // In each case the login button's bump effect is turned off if the button exists.
        if (GH_ButtonLoginEnter.instance != null)
        {
            GH_ButtonLoginEnter.instance.mBump.enableEffect = false;
        }
        

        return true;
    }

    //@desc: sign in response
    public static bool OnSigninResponse(byte[] bytes)
    {
        // All six header ints are read before the result is checked, so they are consumed even
        // when the request failed. A result of -1 shows a notice, -2 asks Net_Post for the coin
        // shop's purchase info, and any other negative value just returns true.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _ret = _reader.readInt(_isBigEndian);
        int _resultType = _reader.readInt(_isBigEndian);
        int _maxDay = _reader.readInt(_isBigEndian);
        int _currentDay = _reader.readInt(_isBigEndian);
        int _signState = _reader.readInt(_isBigEndian);
        int _signCount = _reader.readInt(_isBigEndian);

        if (_ret < 0)
        {
            GameObject _obj = null;
            if (_ret == -1)
            {
                GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Invalid apply!", ref _obj);
            }
            else if (_ret == -2)
            {
                Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shopjindou);
            }
            
            return true;
        }

        // Result type 1 opens the sign-in panel with the state from the header. Type 2 applies an
        // award and then opens the panel again. Any other type returns false.
        switch (_resultType)
        {
            // Layout for type 1: a day count followed by that many reward type and amount pairs,
            // which this loop reads in order.
            case 1:
                int _dayCount = _reader.readInt(_isBigEndian);
                int _rewardType = 0;
                int _rewardNum = 0;
                for (int i = 0; i < _dayCount; ++i)
                {
                    _rewardType = _reader.readInt(_isBigEndian);
                    _rewardNum = _reader.readInt(_isBigEndian);
                }
                GameObject _obj = null;
                if (GH_UIManager.Show("_PanelSign", ref _obj, emUIArea.mid_center))
                {
                    _obj.GetComponent<GH_PanelSignin>().SetContent(_signState, _signCount, _currentDay, _maxDay);
                }
                break;

            case 2:
                // Layout for type 2: an award type, then a number that is applied further down as
                // the player's whole coin total through SetProperty.
                int _awardType = _reader.readInt(_isBigEndian);
                int _awardNum = _reader.readInt(_isBigEndian);
                GameObject _panelSignObject = null;
                GH_LocalPlayer _localplayer =  null;
                _localplayer = GH_LocalPlayer.Instance();

                //道具类型为 8000+
                if (_awardType >= 8000)
                {
                    // An award type of 8000 or more is looked up as an object definition and shown
                    // as a single unit. Its stored count goes up by one only if the player already
                    // has an entry for that id.
                    GH_ObjDefine define = null;
                    if (GH_ObjDefineManager.instance.Get(_awardType, ref define))
                    {
                        GH_PopTips.Show(define.mBaseRes + " +1", 0.75f);
                    }
                    if (_localplayer.mMapItemCount.ContainsKey(_awardType))
                    {
                        _localplayer.mMapItemCount[_awardType]++;
                    }
                }
                else
                {
                    GH_PopTips.Show("金豆  +" + _awardType, 0.75f);
                }

                // The coin total is overwritten for both kinds of award, so the server has to send
                // the full balance here, not the amount added.
                _localplayer.SetProperty(emPP.pp_daibi, _awardNum);
                GH_GamePanelEnter.Instance().UpdateText();
                if (GH_UIManager.Show("_PanelSign", ref _panelSignObject, emUIArea.mid_center))
                {
                    _panelSignObject.GetComponent<GH_PanelSignin>().SetContent(_signState, _signCount, _currentDay, _maxDay);
                }

                // Only a successful claim turns off the sign-in button's bump effect. Type 1
                // leaves it as it is.
                if (GH_ButtonSigninEnter.instance != null)
                {
                    GH_ButtonSigninEnter.instance.mBumpEffect.enableEffect = false;
                }
                
                
                break;

            default:
                return false;
        }




        return true;
    }

    public static bool OnPurchaseResponse(byte[] bytes)
    {
        // After the protocol byte come an op-type byte and four ints: the purchase type, a return
        // value, a count and one more int. ot_buy replies carry price lists to display. ot_execute
        // replies report a finished purchase, and on success their return value is the player's
        // new coin total. Every path except the early false return ends with the text refresh on
        // the enter panel.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        emOpType _opType = (emOpType)_reader.readByte();

        int _result = _reader.readInt(_isBigEndian);
        int _retValue = _reader.readInt(_isBigEndian);
        int _count = _reader.readInt(_isBigEndian);
        int _massage = _reader.readInt(_isBigEndian);
        GameObject _obj = null;

        switch (_opType)
        {
            case emOpType.ot_buy:
                int _itemCount = 0;
                int _price = 0;
                // For a price query, -1 only writes a log. Any other value continues by purchase
                // type, and for life prices _retValue also gives the number of entries that
                // follow.
                if (_retValue == -1)
                {
                    Debug.Log("Apply faild!");
                }
                else
                {
                    switch (_result)
                    {
                        case (int)emPurchaseType.pt_derectBuy:
                            break;

                        case (int)emPurchaseType.pt_useDaibi:
                            break;

                        case (int)emPurchaseType.pt_useQpoint:
                            break;

                        // Life prices arrive as _retValue triples of count, price and a third int
                        // that is read and not kept. Only the last triple is left after the loop.
                        // A count above 1 is rejected, and the handler returns false before any
                        // panel opens.
                        case (int)emPurchaseType.pt_buyLife:
                            for (int i = 0; i < _retValue; ++i)
                            {
                                _itemCount = _reader.readInt(_isBigEndian);
                                _price = _reader.readInt(_isBigEndian);
                                _reader.readInt(_isBigEndian);
                            }
                            if (_itemCount > 1)
                            {
                                Debug.LogError("Invalid life count!");
                                return false;
                            }
                            GH_PanelBuyLife1 _component = null;
                            GameObject _panelBuyLifeObject1 = null;
                            if (GH_UIManager.Show("_PanelBuyLife1", ref _panelBuyLifeObject1, emUIArea.mid_center))
                            {
                                _component = _panelBuyLifeObject1.GetComponent<GH_PanelBuyLife1>();
                                _component.Init();

                                // The per-life token price is the price divided by 10, rounded up,
                                // and the eight-life figure is 80% of that, truncated. A price of
                                // 25 gives 3 tokens per life and 2 for the eight-life figure.
                                int _tokenForEachLife = _price / 10;
                                if ((_price % 10) != 0)
                                {
                                    _tokenForEachLife += 1;
                                }
                                int _tokenForEightLife = (int)(_tokenForEachLife * 0.8f);
                                _component.SetSingleLifePrice(_price, _tokenForEachLife, _tokenForEightLife);
                                _component.SetCurrentTokenText();
                                _component.UpdatePanelText();
                            }

                            break;
                        case (int)emPurchaseType.pt_getdaibi:
                            // When the token panel has flagged a shortfall, the four tiers are
                            // scanned for the first one whose count exceeds mNeedToken, and that
                            // 1-based tier goes straight into a payment request without opening a
                            // panel. With a need of 120 and tiers of 50, 100, 200 and 500, tier 3
                            // is chosen. If no tier is large enough, _guess stays at 4.
                            if (GH_PanelBuyToken.mIsBuyInQPoint == true)
                            {
                                bool _flag = false;
                                int _guess = 4;
                                // Both branches read exactly four count, price and extra triples,
                                // whatever the header's count field says.
                                for (int i = 0; i < 4; ++i)
                                {
                                    _itemCount = _reader.readInt(_isBigEndian);
                                    _price = _reader.readInt(_isBigEndian);
                                    _reader.readInt(_isBigEndian);

                                    if (_flag == false && _itemCount > GH_PanelBuyToken.mNeedToken)
                                    {
                                        _guess = i + 1;
                                        _flag = true;
                                    }
                                }
                                // The flag is cleared before the payment request, so the next tier
                                // list opens the token panel in the normal way.
                                GH_PanelBuyToken.mIsBuyInQPoint = false;
                                Net_Post.ApplyPaymentInfo(0, 0, _guess, 1);
                            }
                            else
                            {
                                GameObject _obj2 = null;
                                GH_PanelBuyToken _component2 = null;
                                if (GH_UIManager.Show("_PanelBuyToken", ref _obj2, emUIArea.mid_center))
                                {
                                    _component2 = _obj2.GetComponent<GH_PanelBuyToken>();
                                }
                                // Each of the four tiers is written into its own slot on the token
                                // panel.
                                for (int i = 0; i < 4; ++i)
                                {
                                    _itemCount = _reader.readInt(_isBigEndian);
                                    _price = _reader.readInt(_isBigEndian);
                                    _reader.readInt(_isBigEndian);

                                    _component2.SetTokenContent(i, _itemCount, _price);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                break;

            case emOpType.ot_execute:
                // A failed purchase returns a negative value. -2 clears the shortfall flag and
                // asks for the coin shop, and any other negative value shows a failure notice.
                if (_retValue < 0)
                {
                    if (_retValue == -2)
                    {
                        GH_PanelBuyToken.mIsBuyInQPoint = false;
                        Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shopjindou);
                    }
                    else
                    {
                        GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Purchase faild!", ref _obj);
                    }
                }
                else
                {
                    switch (_result)
                    {
                        // The three in-level purchase types resume a stalled level. They add steps
                        // or time, or clear bottom rows, by _count, then close the popup, clear
                        // onFinishedFlag and set mUseItem. The step and time cases call
                        // RandomNext, and the time and row cases turn the timer back on for timed
                        // levels.
                        case (int)emPurchaseType.pt_derectBuy:
                            GH_DropLevelLimit.instance.AddStep(_count);
                            GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _retValue);
                            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
                            GH_GameStageDropDriver.onFinishedFlag = false;
                            GH_GameStageDropDriver.instance.RandomNext();
                            GH_ObjDefine _define = null;
                            if (GH_ObjDefineManager.instance.Get(90001, ref _define))
                            {
                                GH_PopTips.Show(_define.mDesc, 0.75f);
                            }
                            GH_GameStageDropDriver.mUseItem = true;

                            break;

                        case (int)emPurchaseType.pt_useDaibi:
                            GH_DropLevelLimit.instance.AddTime(_count);
                            GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _retValue);
                            GH_GameStageDropDriver.mTimeUp = false;
                            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
                            GH_GameStageDropDriver.onFinishedFlag = false;
                            GH_GameStageDropDriver.instance.RandomNext();
                            if (GH_DropLevelLimit.instance.timeLevel)
                            {
                                GH_DropLevelLimit.instance.enableTime = true;
                            }
                            GH_ObjDefine _define2 = null;
                            if (GH_ObjDefineManager.instance.Get(90001, ref _define2))
                            {
                                GH_PopTips.Show(_define2.mDesc, 0.75f);
                            }
                            GH_GameStageDropDriver.mUseItem = true;

                            break;

                        case (int)emPurchaseType.pt_useQpoint:
                            GH_GameStageDropDriver.instance.DoRowClearBottom(_count);
                            GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _retValue);
                            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
                            GH_GameStageDropDriver.onFinishedFlag = false;
                            if (GH_DropLevelLimit.instance.timeLevel)
                            {
                                GH_DropLevelLimit.instance.enableTime = true;
                            }
                            GH_ObjDefine _define3 = null;
                            if (GH_ObjDefineManager.instance.Get(90001, ref _define3))
                            {
                                GH_PopTips.Show(_define3.mDesc, 0.75f);
                            }
                            GH_GameStageDropDriver.mUseItem = true;
                            break;

                        case (int)emPurchaseType.pt_buyLife:

                            // _count is the new life total, so the number bought is its difference
                            // from the current life: 2 lives now and a count of 5 report 3 bought.
                            // The difference has to be taken before SetProperty overwrites the
                            // life value.
                            int _lifeBuyNum = _count - GH_LocalPlayer.Instance().GetProperty(emPP.pp_life);
                            Umeng.GA.Buy("1", _lifeBuyNum, GH_ServerConfig.mLifeCost);
                            GH_LocalPlayer.Instance().SetProperty(emPP.pp_life, _count);
                            GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _retValue);
                            GH_UIManager.Hide("_PanelBuyLife1");

                            // OnLevelEnterResponse sets mEnterLevelFlag when a level was refused
                            // for lack of life. In that case the level start is retried at once;
                            // otherwise the life-gain effect plays.
                            if (GH_GameStageDropDriver.mEnterLevelFlag)
                            {
                                GH_GameStageDropDriver.mEnterLevelFlag = false;
                                GH_PanelPre.mInstance.OnStartButtonClick();
                            }
                            else
                            {
                                GH_ObjDefine _define4 = null;
                                if (GH_ObjDefineManager.instance.Get(90001, ref _define4))
                                {
                                    GH_PopTips.Show(_define4.mDesc, 0.75f);
                                }
                                GH_GamePanelEnter.Instance().ShowLifeGetEffect();
                            }

                            break;

                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }

        // Runs after every branch of the switch, so the coins and lives on screen follow the new
        // values.
        if (GH_GamePanelEnter.Instance() != null)
        {
            GH_GamePanelEnter.Instance().UpdateText();
        }

        return true;
    }

    public static bool OnItemInfoApplyResponse(byte[] bytes)
    {
        // Reads an item type and a price, and a price of -1 shows nothing. Otherwise the token
        // price is the price divided by 10, rounded up, so 45 gives 5 and 40 gives 4, and the item
        // buy panel opens with both values.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _itemType = _reader.readInt(_isBigEndian);
        int _itemPrice = _reader.readInt(_isBigEndian);

        if (_itemPrice != -1)
        {
            int _tokenPrice = _itemPrice / 10;
            if ((_itemPrice % 10) != 0)
            {
                _tokenPrice += 1;
            }
            GameObject _obj = null;
            if (GH_UIManager.Get("_PanelItemBuy", ref _obj, true, emUIArea.mid_center))
            {
                _obj.GetComponent<GH_PanelItemBuy>().Show(_itemType, _itemPrice, _tokenPrice, true);
            }
        }

        return true;
    }

    public static bool OnItemBuyResponse(byte[] bytes)
    {
        GameObject _tipsTextBox2 = null;
        
        // Layout after the protocol byte: operate type, coin total, max life, life total, item
        // count, the bought item's type and that item's count after the purchase, then item-count
        // pairs of id and number. A positive operate type applies all of these, and -2 asks for
        // the coin shop. Any other value changes nothing except the text refresh at the end.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);
        int _daibi = _reader.readInt(_isBigEndian);
        int _maxLifeCount = _reader.readInt(_isBigEndian);
        int _totalTiLi = _reader.readInt(_isBigEndian);
        int _itemCount = _reader.readInt(_isBigEndian);
        int _itemType = _reader.readInt(_isBigEndian);
        int _itemNumAfterBuy = _reader.readInt(_isBigEndian);

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
        if (_operateType > 0)
        {
            // The item's BluePrice is read from shop data as text and parsed with int.Parse, which
            // throws if the entry is not a number. The value is used only in the Umeng.GA.Buy call
            // below.
            int t_bluePrice = int.Parse(GameShopReadData.GetAllShop(_itemType.ToString(), "BluePrice"));
            int t_buyNum = 0;
            _localPlayer.SetProperty(emPP.pp_daibi, _daibi);
            _localPlayer.SetProperty(emPP.pp_life, _totalTiLi);
            _localPlayer.SetProperty(emPP.pp_maxlife, _maxLifeCount);
            GH_DropScoreInfo.mMaxLife = _maxLifeCount;
            if (GH_GamePanelEnter.Instance() != null)
            {
                GH_GamePanelEnter.Instance().UpdateText();
            }
            GH_ObjDefine define = null;
            if (GH_ObjDefineManager.instance.Get(90001, ref define))
            {
                GH_PopTips.Show(define.mDesc, 0.75f);
            }
            // For the bought item, the amount purchased is the new number minus the stored one, so
            // 7 now against 4 stored reports 3. An item with no stored entry reports its whole
            // number. The difference must be taken before the map entry is overwritten below.
            for (int i = 0; i < _itemCount; ++i)
            {
                int _itemID = _reader.readInt(_isBigEndian);
                int _itemNum = _reader.readInt(_isBigEndian);
                if (_itemID == _itemType)
                {
                    if (_localPlayer.mMapItemCount.ContainsKey(_itemID))
                    {
                        t_buyNum = _itemNum - _localPlayer.mMapItemCount[_itemID];
                    }
                    else
                    {
                        t_buyNum = _itemNum;
                    }
                    Umeng.GA.Buy(_itemID.ToString(), t_buyNum, t_bluePrice);//zz_purchase
                }
                
                // Every item in the list, bought or not, has its count replaced or added through
                // the indexer.
                _localPlayer.mMapItemCount[_itemID] = _itemNum;
            }

            if (GH_PanelItemBuy.instance != null)
            {
                GH_PanelItemBuy.instance.Hide();
            }

            if (GH_PanelBuyLife1.Instance() != null)
            {
                GH_PanelBuyLife1.Instance().Init();
            }
            GameShop _shopComponent = GH_GameObject_Ref.instance.mPanelShangCheng.GetComponent<GameShop>();
            // Three special ids also update their static counters and refresh the shop view. The
            // growth id opens the shop with ShowShop(864000) instead.
            switch (_itemType)
            {
                case (int)GH_GameDefine.emItemSpecialID.bag:
                    GH_LocalPlayer.mSmallLifeBag = _itemNumAfterBuy;
                    if (_shopComponent != null)
                    {
                        _shopComponent.Show();
                    }
                    
                    break;
                case (int)GH_GameDefine.emItemSpecialID.goon:
                    GH_LocalPlayer.mLevelGoOn = _itemNumAfterBuy;
                    if (_shopComponent != null)
                    {
                        _shopComponent.Show();
                    }

                    break;
                case (int)GH_GameDefine.emItemSpecialID.delete:
                    GH_LocalPlayer.mDeleteFruit = _itemNumAfterBuy;
                    if (_shopComponent != null)
                    {
                        _shopComponent.Show();
                    }

                    break;
                case (int)GH_GameDefine.emItemSpecialID.growth:
                    if (_shopComponent != null)
                    {
                        _shopComponent.ShowShop(864000);
                    }
                    

                    break;
                default:
                    break;
            }

            // If the skill bar exists, it recounts its items so the in-level item buttons match
            // the new map.
            if (GH_GameObject_Ref.instance.mPanelSkill != null)
            {
                GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
            }
            
            
        }
        else if (_operateType == -2)
        {
            Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shopjindou);
        }

        if (GH_GamePanelEnter.Instance() != null)
        {
            GH_GamePanelEnter.Instance().UpdateText();
        }

        return true;
    }

    public static bool OnItemUseResponse(byte[] bytes)
    {
        // Layout: operate type, item type, remaining count, coin total, life total and max life.
        // Here the life total comes before max life, the reverse of the order in
        // OnItemBuyResponse.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);
        int _itemType = _reader.readInt(_isBigEndian);
        int _remainedCount = _reader.readInt(_isBigEndian);

        int _daibi = _reader.readInt(_isBigEndian);
        int _totalTiLi = _reader.readInt(_isBigEndian);
        int _maxLifeCount = _reader.readInt(_isBigEndian);
        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();

        if (_operateType > 0)
        {
            _localPlayer.SetProperty(emPP.pp_daibi, _daibi);
            _localPlayer.SetProperty(emPP.pp_life, _totalTiLi);
            _localPlayer.SetProperty(emPP.pp_maxlife, _maxLifeCount);

            if (GH_GamePanelEnter.Instance() != null)
            {
                GH_GamePanelEnter.Instance().UpdateText();
            }

            // The remaining count is stored only for items already in the map, and the skill bar
            // refreshes only in that case.
            if (_localPlayer.mMapItemCount.ContainsKey(_itemType))
            {
                _localPlayer.mMapItemCount[_itemType] = _remainedCount;

                if (GH_GameObject_Ref.instance.mPanelSkill != null)
                {
                    GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
                }
            }

	        if (GH_GameObject_Ref.instance.mPanelBeiBao != null) 
		    {
		        GameBackpack _backpack = GH_GameObject_Ref.instance.mPanelBeiBao.GetComponent<GameBackpack>();
				// The backpack is redrawn and the success tip shown only while the backpack is
				// visible.
				if(_backpack.gameObject.activeSelf)
				{
		         	_backpack.Show();
					GH_PopTips.Show("使用成功", 0.75f);
				}
			}

	        if (GH_PanelBuyLife1.Instance() != null) 
		    {
		         GH_PanelBuyLife1.Instance().OnCloseButtonClick();
					GH_PopTips.Show("使用成功", 0.75f);
			}	
		
			// Using the continue item resumes the level according to the last popup: 6 more steps
			// for a step popup, AddTime(25) for a time popup, or 2 bottom rows cleared for an
			// overtile popup. The same fixed amounts appear in the pt_buyLife branch of
			// OnShipGoodsResponse.
			if(_itemType == (int)GH_GameDefine.emItemSpecialID.goon)
			{
				switch(GH_PanelPopup.mLastType)
				{
				case emPopupType.pt_step:
					GH_DropLevelLimit.instance.AddStep(6);
		            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
		            GH_GameStageDropDriver.onFinishedFlag = false;
		            GH_GameStageDropDriver.instance.RandomNext();
					GH_PopTips.Show("使用成功", 0.75f);
					GH_GameStageDropDriver.mUseItem = true;

					break;
				case emPopupType.pt_time:
					GH_DropLevelLimit.instance.AddTime(25);
					GH_GameStageDropDriver.mTimeUp = false;
		            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
		            GH_GameStageDropDriver.onFinishedFlag = false;
		            GH_GameStageDropDriver.instance.RandomNext();
		            if (GH_DropLevelLimit.instance.timeLevel)
		            {
		                GH_DropLevelLimit.instance.enableTime = true;
		            }
					GH_PopTips.Show("使用成功", 0.75f);
					GH_GameStageDropDriver.mUseItem = true;

					break;
				case emPopupType.pt_overtile:
		            GH_GameStageDropDriver.instance.DoRowClearBottom(2);
		            GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
		            GH_GameStageDropDriver.onFinishedFlag = false;
		            if (GH_DropLevelLimit.instance.timeLevel)
		            {
		                GH_DropLevelLimit.instance.enableTime = true;
		            }
					GH_PopTips.Show("使用成功", 0.75f);
					GH_GameStageDropDriver.mUseItem = true;

					break;
				default:
					break;
				}
			}
        }

        return true;
    }

    public static bool OnPingResponse(byte[] bytes)
    {
        // Any ping reply resets the retry counter, so OnErrorMessage gets eleven fresh retries
        // after each success. The reply's bytes are not read.
        mErrorPingCount = 0;
        return true;
    }

    public static bool OnLifeRecover(byte[] bytes)
    {
        // Reads the life total and the time until the next life. The life total and the stored
        // refresh time take the raw values. The countdown gets 5 added when the time is positive,
        // so 60 starts a countdown of 65, while 0 or a negative value is passed unchanged.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _tili = _reader.readInt(_isBigEndian);
        int _nextTime = _reader.readInt(_isBigEndian);

        GH_LocalPlayer.Instance().SetProperty(emPP.pp_life, _tili);

        GH_LocalPlayer.Instance().mNextTiLiRefreshTime = _nextTime;
        if (GH_GamePanelEnter.Instance() != null)
        {
            GH_GamePanelEnter.Instance().UpdateText();
        }
        

        if (_nextTime <= 0)
        {
            GH_LifeRecoverTime.mInstance.SetRecoverTime(_nextTime);
        }
        else
        {
            GH_LifeRecoverTime.mInstance.SetRecoverTime(_nextTime + 5);
        }
        return true;
    }

    public static bool OnLoginResponse(byte[] bytes)
    {
        // Reads the login snapshot in a strict order: player id, max level, coins, life, total
        // stars, next life time, newbie index, VIP bag flag, a buy flag, continuous days, the
        // award bit field, max life and three special item counts, followed by a level block and
        // an item block. Each value is applied as soon as it is read, so the map has already moved
        // to the max level before the coins are read. Afterwards the session is marked as logged
        // in and lock info is requested.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        Debug.Log("header :" + _reader.readByte());

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
        int _playerID = _reader.readInt(_isBigEndian);
        _localPlayer.SetProperty(emPP.pp_id, _playerID);
        // OnResponse writes mPlayerID into its error-box logs, so errors after this point carry
        // the player id.
        GH_Application.mPlayerID = _playerID;

        int _maxLevelID = _reader.readInt(_isBigEndian);
        _localPlayer.mMaxLevelID = _maxLevelID;
        
		GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);
        
        GH_DragMap.instance.mTweener.transform.gameObject.SetActive(true);
        GH_DragMap.instance.SetToLevel(_maxLevelID);
        GH_DragMap.instance.EnableLevelEnter(_maxLevelID, true);

        int _daibi = _reader.readInt(_isBigEndian);
        _localPlayer.SetProperty(emPP.pp_daibi, _daibi);

        int _tili = _reader.readInt(_isBigEndian);
        _localPlayer.SetProperty(emPP.pp_life, _tili);

        int _totalStar = _reader.readInt(_isBigEndian);
        _localPlayer.SetProperty(emPP.pp_totalstar, _totalStar);

        int _nextTime = _reader.readInt(_isBigEndian);
        _localPlayer.mNextTiLiRefreshTime = _nextTime;

        int _newbieIndex = _reader.readInt(_isBigEndian);
		GH_Application.mCurrentNewbieLevel = _newbieIndex;

        GH_LocalPlayer.mIsVipBagReceive = _reader.readInt(_isBigEndian);

        int _buyFalg = _reader.readInt(_isBigEndian);
        // The lower-right animation plays one clip when the bag flag equals lm_yes and the other
        // clip for any other value. OnApplyVipResponse uses the same rule after a claim.
        if (GH_LocalPlayer.mIsVipBagReceive == (int)emLogicMark.lm_yes)
        {
            GH_PanelLowerRight._instance.mLanZuanAnim.Play("lanzuan_0");
        }
        else
        {
            GH_PanelLowerRight._instance.mLanZuanAnim.Play("lanzuan_1");
        }

        int _continueDay = _reader.readInt(_isBigEndian);


        int _IsAwardFlag = _reader.readInt(_isBigEndian);
        // Bit 0 is the lucky wheel, bit 1 is sign-in and bit 2 is the login reward, and a 0 bit
        // turns on that button's bump effect. A value of 5 (binary 101) makes only the sign-in
        // button bump.
        int _sAwardFlag = _IsAwardFlag % 2;
        int _sAwardFlag2 = (_IsAwardFlag >> 1) % 2;
        int _sAwardFlag3 = (_IsAwardFlag >> 2) % 2;
        GH_ServerPlayer.Instance().whellStatus = _sAwardFlag;
        GH_ServerPlayer.Instance().awardStatus = _sAwardFlag2;
        GH_ServerPlayer.Instance().loginStatus = _sAwardFlag3;
        if (_sAwardFlag == 0 && GH_ButtonLuckyEnter.instance != null)
        {
            GH_ButtonLuckyEnter.instance.mBump.enableEffect = true;
        }
        if (_sAwardFlag2 == 0 && GH_ButtonSigninEnter.instance != null)
        {
            GH_ButtonSigninEnter.instance.mBumpEffect.enableEffect = true;
        }
        if (_sAwardFlag3 == 0 && GH_ButtonLoginEnter.instance != null)
        {
            GH_ButtonLoginEnter.instance.mBump.enableEffect = true;
        }

        int _maxLifeCount = _reader.readInt(_isBigEndian);
        GH_DropScoreInfo.mMaxLife = _maxLifeCount;
        GH_LocalPlayer.Instance().SetProperty(emPP.pp_maxlife, _maxLifeCount);
        // By the order of the reads, the three counts arrive as small life bag, level go-on and
        // delete.
        int t_itemNum1 = _reader.readInt(_isBigEndian);
        int t_itemNum2 = _reader.readInt(_isBigEndian);
        int t_itemNum3 = _reader.readInt(_isBigEndian);
        GH_LocalPlayer.mDeleteFruit = t_itemNum3;
        GH_LocalPlayer.mLevelGoOn = t_itemNum2;
        GH_LocalPlayer.mSmallLifeBag = t_itemNum1;
        // Each block starts with a type byte, a status byte, an int count and a two-byte short.
        // The count sets how many records follow, and all four fields must be read so the records
        // line up.
        byte levelStatusType = _reader.readByte();
        byte levelStatus = _reader.readByte();
        int levelCount = _reader.readInt(_isBigEndian);
        int levelFreeCount = _reader.readShort(_isBigEndian);

        int _tempLevelID = 0;
        int _tempScore = 0;
        int _tempStar = 0;
        // Level records are triples of id, score and stars. An id that SetScore rejects logs an
        // error, but its star count is still offered, and the map changes only when SetStarCount
        // succeeds.
        for (int i = 0; i < levelCount; ++i)
        {
            _tempLevelID = _reader.readInt(_isBigEndian);
            _tempScore = _reader.readInt(_isBigEndian);
            _tempStar = _reader.readInt(_isBigEndian);

            if (!_localPlayer.mLocalLevel.SetScore(_tempLevelID, _tempScore))
            {
                Debug.LogError("invalid level id. " + _tempLevelID);
            }
            if (_localPlayer.mLocalLevel.SetStarCount(_tempLevelID, _tempStar))
            {
                GH_DragMap.instance.SetStarCount(_tempLevelID, _tempStar);
            }
        }
        GH_GamePanelEnter.Instance().UpdateText();

        // Values of 0 and -1 are passed on unchanged; any other value has 5 added before the
        // countdown starts.
        if (_nextTime == 0 || _nextTime == -1)
        {
            GH_LifeRecoverTime.mInstance.SetRecoverTime(_nextTime);
        }
        else
        {
            GH_LifeRecoverTime.mInstance.SetRecoverTime(_nextTime + 5);
        }
        
        // The second block has the same header shape. Its count gives the number of item id and
        // count pairs that follow, and each pair adds or replaces that item's entry.
        levelStatusType = _reader.readByte();
        levelStatus = _reader.readByte();
        levelCount = _reader.readInt(_isBigEndian);
        levelFreeCount = _reader.readShort(_isBigEndian);

        int t_itemID = 0;
        int t_itemCount = 0;

        for (int i = 0; i < levelCount; ++i)
        {
            t_itemID = _reader.readInt(_isBigEndian);
            t_itemCount = _reader.readInt(_isBigEndian);

            if (!GH_LocalPlayer.Instance().mMapItemCount.ContainsKey(t_itemID))
            {
                GH_LocalPlayer.Instance().mMapItemCount.Add(t_itemID, t_itemCount);
            }
            else
            {
                GH_LocalPlayer.Instance().mMapItemCount[t_itemID] = t_itemCount;
            }
        }
        
        // Platform player info is requested only while mLogin is still false, and mLogin is set to
        // true just below.
        if (!GH_Application.mLogin)
        {
            Platform_Post.ApplyPlatformPlayerInfo();
        }
        // Lock info is requested on every login. Its reply comes back to OnApplyLevelLockResponse
        // as lho_loadLockInfo and marks locked levels on the map.
        Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_loadLockInfo, 0);//lockinfo
        GH_Application.mLogin = true;

        GH_EventLog.Post(GH_Application.mOpenID, emEventLogType.LoginSuc);
		
		GH_GameObject_Ref.instance.mArrow1.SetLevel(_maxLevelID);

        // newbieGifeFlag is read from GH_ServerPlayer, not from this reply. The gift panel opens
        // by itself only when currentLevelId is above 1.
        if (GH_ServerPlayer.Instance().newbieGifeFlag > 0)
        {
            GH_GameObject_Ref.instance.mButtonNewbieGift.SetActive(true);
            if (GH_ServerPlayer.Instance().currentLevelId > 1)
            {
                GH_UIManager.Show("_PanelNewbieGift", emUIArea.mid_center);
            }
        }
        else
        {
            GH_GameObject_Ref.instance.mButtonNewbieGift.SetActive(false);
        }

        if(GH_MapYun.instance != null)
        {
            GH_MapYun.instance.OnEnterScene(_maxLevelID);
        }
        


        return true;
    }

    /// <summary>
    /// Reads the result int after the protocol byte and returns true whatever it holds, with no
    /// change to any state.
    /// </summary>
    public static bool OnNewbieFinishedResponse(byte[] bytes)
    {
        bool _isBigEndian = false;
        ByteStreamReader _reader = new ByteStreamReader(bytes);
        _reader.readByte();

        int _result = _reader.readInt(_isBigEndian);

        return true;
    }

    public static bool OnLevelFinishedResponse(byte[] bytes)
    {
        // All twelve ints are read before the operate type is checked. A negative operate type
        // opens the retry panel with type 9999 and the code as its text, so -3 shows "-3". Zero
        // returns at once, and a positive value applies the results and shows the success panel.
        // Only the positive path reaches the text refresh, sets mLevelStatus and hides the mask.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        GameObject _obj = null;

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);

        int _dayBonus = _reader.readInt(_isBigEndian);
        int _reserved = _reader.readInt(_isBigEndian);
        int _totalScore = _reader.readInt(_isBigEndian);
        int _resultScore = _reader.readInt(_isBigEndian);

        int _resultStar = _reader.readInt(_isBigEndian);
        int _jinDou = _reader.readInt(_isBigEndian);
        int _tiLi = _reader.readInt(_isBigEndian);
        int _totalClearStar = _reader.readInt(_isBigEndian);
        int _maxLevell = _reader.readInt(_isBigEndian);

        int _lifeItem = _reader.readInt(_isBigEndian);
        int _daibi = _reader.readInt(_isBigEndian);
        int _shuangbeiCount = _reader.readInt(_isBigEndian);

        if (_operateType < 0)
        {
            GameObject _obj2 = null;
            GH_PanelNetRetry _component = null;
            // Follows the same rule as OnErrorMessage: the retry panel is shown only when it is
            // missing or hidden.
            if (!GH_UIManager.Get("_PanelNetRetry", ref _obj2, false, emUIArea.mid_center) || !_obj2.activeSelf)
            {
                if (GH_UIManager.Show("_PanelNetRetry", ref _obj2, emUIArea.mid_center))
                {
                    GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

                    _component = _obj2.GetComponent<GH_PanelNetRetry>();

                    _component.SetType(9999, string.Empty + _operateType);
                }

            }
            return true;
        }
        else if(_operateType == 0)
        {
            return true;
        }

        if (_operateType != 0)
        {
            if (_jinDou > 0)
            {
                // Coins from the reply are reported as a bonus only when positive.
                Umeng.GA.Bonus((double)_jinDou, Umeng.GA.BonusSource.玩家赠送);
            }
            int t_levelID = GH_LocalPlayer.Instance().mBigLevelId;
            // The level whose stars and score are updated is the player's mCurrentLevelID, not an
            // id taken from the reply.
            int levelID = GH_LocalPlayer.Instance().mCurrentLevelID;
            GH_UILevelInfo ui_levelInfo = GH_GameEnterUILevelConfig.Instance().GetUILevelInfoById(t_levelID);
            GH_LocalPlayer.Instance().SetProperty(emPP.pp_totalstar, _totalClearStar);
            GH_LocalPlayer.Instance().SetProperty(emPP.pp_life, _tiLi);

            if (GH_LocalPlayer.Instance().mMapItemCount.ContainsKey((int)EnumItemType.shuangbei))
            {
                GH_LocalPlayer.Instance().mMapItemCount[(int)EnumItemType.shuangbei] = _shuangbeiCount;
            }
            // The previous star count is read before SetStarCount overwrites it and saved in
            // GH_FinishedStar.mLastStarCount, and a level with no local data counts as 0 stars.
            // Doing these steps in the other order would make the old and new counts equal.
            GH_LocalLevelData localLevel = null;
            GH_LocalPlayer.Instance().mLocalLevel.GetLocalLevelData(levelID, ref localLevel);
            int _oldStar = 0;
            if (localLevel != null)
            {
                _oldStar = localLevel.mStarCount;
            }
            GH_FinishedStar.mLastStarCount = _oldStar;

            GH_LocalPlayer.Instance().mLocalLevel.SetStarCount(levelID, _resultStar);
            GH_LocalPlayer.Instance().mLocalLevel.SetScore(levelID, _resultScore);
            GH_LocalPlayer.Instance().maxLevelID = _maxLevell;
            GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _daibi);

            GH_PanelGameEnd _component2 = null;
            GameObject _panelGameEnd = null;
            // The success panel gets the coin and life rewards, the level id, the score, the star
            // count and the historic total from the reply.
            if (GH_UIManager.Show("_PanelGameSuccess", ref _panelGameEnd, emUIArea.mid_center))
            {
                _component2 = _panelGameEnd.GetComponent<GH_PanelGameEnd>();
                _component2.SetRewardJinDou(_jinDou);
                _component2.SetRewardLife(_lifeItem);
                _component2.SetLevelIdText(levelID);
                _component2.SetCurrentScoreText(_resultScore);
                _component2.Show(true);
                _component2.ShowStar(_resultStar);
                _component2.SetHistoryScoreText(_totalScore);
                _component2.SetCurrentScoreText(_resultScore);
            }
            // A feed post is sent only when this run's score beats the historic total from the
            // reply. An equal score posts nothing.
            if (_resultScore > _totalScore)
            {
                Platform_Post.ApplySetFeeds("哇！好可爱的水果！我刚刷新了我的关卡分数，快来超越我吧！");
            }
            
        }
        if (GH_GamePanelEnter.Instance() != null)
        {
            GH_GamePanelEnter.Instance().UpdateText();
        }

        // Setting mLevelStatus to 1 lets the next friend rank reply post a rank feed if the rank
        // changed. OnApplyLevelRankResponse sets it back to 0 after posting.
        GH_LocalPlayer.mLevelStatus = 1;
        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

        return true;
    }

    public static bool OnLevelEnterResponse(byte[] bytes)
    {
        // Layout: operate type, sync id, life total, next life time and a score random value. The
        // sync id, life and random value are stored before the result is checked, so a refused
        // entry still updates them. A positive operate type starts the current level, and the
        // other values are the refusals handled below.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);
        // mSynId is sent back with the level-finished post, as in the fallback path of
        // OnBonusInfoResponse.
        GH_Application.mSynId = _reader.readInt(_isBigEndian);
        int _tili = _reader.readInt(_isBigEndian);
		
        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
        _localPlayer.SetProperty(emPP.pp_life, _tili);

        int _nextTime = _reader.readInt(_isBigEndian);
		GH_LocalPlayer.mScoreRandomValue = _reader.readInt(_isBigEndian);
        // Only a positive time updates the stored refresh time and the countdown, which gets 5
        // added. A value of 0 or less leaves both as they were.
        if (_nextTime > 0)
        {
            _localPlayer.mNextTiLiRefreshTime = _nextTime;
            if (GH_LifeRecoverTime.mInstance != null)
            {
                GH_LifeRecoverTime.mInstance.SetRecoverTime(_nextTime + 5);
            }

        }

        if (_operateType > 0)
        {
            GH_Application.RunLevel(_localPlayer.mCurrentLevelID);

            // Because the test is >=, reaching the stored max leaves it unchanged and going past
            // it raises it: a current level of 12 with a max of 10 sets the max to 12.
            if (_localPlayer.mCurrentLevelID >= _localPlayer.mMaxLevelID)
            {
                _localPlayer.mMaxLevelID = _localPlayer.mCurrentLevelID;
            }
        }
        else
        {
            // Any refusal hides the mask layer and writes the log line further down, whatever
            // notice is shown.
            GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

            GameObject _tipsTextBox = null;
            if (_operateType == 0)
            {
                GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Invalid level id!", ref _tipsTextBox);
            }
            else if (_operateType == -1)
            {
                
            }
            else if (_operateType == -2)//-2 please buy life
            {
                // -2 asks for the life shop and sets mEnterLevelFlag, so that a completed life
                // purchase in OnPurchaseResponse or OnShipGoodsResponse restarts the level through
                // the start button. -1 shows no notice.
                GH_PanelBuyLife1.mEnterFromAdd = false;
                Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shoptili);

                GH_GameStageDropDriver.mEnterLevelFlag = true;

            }
            else
            {
                GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Error unkonw!", ref _tipsTextBox);
            }
            Debug.Log("Cann't enter the level. Net_Response::OnLevelEnterResponse");
        }

        GameObject _panelLevelPreObject = null;
        // Whatever the result, an existing level-preview panel is refreshed with Show(false, ...)
        // using the ids stored on GH_PanelPre.
        if (GH_UIManager.Get("_PanelLevelPre", ref _panelLevelPreObject, false, emUIArea.mid_center))
        {
            _panelLevelPreObject.GetComponent<GH_PanelPre>().Show(false, GH_PanelPre.mBigLevelID, GH_PanelPre.mLevelID);
        }

        return true;
    }

    // @desc: friend data submit response
    public static bool OnSendFriendDataResponse(byte[] bytes)
    {
        // Operate type 1 triggers a friend rank request with true as its second argument, and
        // every other value is ignored.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);

        switch (_operateType)
        {
            case 1://we have insert a new row, so let's apply levelrank of friend.

                Net_Post.OnApplyFriendRank((int)emRankType.rt_friend, true);

                break;

            default:
                break;
        }

        return true;
    }

    // @desc: level rank
    public static bool OnApplyLevelRankResponse(byte[] bytes)
    {
        // The rank panel must already exist. If Get cannot find it, the records are left unread
        // and false is returned. Otherwise the header gives the rank type, a self value, own rank,
        // own score, a change flag and the record count. The panel and the stored rank info are
        // cleared before records are added.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();
        GameObject _obj = null;
        GH_PanelLevelRank _panel = null;
        if (GH_UIManager.Get("_PanelRank", ref _obj, false, emUIArea.mid_center))
        {
            _panel = _obj.GetComponent<GH_PanelLevelRank>();
        }
        else
        {
            return false;
        }

        GH_LocalPlayer _localplayer = null;
        _localplayer = GH_LocalPlayer.Instance();
        int _rankType = _reader.readInt(_isBigEndian);
        int _self = _reader.readInt(_isBigEndian);
        int _myRank = _reader.readInt(_isBigEndian);
        int _myScore = _reader.readInt(_isBigEndian);
        int _isChange = _reader.readInt(_isBigEndian);
        int _totalCount = _reader.readInt(_isBigEndian);

        _panel.SetMyRankContent(_myRank);
        _panel.ClearContent();
        _localplayer.ClearRankInfo(_rankType);
        // A single FriendInfo is filled for each level record in turn before it is passed to
        // AddContentItem.
        FriendInfo _tempInfo = new FriendInfo();
        ResourceLoader _loader = null;
        GH_GameDropLevelConfig _dropLevelConfig = GH_GameStageDropDriver.instance.GetDropLevelConfig();

        for (int i = 0; i < _totalCount; ++i)
        {
            if (_rankType == (int)emRankType.rt_byLevel)
            {
                int _rank = _reader.readInt(_isBigEndian);
                int _id = _reader.readInt(_isBigEndian);
                int _nameLen = _reader.readInt(_isBigEndian);
                string _name = _reader.readString(_nameLen, true);
                // Names sit in a fixed 36-byte field after their length. A 12-byte name is
                // followed by 24 skipped bytes, so the next field starts at the same offset in
                // every record.
                _reader.skipByte(36 - _nameLen); 
                _name = GH_Application.TextFilter(_name);

                int _iconLen = _reader.readInt(_isBigEndian);
                string _icon = _reader.readString(_iconLen, true);
                // The icon field works the same way, with a width of 200 bytes.
                _reader.skipByte(200 - _iconLen); 

                int _viptype = _reader.readInt(_isBigEndian);
                int _vlevel = _reader.readInt(_isBigEndian);
                // The VIP int is a bit field: bit 0 is luxury, bit 1 is year, and whatever is left
                // after two shifts must equal exactly 1 for plain VIP. 7 sets all three flags, and
                // 5 sets luxury and VIP but not year. 12 leaves 3 after the shifts, so no VIP flag
                // is set.
                if((_viptype)%2 == 1 )
                {
                    _tempInfo.bIsVipLuxury = true;
                }
                else
                {
                    _tempInfo.bIsVipLuxury = false;
                }
                _viptype = _viptype >> 1;
                if( (_viptype)%2 == 1 )
                {
                    _tempInfo.bIsVipYear = true;
                }
                else
                {
                    _tempInfo.bIsVipYear = false;
                }

                _viptype = _viptype >> 1;
                if(_viptype == 1)
                {
                    _tempInfo.bIsVip = true;
                }
                else
                {
                    _tempInfo.bIsVip = false;
                }
                _tempInfo.strName = _name;
                _tempInfo.strHeadIconUrl = _icon;
                _tempInfo.btVipLevel = (byte)_vlevel;
                // Each head icon is queued with the player id as its key, and DoLoadTask after the
                // loop starts the queued loads.
                _loader = WWWResourceManager.instance.AddLoadTask(string.Empty + _id, _icon);
                _panel.AddContentItem(_tempInfo, _rank, _loader);
            }
            else if (_rankType == (int)emRankType.rt_friend)
            {
                // Friend records are id, rank and score. Every record enters the stored rank info,
                // but only ids found in the friend list get a row on the panel.
                int _id = _reader.readInt(_isBigEndian);
                int _rank = _reader.readInt(_isBigEndian);
                int _score = _reader.readInt(_isBigEndian);
                _localplayer.AddRankInfo(_id, _rank, _score, _rankType);
                if (_localplayer.GetFriend(_id, ref _tempInfo))
                {
                    _loader = WWWResourceManager.instance.AddLoadTask(string.Empty + _id, _tempInfo.strHeadIconUrl);
                    _panel.AddContentItem(_tempInfo, _score, _loader);
                }
            }
        }
        WWWResourceManager.instance.DoLoadTask(true);

        // Only friend ranks update the shared self-rank statics. A feed is posted at most once per
        // finished level: it needs mLevelStatus 1 from OnLevelFinishedResponse and a positive
        // change flag, and posting clears the status.
        if (_rankType == (int)emRankType.rt_friend )
        {
            GH_LocalPlayer.mRankIsChange = _isChange;
            GH_LocalPlayer.mTempSelfRank = _myRank;
            GH_LocalPlayer.mTempSelfScore = _myScore;

			if( GH_LocalPlayer.mLevelStatus == 1 && _isChange>0) 
			{
				Platform_Post.ApplySetFeeds("哇！好可爱的水果！我刚刷新了我的关卡分数排名，快来超越我吧！");
				GH_LocalPlayer.mLevelStatus = 0;
			}	
        }

        _panel.Show();

        // Once the list is filled, the open effect is replayed on the preview panel and the
        // game-end panel if they exist.
        GameObject _obj2 = null;
        if (GH_UIManager.Get("_PanelLevelPre", ref _obj2, false, emUIArea.mid_center))
        {
            _obj2.GetComponent<GH_PanelPre>().DoOpenEffect();
        }
        if (GH_UIManager.Get("_PanelGameSuccess", ref _obj2, false, emUIArea.mid_center))
        {
            _obj2.GetComponent<GH_PanelGameEnd>().DoOpenEffect();
        }
        
        return true;
    }

    public static bool OnApplyFriendRankResponse(byte[] bytes)
    {
        // Serves two screens. When GH_DragMap.mFriendRankForMap is set, the records become friend
        // heads on the map and the rank panel is never opened; otherwise the friend rank panel is
        // built. In both cases records are friend id, rank and score.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _rankType = _reader.readInt(_isBigEndian);
        int _friendID = _reader.readInt(_isBigEndian);
        int _myRank = _reader.readInt(_isBigEndian);
        int _myScore = _reader.readInt(_isBigEndian);

        int _totalCount = _reader.readInt(_isBigEndian);

        GH_LocalPlayer _localplayer = null;
        FriendInfo _tempInfo = null;
        _localplayer = GH_LocalPlayer.Instance();

        if (GH_DragMap.mFriendRankForMap)
        {
            // With the map flag set, a rank type other than rt_friend reads no records and still
            // returns true.
            if (_rankType == (int)emRankType.rt_friend)
            {
                for (int i = 0; i < _totalCount; ++i)
                {
                    int _tempFriendID = _reader.readInt(_isBigEndian);
                    int _rank = _reader.readInt(_isBigEndian);
                    int _score = _reader.readInt(_isBigEndian);
                    // The player's own id is skipped on the map, and so are ids not found in the
                    // friend list.
                    if (_tempFriendID != _localplayer.GetProperty(emPP.pp_id) && _localplayer.GetFriend(_tempFriendID, ref _tempInfo))
                    {
                        GH_MapFriendManager.AddFriendHead(_score, MapPortrait.GetLanZuanType(_tempInfo.bIsVip, _tempInfo.bIsVipYear, _tempInfo.bIsVipLuxury), _tempInfo.btVipLevel,  string.Empty + _tempFriendID, _tempInfo.strHeadIconUrl, _tempInfo.strName);
                    }
                }

                WWWResourceManager.instance.DoLoadTask(true);
            }
            

            return true;
        }

        GH_PanelGameRank _panel = null;
        GameObject _panelFriendRankObject = null;
        if (GH_UIManager.Show("_PanelFriendRank", ref _panelFriendRankObject, emUIArea.mid_center))
        {
            _panel = _panelFriendRankObject.GetComponent<GH_PanelGameRank>();
        }

        _panel.BuildRankContent();

        ResourceLoader _loader = null;
        // The player's own head is queued first, under the player id, before any friend rows.
        _loader = WWWResourceManager.instance.AddLoadTask(string.Empty + _localplayer.GetProperty(emPP.pp_id), _localplayer.mStrHeadIconUrl);
        _panel.SetSelfRank(_myRank);

        string _scoreType = string.Empty;

        for (int i = 0; i < _totalCount; ++i)
        {
            int _tempFriendID = _reader.readInt(_isBigEndian);
            int _rank = _reader.readInt(_isBigEndian);
            int _score = _reader.readInt(_isBigEndian);
            if (_localplayer.GetFriend(_tempFriendID, ref _tempInfo))
            {
                _loader = WWWResourceManager.instance.AddLoadTask(string.Empty + _tempFriendID, _tempInfo.strHeadIconUrl);
                // The label depends on rank type: type 1 shows the score as a star count and
                // rt_friend shows it as a level count.
                if (_rankType == 1)
                {
                    _scoreType = "星星数: " + _score.ToString();
                }
                else if (_rankType == (int)emRankType.rt_friend)
                {
                    _scoreType = "关卡数: " + _score.ToString();
                }
                _panel.AddContentItem(_tempInfo, _rank, _scoreType, _loader, i);
            }
        }
        WWWResourceManager.instance.DoLoadTask(true);
        // Scroll length is computed only after all rows have been added.
        _panel.CalculateScrollContentLength();

        return true;
    }

    public static bool OnLuckyWheelResponse(byte[] bytes)
    {
        // Opens the wheel panel, then a result type int decides the rest. Type 1 is the wheel's
        // item list and remaining spins, and type 2 is the result of one spin. Other types leave
        // the panel as it was shown.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _resultType = _reader.readInt(_isBigEndian);

        GH_LuckyWheel _panel = null;
        GameObject _panelLuckyWheelObject = null;
        if (GH_UIManager.Show("_PanelLuckyWheel", ref _panelLuckyWheelObject, emUIArea.mid_center))
        {
            _panel = _panelLuckyWheelObject.GetComponent<GH_LuckyWheel>();
        }

        switch (_resultType)
        {
            case 1:
                // Layout for type 1: a return value, remaining spins and an item count, then that
                // many type and count pairs placed in slots starting at 0.
                int _retValue = _reader.readInt(_isBigEndian);
                int _remainTime = _reader.readInt(_isBigEndian);

                 int _itemRealNumY = _reader.readInt(_isBigEndian);

                 for (int i = 0; i < _itemRealNumY; ++i)
                 {
                     int _itemType = _reader.readInt(_isBigEndian);
                     int _itemCount = _reader.readInt(_isBigEndian);
                     _panel.SetItemInfo(i, _itemType, _itemCount);
                 }

                _panel.SetNum(_remainTime);
                break;

            case 2:
                GameObject _tipsTextBox2 = null;
                int _opRet2 = _reader.readInt(_isBigEndian);
                int _jinDouFinal2 = _reader.readInt(_isBigEndian);
                int _lifeFinal2 = _reader.readInt(_isBigEndian);

                // A spin result of -1 or -2 shows a notice and returns false. The totals read with
                // it are not applied.
                if (_opRet2 == -1)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Not engough times!", ref _tipsTextBox2);
                    return false;
                }
                else if (_opRet2 == -2)
                {
                    GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Not engough money!", ref _tipsTextBox2);
                    return false;
                }

                // A successful result is the 1-based slot where the pointer stops, so 3 moves the
                // pointer to 3 and adds the item in slot 2. One spin is taken off and the coin and
                // life totals are replaced.
                GH_Point.instance.RunTo(_opRet2);
                _panel.ReduceTimes(1);
                _panel.AddItem(_opRet2 - 1);
                GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _jinDouFinal2);
                GH_LocalPlayer.Instance().SetProperty(emPP.pp_life, _lifeFinal2);

                GH_GamePanelEnter _gamePanelComponent = GH_GameObject_Ref.instance.mGameEnterRef.GetComponent<GH_GamePanelEnter>();
                _gamePanelComponent.UpdateText();

                if (GH_ButtonLuckyEnter.instance != null)
                {
                    GH_ButtonLuckyEnter.instance.mBump.enableEffect = false;
                }
                

                break;

            default:
                break;
        }
        return true;
    }

    //@desc: 赠送或索取生命顺利回应
    public static bool OnSendOrRequestResponse(byte[] bytes)
    {
        // Layout: operate type, return value and parameter. The gift panel's select component is
        // fetched straight after Show. On success an apply marks every id in mApplySendList as
        // applied, while a gift send takes the parameter as the new send count. Whatever the
        // outcome, the pending list and the selection statuses are cleared at the end.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _operateType = _reader.readInt(_isBigEndian);
        int _opRetValue = _reader.readInt(_isBigEndian);
        int _parameter = _reader.readInt(_isBigEndian);

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();

        GH_PanelGameGift _panelGiftGameComponent = null;
        
        GameObject _panelGiftGameObject = null;
        if (GH_UIManager.Show("_PanelGameGift", ref _panelGiftGameObject, emUIArea.mid_center))
        {
            _panelGiftGameComponent = _panelGiftGameObject.GetComponent<GH_PanelGameGift>();
        }



        GH_PanelGiftSelect _giftSelectComponent = _panelGiftGameComponent.mGiftSelectObj.GetComponent<GH_PanelGiftSelect>();

        if (_opRetValue > 0)
        {
            if (_operateType == (int)emMessageType.mt_apply)
            {
                for (int i = 0; i < _panelGiftGameComponent.mApplySendList.Count; ++i)
                {
                    _panelGiftGameComponent.mMapApplyStatus.Add(_panelGiftGameComponent.mApplySendList[i], 1);
                }

                // The count shown is the friend total minus the applied ids minus one, so 10
                // friends with 3 applied shows 6.
                int _tempApplyCount = _localPlayer.mMapFriendInfo.Count - _panelGiftGameComponent.mMapApplyStatus.Count;
                _giftSelectComponent.mApplySendCount.Text = (_tempApplyCount - 1).ToString();
            }
            else if (_operateType == (int)emMessageType.mt_giftSend)
            {
                _panelGiftGameComponent.SendCount = _parameter;
                _giftSelectComponent.mApplySendCount.Text = _parameter.ToString();
            }
        }
        _panelGiftGameComponent.mApplySendList.Clear();
        _panelGiftGameComponent.ClearFriendDataStatus();
        _panelGiftGameComponent.ClearGiftContentStatus(); 

        return true;
    }

    public static bool OnApplyGiftMessageResponse(byte[] bytes)
    {
        // Shows the gift panel and clears its message list before reading past the protocol byte.
        // Type mt_apply lists ids already applied to, and mt_giftSend lists gift message records.
        // Any other type leaves the list empty.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        GH_PanelGameGift _panelGiftGameComponent = null;
        GameObject _panelGiftGameObject = null;
        if (GH_UIManager.Show("_PanelGameGift", ref _panelGiftGameObject, emUIArea.mid_center))
        {
            _panelGiftGameComponent = _panelGiftGameObject.GetComponent<GH_PanelGameGift>();
        }

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();

        _panelGiftGameComponent.ClearGiftMessage();

        _reader.readByte();

        int _messageType = _reader.readInt(_isBigEndian);

        int _resultCount = _reader.readInt(_isBigEndian);

        FriendInfo _friendInfo = null;

        ResourceLoader _loader = null;

        if (_messageType == (int)emMessageType.mt_apply)
        {
            for (int i = 0; i < _resultCount; ++i)
            {
                int _nGameID = _reader.readInt(_isBigEndian);
                // Ids that are already marked are skipped, so repeats in the reply, or ids marked
                // earlier by OnSendOrRequestResponse, are not added twice.
                if (!_panelGiftGameComponent.mMapApplyStatus.ContainsKey(_nGameID))
                {
                    _panelGiftGameComponent.mMapApplyStatus.Add(_nGameID, 1);
                }               
            }
            int _tempApplyCount = _localPlayer.mMapFriendInfo.Count - _panelGiftGameComponent.mMapApplyStatus.Count;
            // applyCount holds the figure shown on the panel: with 10 friends and 3 applied it
            // becomes 6.
            _panelGiftGameComponent.applyCount = _tempApplyCount - 1;
            GH_PanelGiftSelect _giftSelectComponent = _panelGiftGameComponent.mGiftSelectObj.GetComponent<GH_PanelGiftSelect>();
            _giftSelectComponent.mApplySendCount.Text = _panelGiftGameComponent.applyCount.ToString();
            
        }
        else if (_messageType == (int)emMessageType.mt_giftSend)
        {
            for (int i = 0; i < _resultCount; ++i)
            {
                // Each gift record is message id, sender id, type and date. All four are read
                // before the friend check, so a skipped record still keeps the stream aligned.
                int _id = _reader.readInt(_isBigEndian);
                int _nGameID = _reader.readInt(_isBigEndian);
                int _type = _reader.readInt(_isBigEndian);
                int _date = _reader.readInt(_isBigEndian);
                // A sender no longer in the friend list has no name or head to show.
                if (!_localPlayer.GetFriend(_nGameID, ref _friendInfo))
                    continue;

                _loader = WWWResourceManager.instance.AddLoadTask(string.Empty + _friendInfo.nGameID, _friendInfo.strHeadIconUrl);
                // The message id travels with the row. The receive and send-back replies later
                // remove the row at the panel's RemoveIndex.
                _panelGiftGameComponent.AddGiftMessage(_friendInfo.strName, _nGameID, _date, _type, _loader, _id);
            }
            WWWResourceManager.instance.DoLoadTask(true);
            _panelGiftGameComponent.CalculateMessageScrollContentLength();
        }

        return true;
    }

    public static bool OnReceiveGiftResponse(byte[] bytes)
    {
        // Layout: message type, return value, then coin and life values. On success the row at
        // RemoveIndex, which the panel sets before the request, is removed and RemoveIndex returns
        // to -1. For apply messages the received count drops by one and the label is updated.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _type = _reader.readInt(_isBigEndian);

        int _opRetValue = _reader.readInt(_isBigEndian);
        if (_opRetValue > 0)
        {
            GH_PanelGameGift _panelGiftGameComponent = null;
            GameObject _panelGiftGameObject = null;
            if (GH_UIManager.Show("_PanelGameGift", ref _panelGiftGameObject, emUIArea.mid_center))
            {
                _panelGiftGameComponent = _panelGiftGameObject.GetComponent<GH_PanelGameGift>();
            }
            int _delIndex = _panelGiftGameComponent.RemoveIndex;
            GH_MessageDefine _giftMessageDefineComponent = _panelGiftGameComponent.mMessageObj[_delIndex].GetComponent<GH_MessageDefine>();
            _giftMessageDefineComponent.RemoveMessage();
            _panelGiftGameComponent.RemoveIndex = -1;
            _panelGiftGameComponent.CalculateMessageScrollContentLength();
            if (_type == (int)emMessageType.mt_apply)
            {
                _panelGiftGameComponent.ReceiveCount = _panelGiftGameComponent.ReceiveCount - 1;
                GH_PanelGiftSelect _giftSelectComponent = _panelGiftGameComponent.mGiftSelectObj.GetComponent<GH_PanelGiftSelect>();
                _giftSelectComponent.mApplyCount.Text = _panelGiftGameComponent.ReceiveCount.ToString();
            }
        }
        // These two ints are read after the removal and change no state here.
        int _jinDou = _reader.readInt(_isBigEndian);
        int _tiLi = _reader.readInt(_isBigEndian);

        return true;
    }

    public static bool OnSendGiftFromMessageResponse(byte[] bytes)
    {
        // Removes the pending row only when the reply succeeded and RemoveIndex is 0 or more; -1
        // means no row is pending. The send count then drops by one and its label follows.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _opRetValue = _reader.readInt(_isBigEndian);

        GH_PanelGameGift _panelGiftGameComponent = null;
        GameObject _panelGiftGameObject = null;
        if (GH_UIManager.Show("_PanelGameGift", ref _panelGiftGameObject, emUIArea.mid_center))
        {
            _panelGiftGameComponent = _panelGiftGameObject.GetComponent<GH_PanelGameGift>();
        }

        if (_opRetValue > 0 && _panelGiftGameComponent.RemoveIndex >= 0)
        {
            int _delIndex = _panelGiftGameComponent.RemoveIndex;
            GH_MessageDefine _giftMessageDefineComponent = _panelGiftGameComponent.mMessageObj[_delIndex].GetComponent<GH_MessageDefine>();
            _giftMessageDefineComponent.RemoveMessage();
            _panelGiftGameComponent.RemoveIndex = -1;
            _panelGiftGameComponent.CalculateMessageScrollContentLength();
            _panelGiftGameComponent.SendCount = _panelGiftGameComponent.SendCount - 1;
            GH_PanelGiftSelect _giftSelectComponent = _panelGiftGameComponent.mGiftSelectObj.GetComponent<GH_PanelGiftSelect>();
            _giftSelectComponent.mSendCount.Text = _panelGiftGameComponent.SendCount.ToString();
        }

        return true;
    }

    public static bool OnApplyInviteFriendInfoResponse(byte[] bytes)
    {
        // The invite panel is shown and activated, then the result type int picks the layout. Type
        // 1 fills the level reward tiers, the friend-count tiers, a progress bar and one row per
        // invited friend. Types 2 and 3 carry an operation result that may update the enter
        // panel's token text.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _resultType = _reader.readInt(_isBigEndian);

        GH_PanelInviteAward _panel = null;
        GameObject _panelObject = null;
        if (GH_UIManager.Show("_PanelInviteAward", ref _panelObject, emUIArea.mid_center))
        {
            _panel = _panelObject.GetComponent<GH_PanelInviteAward>();
        }
        _panel.gameObject.SetActive(true);

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
        FriendInfo _tempInfo = null;
        ResourceLoader _tempLoad = null;
        int _friendSelfCount = 0;

        if (_resultType == 1)
        {
            int _levelCount = _reader.readInt(_isBigEndian);
            int _friendCount = _reader.readInt(_isBigEndian);
            int _friendSelfCount2 = _reader.readInt(_isBigEndian);

            _panel.SetCurrentFriendNumText(_friendSelfCount2);
            // The remaining figure is 15 minus the invited friends, so 4 friends leave 11.
            _panel.SetLeftFriendNumText(15 - _friendSelfCount2);

            // i is declared outside the loops and reset for each one, so the tier slots in both
            // lists count from 0.
            int i = 0;
            for (; i < _levelCount; ++i)
            {
                int _levelRequire = _reader.readInt(_isBigEndian);
                int _daibi = _reader.readInt(_isBigEndian);
                _panel.SetFriendLevelItemByIndex(i, _daibi, _levelRequire);
            }

            for (i = 0; i < _friendCount; ++i)
            {
                int _friendNumRequire = _reader.readInt(_isBigEndian);
                int _daibi = _reader.readInt(_isBigEndian);
                _panel.SetFriendNumItemByIndex(i, _daibi, _friendNumRequire);
            }

            _panel.SetProgressBar(_friendSelfCount2);
            _panel.InitFriendContent(_friendSelfCount2);

            for (i = 0; i < _friendSelfCount2; ++i)
            {
                // Friend records are id, level count and invite flag. The player's own record only
                // saves its flag. Its slot i is skipped, as is any id missing from the friend
                // list, and the remaining rows keep their record index.
                int _friendID = _reader.readInt(_isBigEndian);
                int _friendLevelCount = _reader.readInt(_isBigEndian);
                int _isInvite = _reader.readInt(_isBigEndian);
                if (_localPlayer.GetProperty(emPP.pp_id) == _friendID)
                {
                    _friendSelfCount = _isInvite;
                    continue;
                }
                // As in the gift messages, an id no longer in the friend list is not shown.
                if (!_localPlayer.GetFriend(_friendID, ref _tempInfo))
                    continue;
                _tempLoad = WWWResourceManager.instance.AddLoadTask(string.Empty + _tempInfo.nGameID, _tempInfo.strHeadIconUrl);
                _panel.AddFriendContent(i, _friendID, _tempLoad, _tempInfo.strName, _friendLevelCount);
            }
            _panel.CalculateFriendScrollContentLength();
            WWWResourceManager.instance.DoLoadTask(true);
        }
        else if (_resultType == 2 || _resultType == 3)
        {
            // Layout for types 2 and 3: operate type, text type and a count. The token text is set
            // to the count only when the operation succeeded and the text type is 2.
            int _operateType = _reader.readInt(_isBigEndian);
            int _textType = _reader.readInt(_isBigEndian);
            int _count = _reader.readInt(_isBigEndian); 

            if (_operateType > 0)
            {
                GH_GamePanelEnter _gamePanelComponent = GH_GameObject_Ref.instance.mGameEnterRef.GetComponent<GH_GamePanelEnter>();
                if (_textType == 2)
                {
                    _gamePanelComponent.SetTokenText(_count);
                }
            }
        }

        return true;
    }

    public static bool OnApplyNewMessageCountResponse(byte[] bytes)
    {
        // Stores the new message count on the gift panel. The count is read before the panel is
        // shown or looked up.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _newMessageCount = _reader.readInt(_isBigEndian);
        GH_PanelGameGift _panelGiftGameComponent = null;
        GameObject _panelGiftGameObject = null;
        if (GH_UIManager.Show("_PanelGameGift", ref _panelGiftGameObject, emUIArea.mid_center))
        {
            _panelGiftGameComponent = _panelGiftGameObject.GetComponent<GH_PanelGameGift>();
        }
        _panelGiftGameComponent.mNewMessageCount = _newMessageCount;

        return true;
    }

    public static bool OnApplyPaymentResponse(byte[] bytes)
    {
        // Unlike the other handlers, this one keeps the first byte, which OnResponse used to pick
        // it, in _opType. Next come a transaction id, a sign type byte, a two-byte sign length and
        // a string of that length, which is passed to PF_Window.OpenWd_Buybox.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        int _opType = _reader.readByte();

        int _transID = _reader.readInt(false);

        byte _signType = _reader.readByte();

        // The cast to ushort makes a value that reads as a negative short count as a length
        // between 32768 and 65535.
        ushort _signLen = (ushort)_reader.readShort(false);

        string _sigh = _reader.readString(_signLen, true);

        PF_Window.OpenWd_Buybox(_sigh);

        return true;
    }

    public static bool OnShipGoodsResponse(byte[] bytes)
    {
        // Layout: operate count, operate type, and a third value whose meaning depends on the
        // type. It is the new coin total for pt_useDaibi, the new life total for pt_useQpoint and
        // the new item count for ids 8000 to 8005. A count of 0 or less unpauses the add-score
        // panel, hides the pay-sync panel and returns false; on success the pay-sync panel is
        // hidden after the switch.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;

        _reader.readByte();

        int _operateCount = _reader.readInt(_isBigEndian);

        int _operateType = _reader.readInt(_isBigEndian);

        int _itemType = _reader.readInt(_isBigEndian);

        if (_operateCount > 0)
        {
            switch (_operateType)
            {
                case (int)emPurchaseType.pt_useDaibi:
                    {
                        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
                        _localPlayer.SetProperty(emPP.pp_daibi, _itemType);

                        if (GH_GamePanelEnter.Instance() != null)
                        {
                            GH_GamePanelEnter.Instance().UpdateText();
                        }
                            


                        // Any open panel that shows tokens refreshes them, so the life and item
                        // buy panels match the new coin total.
                        GH_PanelBuyLife1 _component = null;
                        GameObject _panelBuyLifeObject1 = null;
                        if (GH_UIManager.Get("_PanelBuyLife1", ref _panelBuyLifeObject1, false, emUIArea.mid_center))
                        {
                            _component = _panelBuyLifeObject1.GetComponent<GH_PanelBuyLife1>();
                            _component.RefreshToken();
                        }

                        GameObject _panelItemBuyObject = null;
                        if (GH_UIManager.Get("_PanelItemBuy", ref _panelItemBuyObject, false, emUIArea.mid_center))
                        {
                            GH_PanelItemBuy _component1 = null;
                            _component1 = _panelItemBuyObject.GetComponent<GH_PanelItemBuy>();
                            _component1.RefreshToken();
                        }

                    }
                    break;

                case (int)emPurchaseType.pt_useQpoint:
                    {
                        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
                        _localPlayer.SetProperty(emPP.pp_life, _itemType);

                        GH_UIManager.Hide("_PanelBuyLife1");

                        // As in OnPurchaseResponse, a pending level entry is retried at once
                        // instead of playing the life effect.
                        if (GH_GameStageDropDriver.mEnterLevelFlag)
                        {
                            GH_GameStageDropDriver.mEnterLevelFlag = false;
                            GH_PanelPre.mInstance.OnStartButtonClick();
                        }
                        else
                        {
                            GH_ObjDefine _define = null;
                            if (GH_ObjDefineManager.instance.Get(90001, ref _define))
                            {
                                GH_PopTips.Show(_define.mDesc, 0.75f);
                            }
                            GH_GamePanelEnter.Instance().ShowLifeGetEffect();
                        }

                        if (GH_GamePanelEnter.Instance() != null)
                        {
                            GH_GamePanelEnter.Instance().UpdateText();
                        }
                    }
                    break;

				// Resumes the level according to the last popup type, with the same 6 steps,
				// AddTime(25) or 2 cleared rows as the continue item in OnItemUseResponse, and
				// then hides the popup through its component.
				case (int)emPurchaseType.pt_buyLife:
					switch(GH_PanelPopup.mLastType)
					{
					            case emPopupType.pt_step:
					                GH_DropLevelLimit.instance.AddStep(6);
					                GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
					                GH_GameStageDropDriver.onFinishedFlag = false;
					                GH_GameStageDropDriver.instance.RandomNext();
					                GH_ObjDefine _define = null;
					                if (GH_ObjDefineManager.instance.Get(90001, ref _define))
					                {
					                    GH_PopTips.Show(_define.mDesc, 0.75f);
					                }
					                GH_GameStageDropDriver.mUseItem = true;
					
					                break;
					            case emPopupType.pt_time:
					                GH_DropLevelLimit.instance.AddTime(25);
					                GH_GameStageDropDriver.mTimeUp = false;
					                GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
					                GH_GameStageDropDriver.onFinishedFlag = false;
					                GH_GameStageDropDriver.instance.RandomNext();
					                if (GH_DropLevelLimit.instance.timeLevel)
					                {
					                    GH_DropLevelLimit.instance.enableTime = true;
					                }
					                GH_ObjDefine _define2 = null;
					                if (GH_ObjDefineManager.instance.Get(90001, ref _define2))
					                {
					                    GH_PopTips.Show(_define2.mDesc, 0.75f);
					                }
					                GH_GameStageDropDriver.mUseItem = true;
					
					                break;
					            case emPopupType.pt_overtile:
					                GH_GameStageDropDriver.instance.DoRowClearBottom(2);
					                GH_GameObject_Ref.instance.mPanelPopup.SetActive(false);
					                GH_GameStageDropDriver.onFinishedFlag = false;
					                if (GH_DropLevelLimit.instance.timeLevel)
					                {
					                    GH_DropLevelLimit.instance.enableTime = true;
					                }
					                GH_ObjDefine _define3 = null;
					                if (GH_ObjDefineManager.instance.Get(90001, ref _define3))
					                {
					                    GH_PopTips.Show(_define3.mDesc, 0.75f);
					                }
					                GH_GameStageDropDriver.mUseItem = true;
					                break;
					}
					GH_GameObject_Ref.instance.mPanelPopup.GetComponent<GH_PanelPopup>().Hide();
					break;

                case (int)emPurchaseType.pt_getdaibi:
                    break;

                // For these ids the third value becomes that item's count, the skill bar recounts
                // and the item buy panel is hidden.
                case 8000:
                case 8001:
                case 8002:
                case 8003:
                case 8004:
                case 8005:
                    {
                        GH_LocalPlayer _localPlayer = null;
                        _localPlayer = GH_LocalPlayer.Instance();
                        _localPlayer.mMapItemCount[_operateType] = _itemType;
                        
                        if (GH_GameObject_Ref.instance.mPanelSkill != null)
                        {
                            GH_GameObject_Ref.instance.mPanelSkill.GetComponent<GH_PanelSkillItem>().UpdateItemCount();
                        }
                        
                        GH_ObjDefine _define = null ;
                        if (GH_ObjDefineManager.instance.Get(90001, ref _define))
                        {
                            GH_PopTips.Show(_define.mDesc, 0.75f);
                        }
                        GH_PanelItemBuy.instance.Hide();
                    }
                    break;

                // The newbie gift clears the flag that OnLoginResponse checks, adds 5 to each of
                // four item entries and 500 coins, and hides the gift button.
                case (int)GH_GameDefine.emItemSpecialID.newbieGift:
                    {
                        GH_ServerPlayer.Instance().newbieGifeFlag = 0;
                        GH_LocalPlayer _localPlayer = null;
                        _localPlayer = GH_LocalPlayer.Instance();
                        _localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.bag] += 5;
                        _localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.shit] += 5;
                        _localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.delete] += 5;
                        _localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon] += 5;
                        _localPlayer.IncreaseDaibi(500);
                        GH_GamePanelEnter.Instance().UpdateText();

                        GH_GameObject_Ref.instance.mButtonNewbieGift.SetActive(false);
                        GH_ObjDefine _define = null;
                        if (GH_ObjDefineManager.instance.Get(90001, ref _define))
                        {
                            GH_PopTips.Show(_define.mDesc, 0.75f);
                        }
                        break;
                    }
                // The level-continue pack clears its flag, adds 5 continue items and shows the
                // popup again through DoShow.
                case (int)GH_GameDefine.emItemSpecialID.levelContinue:
                    {
                        GH_ServerPlayer.Instance().levelContinueFlag = 0;
                        GH_LocalPlayer _localPlayer = null;
                        _localPlayer = GH_LocalPlayer.Instance();
                        _localPlayer.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon] += 5;
                        GH_GameObject_Ref.instance.mPanelPopup.GetComponent<GH_PanelPopup>().DoShow();
                        GH_ObjDefine _define = null;
                        if (GH_ObjDefineManager.instance.Get(90001, ref _define))
                        {
                            GH_PopTips.Show(_define.mDesc, 0.75f);
                        }
                        break;
                    }
            }
        }
        else
        {
            // mPause is the flag that OnBonusInfoResponse sets on a -1 result, so a failed payment
            // releases it here.
            GH_PanelAddScore.mPause = false;
            GH_UIManager.Hide("_PanelPaySync");
            return false;
        }

        GH_UIManager.Hide("_PanelPaySync");

        return true;

    }



    public static bool OnBonusInfoResponse(byte[] bytes)
    {
        // Result type 1 carries two cost and rate pairs and three star counts, and opens or closes
        // the add-score panel. Type 2 stores the awarded score and may pause the panel. Any other
        // type shows a notice and posts level-finished with fallback values. The mask layer is
        // hidden on every path.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int resultType = _reader.readInt(false);

        GameObject _errorTextBox = null;

        if (resultType == 1)
        {
            int cost1 = _reader.readInt(false);
            int rate1 = _reader.readInt(false);
            int cost2 = _reader.readInt(false);
            int rate2 = _reader.readInt(false);

            int orgStar = _reader.readInt(false);
            int midStar = _reader.readInt(false);
            int curStar = _reader.readInt(false);
            GH_PanelAddScore _panelComponent = GH_GameObject_Ref.instance.mPanelAddScore.GetComponent<GH_PanelAddScore>();
            // On Windows player and editor the add-score panel always opens. Elsewhere it opens
            // only while orgStar is below curStar, and otherwise it is closed.
            if (orgStar < curStar || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                _panelComponent.gameObject.SetActive(true);
                _panelComponent.Init();
                // cost2 is divided by 10 and rounded up: a cost of 45 gives 5 tokens, and
                // the discounted figure passed on is 80% truncated, so 4.
                int tokenForAllTime = cost2 / 10;
                if ((cost2 % 10) != 0)
                {
                    tokenForAllTime += 1;
                }
                _panelComponent.SetAddScoreInfo(cost2, tokenForAllTime, (int)(tokenForAllTime * 0.8f), rate2, orgStar, curStar, 0);
            }
            else
            {
                _panelComponent.OnCliseButtonClick();
            }
            

        }
        else if (resultType == 2)
        {
            // A return of -1 pauses the add-score panel, and other values leave mPause as it was.
            // The awarded score is stored in both cases.
            int _retValue = _reader.readInt(false);
            int _awardScore = _reader.readInt(false);
            GH_SA_StarLauncher.mTotalScore = _awardScore;
            if (_retValue == -1)
            {
                GH_PanelAddScore.mPause = true;
            }

        }
        else
        {
            GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Unkonw error!", ref _errorTextBox);

            // The fallback sends the current level, the live score, mSynId from the level-enter
            // reply, the last add-score index and 1 as the last argument, then hides the panel.
            Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, 1);
            GH_GameObject_Ref.instance.mPanelAddScore.gameObject.SetActive(false);
        }

        GH_GameObject_Ref.instance.mMaskLayer.SetActive(false);

        return true;
    }

    public static bool OnApplyVipResponse(byte[] bytes)
    {
        // Runs only with the platform enabled and otherwise returns false before reading anything.
        // It shows the VIP panel and reads the local VIP properties. Result type 1 then fills in
        // gift pack info and type 2 applies a claim.
        if (!GH_Application.mEnablePlatform)
        {
            return false;
        }

        ByteStreamReader _reader = new ByteStreamReader(bytes);

        bool _isBigEndian = false;
        _reader.readByte();

        int _resultType = _reader.readInt(false);

        GameObject _obj = null;
        GH_UIManager.Show("_PanelLanZuan", ref _obj, emUIArea.mid_center);
        GH_LanZuan _panel = _obj.GetComponent<GH_LanZuan>();

        GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
        int _isVipLuxury = _localPlayer.GetProperty(emPP.pp_isvipluxury);//是否豪华蓝钻
        int _isVipYear = _localPlayer.GetProperty(emPP.pp_isvipyear);//是否年费蓝钻
        int _isVip = _localPlayer.GetProperty(emPP.pp_isvip);//是否蓝钻用户
        int _vipLv = _localPlayer.GetProperty(emPP.pp_viplevel);//蓝钻等级
        _panel.gameObject.SetActive(true);
        if (_resultType == 1)
        {
            // Layout for type 1: an apply-all flag, a buy flag and a buy-award flag, then token
            // and count pairs for three packs, a flag plus a pair for a fourth, and seven more
            // pairs for daily slots 0 to 6. _buyToken and _buyItemCount are reused for each pair
            // in turn, so the reads must stay in the order of the calls.
            int _validGifeAllFlag = _reader.readInt(_isBigEndian);
            int _buyFlag = _reader.readInt(_isBigEndian);
            int _buyAwardFlag = _reader.readInt(_isBigEndian);
            int _buyToken = _reader.readInt(_isBigEndian);
            int _buyItemCount = _reader.readInt(_isBigEndian);

            _panel.SetHaoHuaLiBaoInfo(_isVipLuxury, _buyToken, _buyItemCount);

            _buyToken = _reader.readInt(_isBigEndian);
            _buyItemCount = _reader.readInt(_isBigEndian);
            _panel.SetNianFeiLiBaoInfo(_isVipYear, _buyToken, _buyItemCount);

            _buyToken = _reader.readInt(_isBigEndian);
            _buyItemCount = _reader.readInt(_isBigEndian);
            _panel.SetXinShouLiBaoInfo(_buyToken, _buyItemCount, _buyFlag);

            int _chengZhangAwardFlag = _reader.readInt(_isBigEndian);
            _buyToken = _reader.readInt(_isBigEndian);
            _buyItemCount = _reader.readInt(_isBigEndian);
            _panel.SetChengZhangLiBaoInfo(_chengZhangAwardFlag, _buyToken, _buyItemCount, _buyAwardFlag);

            for (int i = 0; i < 7; ++i)
            {
                _buyToken = _reader.readInt(_isBigEndian);
                _buyItemCount = _reader.readInt(_isBigEndian);
                _panel.SetMeiRiLiBaoInfo(i, _buyToken, _buyItemCount);
            }

            // The level background is shown only for VIP players, and the apply-all button is
            // enabled only for a positive flag.
            if (_isVip > 0)
            {
                _panel.ShowLvlBG(_vipLv);
            }

            if (_validGifeAllFlag > 0)
            {
                _panel.SetApplyAllButtonState(true);
            }
            else
            {
                _panel.SetApplyAllButtonState(false);
            }

            _panel.SetVipIconStatus(_isVip);
        }
        else if (_resultType == 2)
        {
            // Layout for type 2: operate type, return value, life total, coin total, index, reward
            // token, item and a second return value. On success operate type 1 disables apply-all,
            // 2 disables the new-VIP button, and 3 refreshes the fourth pack with the index as its
            // first argument and 1 as its last.
            int _operateType = _reader.readInt(_isBigEndian);
            int _retValue = _reader.readInt(_isBigEndian);
            int _totalTili = _reader.readInt(_isBigEndian);
            int _totalDaibi = _reader.readInt(_isBigEndian);

            int _index = _reader.readInt(_isBigEndian);
            int _rewardToken = _reader.readInt(_isBigEndian);
            int _buyItem = _reader.readInt(_isBigEndian);
            int _retValue2 = _reader.readInt(_isBigEndian);

            if (_retValue > 0)
            {
                if (_operateType == 1)
                {
                    _panel.SetApplyAllButtonState(false);
                }
                else if (_operateType == 2)
                {
                    _panel.mButton_VipNew.SetEnable(false);
                }
                if (_operateType == 3)
                {
                    _panel.SetChengZhangLiBaoInfo(_index, _rewardToken, _buyItem, 1);
                }
                GH_LocalPlayer.mIsVipBagReceive = _retValue2;
                if (_retValue2 == (int)emLogicMark.lm_yes)
                {
                    GH_PanelLowerRight._instance.mLanZuanAnim.Play("lanzuan_0");
                }
                else
                {
                    GH_PanelLowerRight._instance.mLanZuanAnim.Play("lanzuan_1");
                }
            }
            // The totals are written even when the claim failed, so the server has to send current
            // values every time.
            _localPlayer.SetProperty(emPP.pp_daibi, _totalDaibi);
            _localPlayer.SetProperty(emPP.pp_life, _totalTili);

            if (GH_GamePanelEnter.Instance() != null)
            {
                GH_GamePanelEnter.Instance().UpdateText();
            }
                
        }

        return true;
    }

    public static bool OnApplyLevelLockResponse(byte[] bytes)
    {
        // Returns false without reading while networking is off. The result type picks one of
        // three lock operations. Apply info opens the unlock panel with its requirements, the
        // unlock operation applies or reports an attempt, and load lock info marks locked levels
        // from a list.
        if(!GH_Application.mEnableNet)
        {
            return false;
        }

        ByteStreamReader _reader = new ByteStreamReader(bytes);

        _reader.readByte();

        int _resultType = _reader.readInt(false);
        int _retValue = _reader.readInt(false);

        if (_resultType == (int)emLockLevelOp.lho_applyInfo)
        {
            if (_retValue > 0)
            {
                // The five requirement ints follow only on success. A non-positive return value
                // reads nothing more and shows nothing.
                int _zasuoRequire = _reader.readInt(false);
                int _zasuoCD = _reader.readInt(false);
                int _starRequire = _reader.readInt(false);
                int _jinDouRequire = _reader.readInt(false);
                int _zasuoCount = _reader.readInt(false);
                
                GameObject _panelObject = null;
                GH_UIManager.Show("_PanelUnlockLevel", ref _panelObject, emUIArea.mid_center);   
                _panelObject.GetComponent<GH_PanelUnlockLevel>().Show(_zasuoRequire, _starRequire, _jinDouRequire, _zasuoCount, _zasuoCD);
                
                
            }
        }
        else if (_resultType == (int)emLockLevelOp.lho_opLifeUnlock)
        {
            if (_retValue > 0)
            {
                // A successful unlock reply gives a sub-type, a second value and a percent. The
                // second value is a countdown for li_unlockOp and the new coin total for
                // li_jinDouUnlock.
                int _tempType = _reader.readInt(false);
                int _leftCD = _reader.readInt(false);
                int _percent = _reader.readInt(false);

                switch (_tempType)
                {
                    case (int)emLockLevelInfo.li_unlockOp:
                        GameObject _obj = null;
                        GH_UIManager.Show("_PanelUnlockLevel", ref _obj, emUIArea.mid_center);
                        GH_PanelUnlockLevel _component = _obj.GetComponent<GH_PanelUnlockLevel>();

                        // If the panel reports the unlock as reachable, the level is unlocked on
                        // the map and removed from mLockInfo. Otherwise only its countdown and
                        // progress are updated.
                        if (_component.IsZasuoUnlockable())
                        {

                            GH_DragMap.instance.SetLock(GH_PanelUnlockLevel.mLevelID, false);
                            GH_UIManager.Hide("_PanelUnlockLevel");
							GH_ObjDefine _define = null;
							if (GH_ObjDefineManager.instance.Get(90002, ref _define))
							{
								GH_PopTips.Show(_define.mDesc, 0.75f);
							}
                            Platform_Post.ApplySetFeeds("哇！好可爱的水果！我刚解锁开启了更多好玩的关卡，快来一起玩吧！");
                            if(GH_LocalPlayer.Instance().mLockInfo.Contains(GH_PanelUnlockLevel.mLevelID))
                            {
                                GH_LocalPlayer.Instance().mLockInfo.Remove(GH_PanelUnlockLevel.mLevelID);
                            }
                        }
                        else
                        {
                            _component.SetZasuoCountDown(_leftCD);
                            _component.SetZasuoPro(_percent);
                        }
                        break;

                    case (int)emLockLevelInfo.li_platformUnlock:

                        GH_DragMap.instance.SetLock(GH_PanelUnlockLevel.mLevelID, false);
                        GH_UIManager.Hide("_PanelUnlockLevel");
						GH_ObjDefine _define2 = null;
						if (GH_ObjDefineManager.instance.Get(90002, ref _define2))
						{
							GH_PopTips.Show(_define2.mDesc, 0.75f);
						}
                        if(GH_LocalPlayer.Instance().mLockInfo.Contains(GH_PanelUnlockLevel.mLevelID))
                        {
                            GH_LocalPlayer.Instance().mLockInfo.Remove(GH_PanelUnlockLevel.mLevelID);
                        }
                        break;

                    case (int)emLockLevelInfo.li_jinDouUnlock:
						// Coins spent are the old balance minus the new one, so 300 before and 200
						// after reports 100. The subtraction has to run before SetProperty stores
						// the new balance.
						int _qpointCost = GH_LocalPlayer.Instance().GetProperty(emPP.pp_daibi) - _leftCD;
						Umeng.GA.Buy("2", 1, _qpointCost);
                        GH_LocalPlayer.Instance().SetProperty(emPP.pp_daibi, _leftCD);
                        GH_GamePanelEnter.Instance().UpdateText();
                        GameObject _obj2 = null;
                        GH_UIManager.Show("_PanelUnlockLevel", ref _obj2, emUIArea.mid_center);
                        _obj2.GetComponent<GH_PanelUnlockLevel>().SetJinDouCurrentCount();
                        GH_DragMap.instance.SetLock(GH_PanelUnlockLevel.mLevelID, false);
                        GH_UIManager.Hide("_PanelUnlockLevel");
						GH_ObjDefine _define3 = null;
						if (GH_ObjDefineManager.instance.Get(90001, ref _define3))
						{
							GH_PopTips.Show(_define3.mDesc, 0.75f);
						}
                        if(GH_LocalPlayer.Instance().mLockInfo.Contains(GH_PanelUnlockLevel.mLevelID))
                        {
                            GH_LocalPlayer.Instance().mLockInfo.Remove(GH_PanelUnlockLevel.mLevelID);
                        }
                        break;
                }

            }
            else
            {
                
                // A failed unlock sends the tokens it needs. That number becomes mNeedToken with
                // the buy-in flag cleared, so the coin shop's tier reply opens the token panel
                // rather than picking a tier.
                int _token = _reader.readInt(false);

				GH_PanelBuyToken.mNeedToken = _token;
				GH_PanelBuyToken.mIsBuyInQPoint = false;
				Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shopjindou);
            }
        }
        else if (_resultType == (int)emLockLevelOp.lho_loadLockInfo)
        {
            GH_LocalPlayer _localPlayer = GH_LocalPlayer.Instance();
            // For load lock info the return value is the number of level ids that follow. Ids
            // already in mLockInfo are skipped, so repeated loads neither add duplicates nor lock
            // a level twice.
            for (int i = 0; i < _retValue; ++i)
            {
                int _id = _reader.readInt(false);
                if (!_localPlayer.mLockInfo.Contains(_id))
                {
                    _localPlayer.mLockInfo.Add(_id);
                   
                    //change level icon
                    GH_DragMap.instance.SetLock(_id, true);
                }
            }
        }

        return true;
    }

    public static bool OnApplyShopStatusResponse(byte[] bytes)
    {
        // Returns false while networking is off. Otherwise it reads the command byte, count, shop
        // type, status, cost and coins in that order, and opens the shop on the shop type when the
        // shop component exists.
        if (!GH_Application.mEnableNet)
        {
            return false;
        }

        ByteStreamReader _reader = new ByteStreamReader(bytes);

        byte commandType = _reader.readByte();

        int count = _reader.readInt(false);

        int shopType = _reader.readInt(false);
        int status = _reader.readInt(false);
        int shopCost = _reader.readInt(false);

        int playerDaibi = _reader.readInt(false);

        GameShop panelGameShop = GH_GameObject_Ref.instance.mPanelShangCheng.GetComponent<GameShop>();

        if (panelGameShop != null)
        {
            panelGameShop.ShowShop(shopType);
        }

        return true;
    }

    public static bool OnSendLevelDataResponse(byte[] bytes)
    {
        // Reads the command byte and a count and returns true, with nothing applied.
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        byte commandType = _reader.readByte();

        int count = _reader.readInt(false);
        return true;
    }
    /// <summary>
    /// Like OnSendLevelDataResponse, reads the command byte and a count and returns true without
    /// changing any state.
    /// </summary>
    public static bool OnMobilePayFlagResponse(byte[] bytes)
    {
        ByteStreamReader _reader = new ByteStreamReader(bytes);

        byte commandType = _reader.readByte();

        int count = _reader.readInt(false);
        return true;
    }
}
