/*
 * Simulates a game server inside the client. Each handler takes a request byte array, skips its
 * first two bytes and reads its fields. It then reads or changes state on the GH_ServerPlayer
 * singleton, such as tokens (daibi), life, items, level records and level-lock progress. Finally
 * it builds a reply whose first byte is an S2C protocol id and hands it to
 * GH_LocalServerSimulate.PostMessage. Init must run before any dispatch, because the handler table
 * stays empty until it does. Every return of false happens before a reply is posted, so the client
 * hears nothing back for rejected requests.
 */
using System;
using System.Collections.Generic;
using ZenleDor;
using UnityEngine;

// 本地服务器模拟消息处理
public class GH_LocalServerSimulateProcess
{
	/// <summary>
	/// Handler signature: receives the whole request buffer and returns false when the request is
	/// rejected.
	/// </summary>
	public delegate bool Func(byte[] bytes);
	
	/// <summary>
	/// Dispatch table indexed by protocol id, sized to ID_MAX so every enum value below it has a
	/// slot. Slots stay null until Init runs.
	/// </summary>
	public static Func[] func = new Func[((int)EnumServerProtocol.ID_MAX)];  // 函数
	
	/// <summary>
	/// Fills the table with +=, which appends to a multicast delegate. Calling Init a second time
	/// would register each handler twice, so it would run twice per dispatch.
	/// </summary>
	public static void Init()
	{
		// Slots are keyed by the S2C ids, which are the same ids each handler writes as the first
		// byte of its reply.
		func[(int)EnumServerProtocol.ID_S2C_LOGIN_CMD] += OnLogin ;
		func[(int)EnumServerProtocol.ID_S2C_LEVEL_ENTER_CMD] += OnLevelEnter ;
		func[(int)EnumServerProtocol.ID_S2C_LEVEL_FINISHED_CMD] += OnLevelFinished ;
		func[(int)EnumServerProtocol.ID_S2C_ITEM_BUY_CMD] += OnItemBuy ;
		func[(int)EnumServerProtocol.ID_S2C_ITEM_USE_CMD] += OnItemUse ;
		func[(int)EnumServerProtocol.ID_S2C_ITEM_INFO_APPLY_CMD] += OnItemInfoApply ;
		func[(int)EnumServerProtocol.ID_S2C_LIFE_RECOVER_CMD] += OnLifeRecover ;
		func[(int)EnumServerProtocol.ID_S2C_PURCHASE_CMD] += OnPurchase ;
		func[(int)EnumServerProtocol.ID_S2C_APPLY_PAYMENT_CMD] += OnApplyPayment ;
		func[(int)EnumServerProtocol.ID_S2C_SHIP_GOODS_CMD] += OnShipGoods ;
		func[(int)EnumServerProtocol.ID_S2C_APPLY_BONUS_CMD] += OnBonusInfo ;
		func[(int)EnumServerProtocol.ID_S2C_APPLY_LEVEL_LOCK_CMD] += OnApplyLevelLock ;		
		func[(int)EnumServerProtocol.ID_S2C_NEWBIE_FINISHED_CMD] += OnNewbieFinished ;
		func[(int)EnumServerProtocol.ID_S2C_APPLY_SHOP_CHANGEWAN_LEFT_TIME_CMD] += OnApplyShopStatusInfo ;
	}
	
	/// <summary>
	/// Builds the full login snapshot from the server player and ignores the request bytes. The
	/// field order written here is the wire layout the client must read back: scalars, packed
	/// status, today's buy counts, a level section, then an item section.
	/// </summary>
	public static bool OnLogin(byte[] bytes)
	{
		GH_ServerPlayer sp = GH_ServerPlayer.Instance();
		
		bool asc = false;
        ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_LOGIN_CMD);        
        
        // The uid is always sent as 0.
        int uid = 0;
        sw.writeInt(uid, asc);
        int remoteMaxLevelID = sp.currentLevelId;
        sw.writeInt(remoteMaxLevelID, asc);
        int daibi = sp.daibi;
        sw.writeInt(daibi, asc);
        int life = sp.life;
        sw.writeInt(life, asc);
        int totalStar = sp.totalStar;
        sw.writeInt(totalStar, asc);
        int dalata = sp.nextRefreshDelta;
		sw.writeInt(dalata, asc);  
		int currentNewbieLevel = sp.currentNewbieLevel;
        sw.writeInt(currentNewbieLevel, asc);
        
        // 转盘信息
        int tmpStorge = 0;
        sw.writeInt(tmpStorge, asc);
        
        // 奖励状态
        int nowAward = 0;
        sw.writeInt(nowAward, asc);
        
        // 转盘次数
        int turnStopTimes = 0;
        sw.writeInt(turnStopTimes, asc);
        
        // 总体状态
        int wheelStatus = GH_ServerPlayer.Instance().whellStatus;
        int awardStatus = GH_ServerPlayer.Instance().awardStatus;
        int loginStatus = GH_ServerPlayer.Instance().loginStatus;
        
        // Packs three flags into one int as login in bit 2, award in bit 1 and wheel in bit 0. For
        // example, login 1, award 0 and wheel 1 gives 1, then 2, then 2, then 4, then 5 (binary
        // 101). Each status must be 0 or 1, because a larger value would carry into the
        // neighbouring flag's bit.
        int statusBits = 0;
        statusBits += loginStatus;  
        statusBits <<= 1;
        statusBits += awardStatus;
        statusBits <<= 1;
        statusBits += wheelStatus;
        sw.writeInt(statusBits, asc);
        
        int currentMaxLife = GH_ServerPlayer.Instance().maxLife;
        sw.writeInt(currentMaxLife, asc);
        
        // Today's purchase counts for items 8013, 8010 and 8000, in the same order as
        // OnApplyShopStatusInfo writes them.
        int item8013BuyCount = sp.GetItemBuyCountToday(8013);
        sw.writeInt(item8013BuyCount, asc);
        int item8010BuyCount = sp.GetItemBuyCountToday(8010);
        sw.writeInt(item8010BuyCount, asc);
        int item8000BuyCount = sp.GetItemBuyCountToday(8000);
        sw.writeInt(item8000BuyCount, asc);
        
        // 关卡头
        byte levelVer = 0;
        sw.writeByte(levelVer);
        byte levelCfg = 0;
        sw.writeByte(levelCfg);
		
        // 关卡
	    int levelNum = sp.currentLevelId;
        sw.writeInt(levelNum, asc);  
        short levelExtend = (short)0;
        sw.writeShort(levelExtend, asc);  
		        
        int levelID = 1;
        int maxScore = 0;
        int maxStar = 0;
        
        GH_SP_LevelInfo sp_levelInfo = null;
        
        for(int i = 0; i < levelNum; ++i)    // 发送所有已经开启的关卡数据
        {
            // A level with no stored record is still sent, with score and stars of 0, so the count
            // written above always matches the number of triples.
            if(sp.GetLevelInfo(levelID, ref sp_levelInfo))
            {
                maxScore = sp_levelInfo.mMaxScore;
                maxStar = sp_levelInfo.mStarCount;
            }
            else
            {
                maxScore = 0;
                maxStar = 0;
            }   
            
            sw.writeInt(levelID, asc);
	        sw.writeInt(maxScore, asc);
	        sw.writeInt(maxStar, asc);  
	        
	        ++levelID;
        }
        
        // 物品头
        levelVer = 0;
        sw.writeByte(levelVer);
        levelCfg = 0;
        sw.writeByte(levelCfg);
        
        List<GH_SP_ItemInfo> itemList = sp.GetAllItem();
        levelNum = itemList.Count;   
        sw.writeInt(levelNum, asc);  
        levelExtend = (short)0;
        sw.writeShort(levelExtend, asc); 
        
        // 物品
        for(int i = 0, num = itemList.Count; i < num; ++i)
        {
            sw.writeInt(itemList[i].mItemId, asc);
            sw.writeInt(itemList[i].mItemCount, asc);  
        }
		
		var buff = sw.getBuffer();
		GH_LocalServerSimulate.PostMessage(buff);    
	 
		return true;
	}
	
	/// <summary>
	/// Entering a level costs 3 life. The request body is not read.
	/// </summary>
	public static bool OnLevelEnter(byte[] bytes)
	{
        bool asc = false;
	    GH_ServerPlayer sp = GH_ServerPlayer.Instance();
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_LEVEL_ENTER_CMD);
    
        // If life is below 3, the result is -2 and life is left alone. Otherwise life is deducted.
        // For example, life 5 gives result 1 and life 2, while life 2 gives result -2 and life
        // stays 2.
        int result = 1;
        if(sp.life < 3)
        {
            result = -2;
        }
        else
        {
            sp.life -= 3;
        }
        sw.writeInt(result, asc);  
        // The activity flag is always 0 and the entry total is always 1.
        int effectActivity = 0;
        sw.writeInt(effectActivity, asc);  
        int life = sp.life;
        sw.writeInt(life, asc);  
        // The reply carries life after any deduction, plus the refresh delta unchanged.
        int nextLifeDelta = sp.nextRefreshDelta;
        sw.writeInt(nextLifeDelta, asc);  
        int totalEnter = 1;
        sw.writeInt(totalEnter, asc);   
        
        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   
		
		return true;
	}
	
	/// <summary>
	/// Handles the score-bonus offer after a level. Status 1 quotes two boost options, and status 2
	/// applies the second one. Any other status gets a reply holding only the status.
	/// </summary>
	public static bool OnBonusInfo(byte[] bytes)
	{
		GH_ServerPlayer sp = GH_ServerPlayer.Instance();
        bool asc = false;
	    
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    
	    // Request body: status, level id, score.
	    int bonusStatus = sr.readInt(false);
	    int levelId = sr.readInt(false);
	    int score = sr.readInt(false);
	    
	    
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_APPLY_BONUS_CMD);
        
        sw.writeInt(bonusStatus, asc);  
        switch(bonusStatus)
        {
        	case 1:
        	{
        		// UnityEngine.Random.Range with ints excludes the upper bound, so the +1 makes the
        		// first rate uniform over start1 through end1 inclusive.
        		int bonusCost = GH_ServerConfig.mASCost1;
        		int appreciatedRate1 = UnityEngine.Random.Range(GH_ServerConfig.mASRateStart1, GH_ServerConfig.mASRateEnd1 + 1);
        		int bonus2Cost = GH_ServerConfig.mASCost2;
        		int appreciatedRate2 = 0;
        		
        		// range is 0 to 3. Three of four outcomes draw the second rate from the lower
        		// half, start2 to the midpoint. One in four draws from the upper half, midpoint to
        		// end2. For example, start2 10 and end2 30 give a midpoint of 20, so the halves
        		// are 10 to 20 and 20 to 30.
        		int range = UnityEngine.Random.Range(0, 4);

        		if(range != 0)
        		{
        			 appreciatedRate2 = UnityEngine.Random.Range(GH_ServerConfig.mASRateStart2, (GH_ServerConfig.mASRateStart2 + GH_ServerConfig.mASRateEnd2) / 2 + 1);
        		}
        		else
        		{
        			appreciatedRate2 = UnityEngine.Random.Range((GH_ServerConfig.mASRateStart2 + GH_ServerConfig.mASRateEnd2) / 2, GH_ServerConfig.mASRateEnd2 + 1);
        		}
        		
                // The drawn rates are kept in statics so that a later status 2 request can pay out
                // using mLastASRate2. Status 2 therefore depends on a status 1 offer having been
                // made first.
                GH_ServerPlayer.mLastASRate1 = appreciatedRate1;
                GH_ServerPlayer.mLastASRate2 = appreciatedRate2;
        		
        		// Stars are computed for the raw score and for the score boosted by each rate,
        		// truncated to int. For example, score 1000 at rate 15 becomes 1150 before the
        		// star lookup.
        		int normalAS = GH_ServerPlayer.GetStarCount(levelId, score);
				int mediumAS = GH_ServerPlayer.GetStarCount(levelId, (int)(score * (1 + appreciatedRate1 * 0.01f)));
				int adsAS = GH_ServerPlayer.GetStarCount(levelId, (int)(score * (1 + appreciatedRate2 * 0.01f)));
				
				// Status 1 reply order: cost1, rate1, cost2, rate2, then stars for normal, medium
				// and ads.
				sw.writeInt(bonusCost, asc);  
				sw.writeInt(appreciatedRate1, asc);  
				sw.writeInt(bonus2Cost, asc);  
				sw.writeInt(appreciatedRate2, asc);  
				
				sw.writeInt(normalAS, asc);  
				sw.writeInt(mediumAS, asc);  
				sw.writeInt(adsAS, asc);  
				
        	}
        	break;
        	case 2:
        	{
				// Consumes one shuangbei item when the player holds any, and reports 1 for used or
				// -1 for none held.
				int itemUseSuccess = -1;
				int rightAwardCount = 0;
	            GH_SP_ItemInfo sp_itemInfo = null;
	            sp.GetItemInfo((int)EnumItemType.shuangbei, ref sp_itemInfo);
	            if(sp_itemInfo.mItemCount > 0)
	            {
	                sp_itemInfo.mItemCount -= 1;
	                sp.SetItemCount((int)EnumItemType.shuangbei, sp_itemInfo.mItemCount);
	                itemUseSuccess = 1;
	            }
	            
	            // The payout is score times the stored second rate percent, computed whether or
	            // not an item was used. For example, score 1000 at rate 20 gives 200.
	            rightAwardCount = (int)(score * (GH_ServerPlayer.mLastASRate2 * 0.01f));
        		
				sw.writeInt(itemUseSuccess, asc);  
				sw.writeInt(rightAwardCount, asc);   
        	}  
        	break;
        }

        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   
		
		return true;
	}
	
	/// <summary>
	/// Settles a finished level: updates best score and stars, grants tokens and life, and may
	/// advance the unlocked level.
	/// </summary>
	public static bool OnLevelFinished(byte[] bytes)
	{
	    // Request body after the two skipped bytes: result, level id, score, time spent,
	    // eliminate-all flag, steps. Only result, level id and score are used.
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    int result = sr.readInt(false);
	    int levelId = sr.readInt(false);
	    int score = sr.readInt(false);
	    int timeSpent = sr.readInt(false);
	    int eliminateAll = sr.readInt(false);
	    int step = sr.readInt(false);
        // 判断关卡是否合法
        GH_GameDropLevelConfig dlc = GH_GameStageDropDriver.instance.GetDropLevelConfig();
        // Unknown level ids and non-success results are rejected before any state changes, and no
        // reply is sent.
        if (!dlc.IsLevelExistByID(levelId))
        {
            return false;
        }
	    if(result != 1)
	    {
	        return false;
	    }
        bool asc = false;
        
        GH_ServerPlayer sp = GH_ServerPlayer.Instance();
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_LEVEL_FINISHED_CMD);
        
       // 计算星级和分数
        int maxScore = 0;
        GH_SP_LevelInfo sp_levelInfo = null;
	    // With an existing record, the stored best is raised only when the new score beats it. A
	    // first clear stores the score and reports it as the best.
	    if(sp.GetLevelInfo(levelId, ref sp_levelInfo))
	    {
	        if(score > sp_levelInfo.mMaxScore)
	        {
	            sp.SetLevelMaxScore(levelId, score);
	        }
	        maxScore = sp_levelInfo.mMaxScore;
	    }
	    else
	    {
	        maxScore = score;
	        sp.SetLevelMaxScore(levelId, score);
	    }
	    
        result = 1;
        int current_score = score;
        int star = 0;
        int token = 0;
        int life = 0;
	    // isFirstHighScore is always sent as 1. isFirstComplete starts as 1 and drops to 0 only
	    // when the earned star count is below the stored count.
	    int isFirstComplete = 1;
	    int isFirstHighScore = 1;
	    
	    // Star count comes from the score. The token and life rewards are both looked up from that
	    // star count.
	    star = GH_ServerPlayer.GetStarCount(levelId, score);
	    token = GH_ServerPlayer.GetAddToken(levelId, star);  
	    life = GH_ServerPlayer.GetAddLife(levelId, star); 
        // The stars are saved before the first-completion check, so that check reads the record
        // after this update.
        sp.SetLevelStar(levelId, star);
        
        // 判断是否为第一次获得星级
        if(sp.GetLevelInfo(levelId, ref sp_levelInfo))
        {
            if(star < sp_levelInfo.mStarCount)
            {
                isFirstComplete = 0;
            }
        }
        
        sw.writeInt(result, asc);  
        sw.writeInt(isFirstHighScore, asc);  
        sw.writeInt(isFirstComplete, asc);  
        sw.writeInt(maxScore, asc);  
        sw.writeInt(current_score, asc);  
        sw.writeInt(star, asc);  
        // Tokens and life are added to the player before the totals are written. The token and
        // life entries that follow are the reward amounts, not the new totals.
        sp.daibi += token; 
        sw.writeInt(token, asc);  
        sp.life += life;
        int currentLife = sp.life;
        sw.writeInt(currentLife, asc);  
        int totalStar = sp.totalStar;
        sw.writeInt(totalStar, asc);  
        // Finishing the level that equals the local player's max level unlocks the next one and
        // moves the server's current level along with it. For example, with a max of 5, finishing
        // level 5 gives 6, while finishing level 3 leaves 5.
        int nextLevelId = GH_LocalPlayer.Instance().maxLevelID;
        if(levelId == nextLevelId)
        {
            GH_LocalPlayer.Instance().maxLevelID = levelId + 1;
            nextLevelId = GH_LocalPlayer.Instance().maxLevelID;
            sp.currentLevelId = nextLevelId;
        }
        // Remaining reply order: next level id, life reward, token total, shuangbei count.
        sw.writeInt(nextLevelId, asc);  
        sw.writeInt(life, asc);   
        int currentTokenCount = sp.daibi;
        sw.writeInt(currentTokenCount, asc);   
        
        int shuangbeiCount = 0;
        GH_SP_ItemInfo shuangbeiItem = null;
        sp.GetItemInfo((int)EnumItemType.shuangbei, ref shuangbeiItem);
        shuangbeiCount = shuangbeiItem.mItemCount;
        sw.writeInt(shuangbeiCount, asc);   
        
        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   
        
		return true;
	}
	
	/// <summary>
	/// Buys shop items with tokens. Single items and three bundle or pass ids (8500 to 8502) are
	/// handled, and any other id is rejected with no reply.
	/// </summary>
	public static bool OnItemBuy(byte[] bytes)
	{
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    
        bool asc = false;
        
        GH_ServerPlayer sp = GH_ServerPlayer.Instance();
	    int itemType = sr.readInt(false); 
	    int count = sr.readInt(false);    
	    // A count of zero or less is rejected before any lookup or charge.
	    if(count <= 0)
	    {
	        return false;
	    }
        int totalCost = 0;
        int perCost = 0;
	    int result = 0;
	    int reasonCode = 0;
	    int perCount = 0;
	    
	     GH_SP_ItemInfo sp_itemInfo = null;
	    switch(itemType)
	    {
	        case 8000:              
	        case 8001:  
	        case 8002:  
	        case 8003:  
	        case 8004:  
	        case 8005:  
	        case 8010:  
	        case 8011:  
	        case 8012:              
	        case 8013:  
	        {
	       		// The unit price is the shop's BluePrice, parsed with int.Parse, which throws on a
	       		// non-numeric value. The total is the unit price times the count.
	       		perCost = int.Parse(GameShopReadData.GetAllShop(itemType.ToString(), "BluePrice"));
	            totalCost = perCost * count;
	            
	            if(sp.daibi >= totalCost)
	            {
	            	// Every single item grants one unit per purchased unit.
	            	switch(itemType)
	                {
	                    case 8000:
	                        perCount = 1;
	                        break;
	                    case 8001:
	                        perCount = 1;
	                        break;
	                    case 8002:
	                        perCount = 1;
	                        break;
	                   case 8003:              
	                        perCount = 1;
	                        break;
	                    case 8004:  
	                        perCount = 1;
	                        break;
	                    case 8005:  
	                        perCount = 1;
	                        break;
	                    case 8010:  
	                        perCount = 1;
	                        break;
	                    case 8011:  
	                        perCount = 1;
	                        break;
	                    case 8012:  
	                        perCount = 1;
	                        break;
	                    case 8013:              
	                        perCount = 1;
	                        break;
	                } 
	                        
	                // If the player has no record for the item, the request is rejected without
	                // charging. On success, today's buy count rises by the purchased count.
	                if(sp.GetItemInfo(itemType, ref sp_itemInfo))
	                {
	                    sp.daibi -= totalCost;
	                    sp.SetItemCount(itemType, sp_itemInfo.mItemCount + count * perCount);
	                    result = 1;
	                    GH_ServerPlayer.Instance().AddItemBuyCountToday(itemType, count);
	                }
	                else
	                {
	                    return false;
	                }
	            }
	            else
	            {
	                // Too few tokens gives -2. A reply is still sent, but it leaves out the bag
	                // listing.
	                result = -2;
	            }
	        }
	        	break;
	       case 8500:
	        {
	            // The pass cannot be bought again until the UnixTime difference since changWanTime
	            // reaches 864000. Until then the request is rejected with no reply.
	            if(GH_ServerPlayer.Instance().UnixTime() - GH_ServerPlayer.Instance().changWanTime < 864000f)
	            {
	                return false;
	            }
	       		perCost = int.Parse(GameShopReadData.GetAllShop(itemType.ToString(), "BluePrice"));
	            totalCost = perCost * count;
	            if(sp.daibi >= totalCost)
	            {
	                sp.daibi -= totalCost;
	                // Buying the pass sets the life box, stamps the purchase time, refills life to
	                // max and adds 2 of item 8012 per unit.
	                GH_LifeEX.Instance().mLifeBoxLife = 10;
	                GH_LifeEX.Instance().mLifeBoxTime = 864000;
	                sp.changWanTime = sp.UnixTime();
	                sp.life = sp.maxLife;
	                sp.GetItemInfo(8012, ref sp_itemInfo);
	                sp.SetItemCount(8012, sp_itemInfo.mItemCount + 2 * count);
	                
	                result = 1;
	            }
	            else
	            {
	                result = -2;
	            }
	        }
	       		break;
	        case 8501:
	        {
	       		perCost = int.Parse(GameShopReadData.GetAllShop(itemType.ToString(), "BluePrice"));
	            totalCost = perCost * count;
	            if(sp.daibi >= totalCost)
	            {
	                sp.daibi -= totalCost;
	                // Bundle 8501 adds 3 per unit of items 8005, 8010, 8000 and 8004. For example,
	                // count 2 adds 6 of each.
	                sp.GetItemInfo(8005, ref sp_itemInfo);
	                sp.SetItemCount(8005, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8010, ref sp_itemInfo);
	                sp.SetItemCount(8010, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8000, ref sp_itemInfo);
	                sp.SetItemCount(8000, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8004, ref sp_itemInfo);
	                sp.SetItemCount(8004, sp_itemInfo.mItemCount + 3 * count);
	                result = 1;
	            }
	            else
	            {
	                result = -2;
	            }
	        }
	       		break;
	        case 8502:
	        {
	       		perCost = int.Parse(GameShopReadData.GetAllShop(itemType.ToString(), "BluePrice"));
	            totalCost = perCost * count;
	            if(sp.daibi >= totalCost)
	            {
	                sp.daibi -= totalCost;
	                // Bundle 8502 adds 3 per unit of items 8002, 8001, 8000 and 8003.
	                sp.GetItemInfo(8002, ref sp_itemInfo);
	                sp.SetItemCount(8002, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8001, ref sp_itemInfo);
	                sp.SetItemCount(8001, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8000, ref sp_itemInfo);
	                sp.SetItemCount(8000, sp_itemInfo.mItemCount + 3 * count);
	                
	                sp.GetItemInfo(8003, ref sp_itemInfo);
	                sp.SetItemCount(8003, sp_itemInfo.mItemCount + 3 * count);
	                result = 1;
	            }
	            else
	            {
	                result = -2;
	            }
	        }
	       		break;
	        default:
	            return false;
	    }
	    
	    
		// Reply order: result, tokens, max life, life, bag size, item id, today's buy count, then
		// id and count pairs. The bag size is written even on failure, but the pairs follow only
		// when the result is 1, so the client must check the result before reading them.
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_ITEM_BUY_CMD);
        sw.writeInt(result, false);  
        int currentTokenCount = sp.daibi;
        sw.writeInt(currentTokenCount, false);  
        int maxLife = sp.maxLife;
        sw.writeInt(maxLife, false);   
        int life = sp.life;
        sw.writeInt(life, false);   
        
        List<GH_SP_ItemInfo> bagItem = GH_ServerPlayer.Instance().GetAllItem();
        int length = bagItem.Count;
        sw.writeInt(length, false);   
       	sw.writeInt(itemType, false);   
       	int todayCount = GH_ServerPlayer.Instance().GetItemBuyCountToday(itemType);
       	sw.writeInt(todayCount, false);   
       	
        if(result == 1)
        {
            for(int i = 0 ; i < length; ++i) 
            {
                sw.writeInt(bagItem[i].mItemId, false);   
                sw.writeInt(bagItem[i].mItemCount, false);   
            }
        }
        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   

        return true;

	}
	
	/// <summary>
	/// Consumes items from the bag. Requests with a count of zero or less, or with more than the
	/// player holds, are not fulfilled.
	/// </summary>
	public static bool OnItemUse(byte[] bytes)
	{
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
        bool asc = false;
        
        GH_ServerPlayer sp = GH_ServerPlayer.Instance();
	    int itemType = sr.readInt(false);  
	    int itemUseCount = sr.readInt(false);     
	    if(itemUseCount <= 0)
	    {
	        return false;
	    }
	    int result = 0;  
	    int itemLeft = 0;
	    GH_SP_ItemInfo itemInfo = null;
	    

	    // Success needs both a stored record and enough units. Otherwise result and itemLeft stay
	    // 0.
	    if(sp.GetItemInfo(itemType, ref itemInfo) 
	        && itemInfo.mItemCount >= itemUseCount)
	    {
	        result = 1;
	        switch(itemType)
	        {
	            // Item 8012 refills life to max. When life is already full, the result becomes 0
	            // and nothing is consumed.
	            case 8012:
	                if(sp.life < sp.maxLife)
	                {
	                    sp.life = sp.maxLife;
	                }else
	                {
	                    result = 0;
	                }
	                break;
	            // Item 8013 adds 6 life. This handler does not clamp it to max life.
	            case 8013:
	                sp.life += 6;
	                break;
	                
	        }
	        // Unlisted item types still succeed and are deducted without any other effect. For
	        // example, holding 3 and using 1 leaves 2.
	        if(result > 0)
	        {
	            itemLeft = itemInfo.mItemCount - itemUseCount;
	            sp.SetItemCount(itemType, itemLeft);
	        }
	    }
	    
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_ITEM_USE_CMD);
        sw.writeInt(result, asc);  
        sw.writeInt(itemType, asc);  
        // On failure itemLeft is sent as 0, not as the real count held.
        sw.writeInt(itemLeft, asc);  
        int currentTokenCount = sp.daibi;
        sw.writeInt(currentTokenCount, asc); 
        int currentLife = sp.life;
        sw.writeInt(currentLife, asc); 
        int currentMaxLife = sp.maxLife;
        sw.writeInt(currentMaxLife, asc); 

        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   
		
		return true;
	}
	
	/// <summary>
	/// Answers a price query with the item id and its shop BluePrice.
	/// </summary>
	public static bool OnItemInfoApply(byte[] bytes)
	{	    
        bool asc = false;
        
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    int itemId = sr.readInt(false); 
	    
        int cost = 0;
        // A price that TryParse cannot read rejects the request with no reply.
        if(!Int32.TryParse(GameShopReadData.GetAllShop(itemId.ToString(), "BluePrice"), out cost))
        {
            return false;
        }
	    
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_ITEM_INFO_APPLY_CMD);        
        sw.writeInt(itemId, asc);  
        sw.writeInt(cost, asc);   
        
        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);   
        
        return true;
	}
	
	/// <summary>
	/// Reports current life and the time to the next refresh. The request is not read and life is
	/// not changed here.
	/// </summary>
	public static bool OnLifeRecover(byte[] bytes)
	{
		GH_ServerPlayer sp = GH_ServerPlayer.Instance();
        bool asc = false;
        
		ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_LIFE_RECOVER_CMD);        
        int life = sp.life;
        sw.writeInt(life, asc);  
        
        int nextLifeDelta = sp.nextRefreshDelta;
        sw.writeInt(nextLifeDelta, asc);  
        
        var buff = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff);  
		
		return true;
	}
	
	//发送购买心和步数消息
    public static bool OnPurchase(byte[] bytes)
    {
        // Request body after the two skipped bytes: an op-type byte, subtype, total price and add
        // count.
        GH_ServerPlayer sp = GH_ServerPlayer.Instance();
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    int type = sr.readByte();
	    int subType = sr.readInt(false); 
	    int totalPrice = sr.readInt(false);
	    int addCount = sr.readInt(false);
        int delta = 0;
	    int status = 0;
	    int extend = 0;
	    bool asc = false;
        switch ((EnumPurchaseOpType)type)
        {
            // The query op returns price tables and changes no state.
            case EnumPurchaseOpType.CMD_PURCHASE_BUY_INFO_C2S:      // 查询
                switch ((EnumPurchaseInfoType)subType)
                {
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_MOVE:   // 步数
                    	{
							ZenleDor.ByteStreamWriter sw1 = new ZenleDor.ByteStreamWriter();
							// Move query: status 4, then four tiers, each written as count, token
							// cost and a 0.
							status = 4;
					        sw1.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
					        sw1.writeByte((sbyte)type);
					        sw1.writeInt(subType, asc);  
					        sw1.writeInt(status, asc);  
					        sw1.writeInt(delta, asc);  
					        sw1.writeInt(extend, asc);  
					        
					        sw1.writeInt(GH_ServerConfig.mTokenCount1, asc);  
					        sw1.writeInt(GH_ServerConfig.mTokenCost1, asc);  
					        sw1.writeInt(0, asc);  
					        
					        sw1.writeInt(GH_ServerConfig.mTokenCount2, asc);  
					        sw1.writeInt(GH_ServerConfig.mTokenCost2, asc);  
					        sw1.writeInt(0, asc);  
					        
					        sw1.writeInt(GH_ServerConfig.mTokenCount3, asc);  
					        sw1.writeInt(GH_ServerConfig.mTokenCost3, asc);  
					        sw1.writeInt(0, asc);  
					        
					        sw1.writeInt(GH_ServerConfig.mTokenCount4, asc);  
					        sw1.writeInt(GH_ServerConfig.mTokenCost4, asc);  
					        sw1.writeInt(0, asc);  
					        
					        var buff1 = sw1.getBuffer();
					        GH_LocalServerSimulate.PostMessage(buff1);   	
                    	}
                        break;
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_LIFE:  // 心
                    	{
							ZenleDor.ByteStreamWriter sw1 = new ZenleDor.ByteStreamWriter();
							// Life query: status 1 and a single tier of 1 life at mLifeCost.
							status = 1;
					        sw1.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
					        sw1.writeByte((sbyte)type);
					        sw1.writeInt(subType, asc);  
					        sw1.writeInt(status, asc);  
					        sw1.writeInt(delta, asc);  
					        sw1.writeInt(extend, asc);  
					        
					        sw1.writeInt(1, asc);  
					        sw1.writeInt(GH_ServerConfig.mLifeCost, asc);  
					        sw1.writeInt(0, asc);  
					        
					        var buff1 = sw1.getBuffer();
					        GH_LocalServerSimulate.PostMessage(buff1);   	
                    	}
                        break;
                    default:
                        return false;
                }
                break;
            // The purchase op requires a positive price and add count from the client. For steps,
            // time and clears, the amount charged is taken from config, not from that price.
            case EnumPurchaseOpType.CMD_PURCHASE_REQ_C2S:
                if(totalPrice <= 0 || addCount <= 0)
                {
                    return false;
                }
                switch ((EnumPurchaseInfoType)subType)
                {
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_STEP:
	                    // Each successful boost purchase reuses the price field of the reply to
	                    // carry the remaining token balance. The delta is 6 for steps, 25 for time
	                    // and 2 for a clear.
	                    delta = 6;
				        if(sp.daibi >= GH_ServerConfig.mStepCost)
				        {
				            sp.daibi -= GH_ServerConfig.mStepCost;
				            totalPrice = sp.daibi;
				        }
				        else
				        {
				            // Too few tokens for a boost ends the request with no reply.
				            totalPrice = -2;
				            return false;
				        }
						ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
				        sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
				        sw.writeByte((sbyte)type);
				        sw.writeInt(subType, asc);  
				        sw.writeInt(totalPrice, asc);  
				        sw.writeInt(delta, asc);  
				        sw.writeInt(extend, asc);  
				        
				        var buff = sw.getBuffer();
				        GH_LocalServerSimulate.PostMessage(buff);      
                        break;
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_TIME:
	                    delta = 25;
				        if(sp.daibi >= GH_ServerConfig.mTimeCost)
				        {
				            sp.daibi -= GH_ServerConfig.mTimeCost;
				            totalPrice = sp.daibi;
				        }
				        else
				        {
				            totalPrice = -2;
				            return false;
				        }
				        
						ZenleDor.ByteStreamWriter sw1 = new ZenleDor.ByteStreamWriter();
				        sw1.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
				        sw1.writeByte((sbyte)type);
				        sw1.writeInt(subType, asc);  
				        sw1.writeInt(totalPrice, asc);  
				        sw1.writeInt(delta, asc);  
				        sw1.writeInt(extend, asc);  
				        
				        var buff1 = sw1.getBuffer();
				        GH_LocalServerSimulate.PostMessage(buff1);     
                        break;
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_CROSS_CLEAR:
	                    delta = 2;
				        if(sp.daibi >= GH_ServerConfig.mRowClearCost)
				        {
				            sp.daibi -= GH_ServerConfig.mRowClearCost;
				            totalPrice = sp.daibi;
				        }
				        else
				        {
				            totalPrice = -2;
				            return false;
				        }
						ZenleDor.ByteStreamWriter sw2 = new ZenleDor.ByteStreamWriter();
				        sw2.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
				        sw2.writeByte((sbyte)type);
				        sw2.writeInt(subType, asc);  
				        sw2.writeInt(totalPrice, asc);  
				        sw2.writeInt(delta, asc);  
				        sw2.writeInt(extend, asc);  
				        
				        var buff2 = sw2.getBuffer();
				        GH_LocalServerSimulate.PostMessage(buff2);     
                        break;
                    case EnumPurchaseInfoType.CMD_PURCHASE_BUY_INFO_LIFE:
                        // Life is priced per unit. For example, mLifeCost 10, count 3 and 50
                        // tokens leave 20 tokens and add 3 life, and the delta then holds the new
                        // life total.
                        if(sp.daibi >= GH_ServerConfig.mLifeCost * addCount)
                        {
                            sp.daibi -= GH_ServerConfig.mLifeCost * addCount;
				            totalPrice = sp.daibi;
				            sp.life += addCount;
				            delta = sp.life;
                        }
                        else
                        {
				            // Unlike the boosts, a failed life purchase still replies, with -2 in
				            // the price field and a delta of 0.
				            totalPrice = -2;
                        }
						ZenleDor.ByteStreamWriter sw3 = new ZenleDor.ByteStreamWriter();
				        sw3.writeByte((sbyte)EnumServerProtocol.ID_S2C_PURCHASE_CMD);
				        sw3.writeByte((sbyte)type);
				        sw3.writeInt(subType, asc);  
				        sw3.writeInt(totalPrice, asc);  
				        sw3.writeInt(delta, asc);  
				        sw3.writeInt(extend, asc);  
				        
				        var buff3 = sw3.getBuffer();
				        GH_LocalServerSimulate.PostMessage(buff3);     
                        break;
                }
                break;
            default:
                return false;
        }
        return true;
    }
    
    /// <summary>
    /// Parses a payment request, including the three length-prefixed strings, but passes only the
    /// amount on to MobilePay.PayOrder. No reply is posted from here.
    /// </summary>
    public static bool OnApplyPayment(byte[] bytes)
	{
		ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
		sr.readByte();
		sr.readByte();
        // The uid is read as a short and widened to int.
        int uid  = sr.readShort(false);
        int id = sr.readInt(false);
        byte goodsType = sr.readByte();
        byte subType = sr.readByte();
        int amount = sr.readInt(false);
        int status = sr.readInt(false);
        byte nameLen = sr.readByte();
        byte priceLen = sr.readByte();
        byte orderIdLen = sr.readByte();
        string goodsName = sr.readString(nameLen, false);
        string price = sr.readString(priceLen, false);
        string orderId = sr.readString(orderIdLen, false);
        MobilePay.PayOrder(amount);
        return true;
    }
    
    /// <summary>
    /// Accepts goods-shipping messages without reading them or replying.
    /// </summary>
    public static bool OnShipGoods(byte[] bytes)
	{
        return true;
    }
	
	/// <summary>
	/// Handles level locks through three ops: query the lock on the current level, try to unlock
	/// it, or list every level that is still locked.
	/// </summary>
	public static bool OnApplyLevelLock(byte[] bytes)
	{
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    int type = sr.readInt(false); 
	    int unLockType = sr.readInt(false); 
	    ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
	    sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_APPLY_LEVEL_LOCK_CMD);
	    GH_ServerPlayer sp = GH_ServerPlayer.Instance();
	    
	    bool asc = false;
	    int nextShowLevel = 0;
	    switch(type)
	    {
	        case (int)emLockLevelOp.lho_applyInfo:
	        {
	            // Looks up the first lock rule matching the current level. li is read only when a
	            // match was found, because after a loop with no match it holds the last entry, or
	            // null for an empty list.
	            int currentTryLevel = sp.currentLevelId;
	            LockInfo li = null;
	            for(int i = 0, num = GH_ServerConfig.mLockInfoList.Count; i < num; ++i)
	            {
	                li = GH_ServerConfig.mLockInfoList[i];
	                if(li.levelId == currentTryLevel)
	                {
	                    nextShowLevel = 1;
	                    break;
	                }
	            }
	            sw.writeInt(type, asc); 
	            sw.writeInt(nextShowLevel, asc); 
	            if(nextShowLevel == 1)
	            {
	                // The remaining wait is focusDelta minus the elapsed time, floored at 0 once
	                // the elapsed time exceeds focusDelta. For example, focusDelta 3600 and 1000
	                // elapsed give 2600. When lastZasuoTime is 0, the elapsed time is the full
	                // current UnixTime value.
	                int timeDelta = sp.UnixTime() - sp.lastZasuoTime;
                    if(timeDelta > li.focusDelta)
	                {
	                    timeDelta = 0;
	                }else
	                {
	                    timeDelta = li.focusDelta - timeDelta;
	                }
	                // Found-rule reply: step count, remaining wait, stars needed, token cost,
	                // current step progress.
	                sw.writeInt(li.focusCount, asc); 
	                sw.writeInt(timeDelta, asc); 
	                sw.writeInt(li.needStar, asc); 
	                sw.writeInt(li.costToken, asc);
	                sw.writeInt(sp.currentZasuoCount, asc);
	            }
	            var buff = sw.getBuffer();
	            GH_LocalServerSimulate.PostMessage(buff); 
	        }
	            break;
	        case (int)emLockLevelOp.lho_opLifeUnlock:
	        {
	            int currentTryLevel = sp.currentLevelId;
	            nextShowLevel = 0;
	            LockInfo li = null;
	            for(int i = 0, num = GH_ServerConfig.mLockInfoList.Count; i < num; ++i)
	            {
	                li = GH_ServerConfig.mLockInfoList[i];
	                if(li.levelId == currentTryLevel)
	                {
	                    nextShowLevel = 1;
	                    break;
	                }
	            }
	            int needToken = 0;
	            int needCount = 0;
	            if(nextShowLevel == 1)
	            {
		            switch(unLockType)
		            {
		                // A step-by-step unlock advances only after the wait has passed. Each step
		                // before the last stamps the time and reports the wait in needToken with
		                // progress in needCount. Reaching focusCount unlocks the level and resets
		                // the progress. For example, with focusCount 3, calls 1 and 2 report 1 and
		                // 2, and call 3 unlocks.
		                case (int)emLockLevelInfo.li_unlockOp:
		                    if(sp.UnixTime() - sp.lastZasuoTime >= li.focusDelta)
		                    {
		                        sp.currentZasuoCount++;	
		                        if(sp.currentZasuoCount > li.focusCount)
		                        {
					                sp.lastZasuoTime = 0;
		                            sp.SetLevelUnLock(currentTryLevel);
		                            sp.currentZasuoCount = 0;
		                        }
		                        else if(sp.currentZasuoCount == li.focusCount)
		                        {
					                sp.lastZasuoTime = 0;
		                            needToken = 0;
		                            needCount = sp.currentZasuoCount;
		                            sp.SetLevelUnLock(currentTryLevel);
		                            sp.currentZasuoCount = 0;
		                        }
		                        else
		                        {
		                            sp.lastZasuoTime = sp.UnixTime();
		                            needToken = li.focusDelta;
		                            needCount = sp.currentZasuoCount;
		                        }
		                    }
		                    else
		                    {
		                        // Calling again before the wait is over reports 0 and leaves the
		                        // progress unchanged.
		                        nextShowLevel = 0;
		                    }
		                    break;
		                case (int)emLockLevelInfo.li_platformUnlock:
		                    // Star unlock succeeds when the total stars reach needStar, and it
		                    // clears step progress and the wait stamp.
		                    if(sp.totalStar < li.needStar)
		                    {
		                        nextShowLevel = 0;
		                    }
		                    else
		                    {
                                sp.SetLevelUnLock(currentTryLevel);
                                sp.currentZasuoCount = 0;
		                    }
				            if(nextShowLevel > 0)
				            {
				                sp.lastZasuoTime = 0;
				            }
		                    break;
		                case (int)emLockLevelInfo.li_jinDouUnlock:
		                    // Token unlock charges costToken. needToken then reports the token
		                    // balance, whether or not the charge went through.
		                    if(sp.daibi >= li.costToken)
		                    {
								sp.daibi -= li.costToken;
                                sp.SetLevelUnLock(currentTryLevel);
                                sp.currentZasuoCount = 0;
		                    }
		                    else
		                    {
		                        nextShowLevel = 0;
		                    }
		                    needToken = sp.daibi;
				            if(nextShowLevel > 0)
				            {
				                sp.lastZasuoTime = 0;
				            }
		                    break;
		                // An unknown unlock method is rejected with no reply. This is checked only
		                // when a lock rule exists for the current level.
		                default:
		                    return false;
		            }
		            
		            sw.writeInt(type, asc); 
		            sw.writeInt(nextShowLevel, asc); 
		            sw.writeInt(unLockType, asc); 
		            sw.writeInt(needToken, asc); 
		            sw.writeInt(needCount, asc); 
	            }
	            else
	            {
		            // With no lock rule for the current level, the reply is only the op and 0.
		            sw.writeInt(type, asc); 
		            sw.writeInt(nextShowLevel, asc); 
	            }

	            var buff = sw.getBuffer();
	            GH_LocalServerSimulate.PostMessage(buff); 
	        }
	        break;
	        case (int)emLockLevelOp.lho_loadLockInfo:
	        {
	            // Lists the lock rules for levels above the current one, plus the current level
	            // while it is still locked. The count is written first, then the ids in list
	            // order.
	            nextShowLevel = 0;
		        sw.writeInt(type, asc); 
	            int currentTryLevel = sp.currentLevelId;
	            LockInfo li = null;  
	            for(int i = 0, num = GH_ServerConfig.mLockInfoList.Count; i < num; ++i)
	            {
	                li = GH_ServerConfig.mLockInfoList[i];
	                if(li.levelId > currentTryLevel)
	                {
	                    nextShowLevel++;
	                }
	                else if(li.levelId == currentTryLevel && 
	                        !sp.IsLevelUnLock(currentTryLevel))
	                {
	                    nextShowLevel++;
	                }
	            }
	            
	            sw.writeInt(nextShowLevel, asc); 
	            // This second pass must use exactly the same test as the counting pass, or the
	            // count sent would not match the number of ids that follow.
	            for(int i = 0, num = GH_ServerConfig.mLockInfoList.Count; i < num; ++i)
	            {
	                li = GH_ServerConfig.mLockInfoList[i];
	                if(li.levelId > currentTryLevel)
	                {
	                    sw.writeInt(li.levelId, asc); 
	                }
	                else if(li.levelId == currentTryLevel && 
	                        !sp.IsLevelUnLock(currentTryLevel))
	                {
	                    sw.writeInt(li.levelId, asc); 
	                }
	            }
	            var buff1 = sw.getBuffer();
	            GH_LocalServerSimulate.PostMessage(buff1); 
	        }
	        break;
	        default:
	            return false;
	    }
	    return true;
	}
	
	/// <summary>
	/// Stores the reported newbie level as given and always answers with result 1.
	/// </summary>
	public static bool OnNewbieFinished(byte[] bytes)
	{
		bool asc = false;
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    int newbieLevel = sr.readInt(false);
	    
        GH_ServerPlayer.Instance().currentNewbieLevel = newbieLevel;
        
	    ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
	    sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_NEWBIE_FINISHED_CMD);
	    int result = 1;
	    sw.writeInt(result, asc);  
	    
        var buff1 = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff1); 
        
        return true;
	}
	
	/// <summary>
	/// Reports how long the shop pass has left, plus today's buy counts for items 8013, 8010 and
	/// 8000. The request body is not read.
	/// </summary>
	public static bool OnApplyShopStatusInfo(byte[] bytes)
	{
        bool asc = false;
	    ZenleDor.ByteStreamReader sr = new ZenleDor.ByteStreamReader(bytes);
	    sr.readByte();
	    sr.readByte();
	    ZenleDor.ByteStreamWriter sw = new ZenleDor.ByteStreamWriter();
	    sw.writeByte((sbyte)EnumServerProtocol.ID_S2C_APPLY_SHOP_CHANGEWAN_LEFT_TIME_CMD);
	    
	    GH_ServerPlayer sp = GH_ServerPlayer.Instance();
	    // The time left is 864000 minus the elapsed time since changWanTime, floored at 0. For
	    // example, 100000 elapsed gives 764000. This matches the repurchase check in OnItemBuy,
	    // which allows a new pass once the elapsed time reaches 864000.
	    int leftSec = sp.UnixTime() - sp.changWanTime;
        if(leftSec > 864000)
        {
            leftSec = 0;
        }else
        {
            leftSec = 864000 - leftSec;
        }
	    // The first field is always 0.
	    sw.writeInt(0, asc);
	    sw.writeInt(leftSec, asc);
        int item8013BuyCount = sp.GetItemBuyCountToday(8013);
        sw.writeInt(item8013BuyCount, asc);
        int item8010BuyCount = sp.GetItemBuyCountToday(8010);
        sw.writeInt(item8010BuyCount, asc);
        int item8000BuyCount = sp.GetItemBuyCountToday(8000);
        sw.writeInt(item8000BuyCount, asc);
	    
        var buff1 = sw.getBuffer();
        GH_LocalServerSimulate.PostMessage(buff1); 
        
        return true;
	}
}
/// <summary>
/// One lock rule for the level with id levelId, read by OnApplyLevelLock from
/// GH_ServerConfig.mLockInfoList.
/// </summary>
public class LockInfo
{
    public int levelId;
    /// <summary>
    /// Number of timed unlock steps needed before the level opens.
    /// </summary>
    public int focusCount;
    /// <summary>
    /// Wait between unlock steps, compared against UnixTime differences and also returned to the
    /// client as the wait.
    /// </summary>
    public int focusDelta;
    /// <summary>
    /// Total stars needed for the star unlock.
    /// </summary>
    public int needStar;
    /// <summary>
    /// Token price of the token unlock.
    /// </summary>
    public int costToken;
}
