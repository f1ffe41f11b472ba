/// <summary>
/// Holds the game's tuning values and per-player progress, both read from disk and kept in static
/// or singleton state. GH_ServerConfig fills its static costs and the lock list from tab-separated
/// text loaded through GH_Application.LoadTXTFile. GH_ServerPlayer is a lazily created singleton.
/// Its Init copies saved values from GH_PlayerPrefs into fields and into the level and item
/// dictionaries, and its property setters and Set methods write changes back under the same keys.
/// The static reward helpers read the stored star count for a level, so they must run after Init
/// and before SetLevelStar records a new result.
/// </summary>
public class GH_ServerConfig
{
	//配置信息
	public static int mASCost1 = 0;
	public static int mASRateStart1 = 0;
	public static int mASRateEnd1 = 0;
	public static int mASCost2 = 0;
	public static int mASRateStart2 = 0;
	public static int mASRateEnd2 = 0;
	public static int mLifeCost = 0;
	public static int mTokenCount1 = 0;
	public static int mTokenCost1 = 0;
	public static int mTokenCount2 = 0;
	public static int mTokenCost2 = 0;
	public static int mTokenCount3 = 0;
	public static int mTokenCost3 = 0;
	public static int mTokenCount4 = 0;
	public static int mTokenCost4 = 0;
	public static int mStepCost = 0;
	public static int mRowClearCost = 0;
	public static int mTimeCost = 0;
	/// <summary>
	/// Filled by LoadLock with one entry per data row, in file order. ClearLock empties it first,
	/// so a reload does not append a second copy.
	/// </summary>
	public static System.Collections.Generic.List<LockInfo> mLockInfoList = new System.Collections.Generic.List<LockInfo>();
	
	
	/// <summary>
	/// Returns false when the file text is empty, with the list already cleared. Otherwise each
	/// data row becomes a LockInfo. A short row or a non-numeric cell throws from the indexer or
	/// int.Parse, leaving the rows read so far in the list.
	/// </summary>
	public static bool LoadLock(string path, string fileName)
	{
		//先清声明
		ClearLock();
		//GC清
		System.GC.Collect();
		
		string sDatas = GH_Application.LoadTXTFile(path, fileName);
		if(sDatas.Equals(string.Empty))
		{
			return false;
		}
		// Splitting on the two characters separately turns each CRLF into an empty entry between
		// lines, and the empty check below skips those.
		string[] sLines = sDatas.Split("\r\n".ToCharArray());
		string[] sValue = null;
		
		LockInfo li = null;
		// Entries 0 to 3 of the split are never read, so whatever they hold is treated as header.
		for(int i=4, iEnd=sLines.Length; i<iEnd; i++)
		{
			if(sLines[i].Equals(string.Empty))
			{
				continue;
			}
			sValue = sLines[i].Split("\t".ToCharArray());
			li = new LockInfo();
			
			li.levelId = int.Parse(sValue[0]);
			li.focusCount = int.Parse(sValue[1]);
			// Parsed with the invariant culture so a dot decimal reads the same on any device
			// locale. The value times 3600 is truncated: 1.5 gives 5400 and 0.0001 gives 0.
			float val = float.Parse(sValue[2], System.Globalization.CultureInfo.InvariantCulture);
			li.focusDelta = (int)(val * 3600);
			li.needStar = int.Parse(sValue[3]);
			li.costToken = int.Parse(sValue[4]);
			
			mLockInfoList.Add(li);
		}
		return true;
	}
	
	//读配置表
	public static bool Load(string path, string fileName)
	{
		//先清声明
		Clear();
		//GC清
		System.GC.Collect();
		
		// Reads the same layout as LoadLock and returns false on an empty file. Every data row
		// writes the same statics, so the last non-empty row wins.
		string sDatas = GH_Application.LoadTXTFile(path, fileName);
		if(sDatas.Equals(string.Empty))
		{
			return false;
		}
		string[] sLines = sDatas.Split("\r\n".ToCharArray());
		string[] sValue = null;
		for(int i=4, iEnd=sLines.Length; i<iEnd; i++)
		{
			if(sLines[i].Equals(string.Empty))
			{
				continue;
			}
			sValue = sLines[i].Split("\t".ToCharArray());
			// Columns are fixed by position. 0 to 5 are the two AS cost and rate groups, 6 the
			// life cost, and 7 to 14 four count and cost pairs (MobilePay adds the counts on token
			// purchases). 15 to 17 are the remaining costs, and a row with fewer than 18 columns
			// throws.
			mASCost1 = int.Parse(sValue[0]);
			mASRateStart1 = int.Parse(sValue[1]);
			mASRateEnd1 = int.Parse(sValue[2]);
			mASCost2 = int.Parse(sValue[3]);
			mASRateStart2 = int.Parse(sValue[4]);
			mASRateEnd2 = int.Parse(sValue[5]);
			mLifeCost = int.Parse(sValue[6]);
			mTokenCount1 = int.Parse(sValue[7]);
			mTokenCost1 = int.Parse(sValue[8]);
			mTokenCount2 = int.Parse(sValue[9]);
			mTokenCost2 = int.Parse(sValue[10]);
			mTokenCount3 = int.Parse(sValue[11]);
			mTokenCost3 = int.Parse(sValue[12]);
			mTokenCount4 = int.Parse(sValue[13]);
			mTokenCost4 = int.Parse(sValue[14]);
			mStepCost = int.Parse(sValue[15]);
			mRowClearCost = int.Parse(sValue[16]);
			mTimeCost = int.Parse(sValue[17]);
		}
		return true;
	}
	//清除
	public static void Clear()
	{
		// Only the six AS values are zeroed here; the other config statics keep their values until
		// a data row overwrites them.
		mASCost1 = 0;
		mASRateStart1 = 0;
		mASRateEnd1 = 0;
		mASCost2 = 0;
		mASRateStart2 = 0;
		mASRateEnd2 = 0;
	}
	public static void ClearLock()
	{
		mLockInfoList.Clear();
	}
}
//关卡的星数
public class GH_SP_LevelInfo
{
	public int mStarCount;
	public int mMaxScore;
}
//道具
public class GH_SP_ItemInfo
{
	public int mItemId;
	public int mItemCount;
}

//服务器的玩家离线信息
public class GH_ServerPlayer
{
	public static int mLastASRate1 = 0;
	public static int mLastASRate2 = 0;
	
	//根据分数获取相应的星数
	public static int GetStarCount(int levelId, int score)
	{
		// A level missing from the drop config gives 0 stars. Each threshold is an exclusive upper
		// bound: with star scores 1000, 2000 and 3000, a score of 1999 gives 1 and exactly 3000
		// gives 3.
		GH_GameDropLevelInfo li = null;
		GH_GameDropLevelConfig config = GH_GameStageDropDriver.instance.GetDropLevelConfig();
		int result = 0;
		if(config.GetLevelByID(levelId, ref li))
		{
			if(score < li.mTarget.mStar1Score)
			{
				result = 0;
			}
			else if(score < li.mTarget.mStar2Score)
			{
				result = 1;
			}
			else if(score < li.mTarget.mStar3Score)
			{
				result = 2;
			}
			else
			{
				result = 3;
			}
		}
		return result;
	}
	
	//根据关卡和星数返回增加点豆数
	public static int GetAddToken(int levelId, int starCount)
	{
		// The reward depends on the best star count already stored, so call this before
		// SetLevelStar; a level with no entry gives 0. Stars beyond the old best pay the
		// mStarDaibi amounts, and stars already earned pay the mAGStarDaibi amounts. Old 1 and new
		// 3 gives mAGStarDaibi1 + mStarDaibi2 + mStarDaibi3.
		GH_SP_LevelInfo info = null;
		int result = 0;
		int orgStarCount = 0;
		if(GH_ServerPlayer.Instance().GetLevelInfo(levelId, ref info))
		{
			orgStarCount = info.mStarCount;
			if(starCount > orgStarCount)
			{
				if(orgStarCount == 1)
				{
					result += GH_DropScoreInfo.mAGStarDaibi1;
					if(starCount == 2)
					{
						result += GH_DropScoreInfo.mStarDaibi2;
					}
					else if(starCount == 3)
					{
						result += GH_DropScoreInfo.mStarDaibi2;
						result += GH_DropScoreInfo.mStarDaibi3;
					}
				}
				else if(orgStarCount == 2)
				{
					// An old best of 2 means the new count is 3 here, since starCount exceeds it
					// and GetStarCount tops out at 3.
					result += GH_DropScoreInfo.mAGStarDaibi1;
					result += GH_DropScoreInfo.mAGStarDaibi2;
					result += GH_DropScoreInfo.mStarDaibi3;
				}
				else
				{
					// Reached when the old best is 0, or any value other than 1 and 2, so every
					// star is paid at the first-time rate.
					if(starCount == 1)
					{
						result += GH_DropScoreInfo.mStarDaibi1;
					}
					else if(starCount == 2)
					{
						result += GH_DropScoreInfo.mStarDaibi1;
						result += GH_DropScoreInfo.mStarDaibi2;
					}
					else if(starCount == 3)
					{
						result += GH_DropScoreInfo.mStarDaibi1;
						result += GH_DropScoreInfo.mStarDaibi2;
						result += GH_DropScoreInfo.mStarDaibi3;
					}
				}
			}
			else
			{
				// No improvement, so every star earned this time is paid at the mAGStarDaibi rate.
				// For example, 2 stars gives mAGStarDaibi1 + mAGStarDaibi2, and 0 stars gives
				// nothing.
				if(starCount == 1)
				{
					result += GH_DropScoreInfo.mAGStarDaibi1;
				}
				else if(starCount == 2)
				{
					result += GH_DropScoreInfo.mAGStarDaibi1;
					result += GH_DropScoreInfo.mAGStarDaibi2;
				}
				else if(starCount == 3)
				{
					result += GH_DropScoreInfo.mAGStarDaibi1;
					result += GH_DropScoreInfo.mAGStarDaibi2;
					result += GH_DropScoreInfo.mAGStarDaibi3;
				}
			}
		}
		return result;
	}
	//根据关卡和星数返回增加生命数
	public static int GetAddLife(int levelId, int starCount)
	{
		// Same branching as GetAddToken, but only newly earned stars give lives, and a replay
		// without improvement gives 0. Old 0 and new 2 gives mStarLife1 + mStarLife2.
		GH_SP_LevelInfo info = null;
		int result = 0;
		int orgStarCount = 0;
		if(GH_ServerPlayer.Instance().GetLevelInfo(levelId, ref info))
		{
			orgStarCount = info.mStarCount;
			if(starCount > orgStarCount)
			{
				if(orgStarCount == 1)
				{
					if(starCount == 2)
					{
						result += GH_DropScoreInfo.mStarLife2;
					}
					else if(starCount == 3)
					{
						result += GH_DropScoreInfo.mStarLife2;
						result += GH_DropScoreInfo.mStarLife3;
					}
				}
				else if(orgStarCount == 2)
				{
					result += GH_DropScoreInfo.mStarLife3;
				}
				else
				{
					if(starCount == 1)
					{
						result += GH_DropScoreInfo.mStarLife1;
					}
					else if(starCount == 2)
					{
						result += GH_DropScoreInfo.mStarLife1;
						result += GH_DropScoreInfo.mStarLife2;
					}
					else if(starCount == 3)
					{
						result += GH_DropScoreInfo.mStarLife1;
						result += GH_DropScoreInfo.mStarLife2;
						result += GH_DropScoreInfo.mStarLife3;
					}
				}
			}
		}
		return result;
	}
	
	protected int mNewbieGiftFlag = 1;	//新手大礼包标记（1显示，0隐藏）
	protected int mLevelContinueFlag = 1;	//关卡续命标记（1显示，0隐藏）
	protected int mWhellStatus;	//转盘领取标记（0是可以点领），时间戳 / 86400
	protected int mAwardStatus;	//分享奖励领取标记（0是可以点领），时间戳 / 86400
	protected int mLoginStatus; //登录奖励领取标记（0是可以点领），时间戳 / 86400
	protected int mPlayerId;	//服务器的玩家Id
	protected int mDaibi;		//服务器的玩家点豆数
	protected int mLife;		//生命值
	protected int mTotalStar;	//总星数
	protected int mLastRefreshTime;	//上次生命增加的时间
	protected int mChangWanTime;	//长玩玩家临时增加生命值的时间
	protected int mCurrentLevelId = 1;	//当前玩家可以玩到的关卡，默认1
	protected int mCurrentNewbieLevel;		//当前玩家所在关卡
	protected int mCurrentZasuoCount;		//当前砸锁配额
	protected int mLastZasuoTime;	//上次玩砸锁玩法的时间
	/// <summary>
	/// Keyed by level id. Init fills ids 1 to currentLevelId, and SetLevelStar or SetLevelMaxScore
	/// add any others.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int, GH_SP_LevelInfo> mLevelInfo =
			new System.Collections.Generic.Dictionary<int, GH_SP_LevelInfo>();
	/// <summary>
	/// Keyed by item id. Init creates 8000 to 8005 and 8010 to 8013, so a lookup of any other id
	/// finds nothing.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int, GH_SP_ItemInfo> mItemInfo =
			new System.Collections.Generic.Dictionary<int, GH_SP_ItemInfo>();
	/// <summary>
	/// Seconds per recovered life: 600 means one life every ten minutes.
	/// </summary>
	protected int mLifeRecoverDelta = 600;
	protected int mMaxLife = 30;
	/// <summary>
	/// Extra capacity added to mMaxLife while the changWanTime window is open, giving 40 instead of
	/// 30.
	/// </summary>
	protected int mMaxLifeEx = 10;
	
	/// <summary>
	/// The Unix epoch converted to local time, so subtracting it from local DateTime.Now in
	/// UnixTime counts seconds since the epoch.
	/// </summary>
	protected System.DateTime mStartTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));


	
	protected static GH_ServerPlayer mInstance;
	
	public GH_ServerPlayer()
	{
	}
	
	/// <summary>
	/// Creates the single instance on first call. Init still has to be called separately to load
	/// saved data.
	/// </summary>
	public static GH_ServerPlayer Instance()
	{
		if(mInstance == null)
		{
			mInstance = new GH_ServerPlayer();
		}
		return mInstance;
	}
	//playerId 服务器的玩家ID
	public int playerId
	{
		get{ return mPlayerId; }
		set{ mPlayerId = value; }
	}
	
	public int daibi
	{
		get{ return mDaibi; }
		// Every assignment writes and saves the prefs key, so a += from purchase code persists at
		// once.
		set
		{ 
			mDaibi = value;
			GH_PlayerPrefs.SetInt("daibi", mDaibi);
			GH_PlayerPrefs.Save();
		}
	}
	
	public int life
	{
		get
		{
			// Reading life first credits any lives recovered since lastRefreshTime, so the value
			// can grow between two reads.
			UpdateLifeRecover();
			return mLife;
		}
		set
		{
			// Leaving the full state restarts the recovery clock: at 30 of 30, setting 29 stamps
			// now, so the next life comes 600 seconds later. Dropping further while already below
			// max keeps the running timer.
			if(value < maxLife)
			{
				if(mLife >= maxLife)
				{
					lastRefreshTime = UnixTime();
				}
			}
			mLife = value;
			GH_PlayerPrefs.SetInt("life", mLife);
			GH_PlayerPrefs.Save();
		}
	}
	public int maxLife
	{
		get
		{
			// 864000 seconds is ten days from changWanTime. A changWanTime of 0 puts the current
			// UnixTime far outside that window.
			if(UnixTime() - changWanTime < 864000)
			{
				return mMaxLife + mMaxLifeEx;
			}
			return mMaxLife;
		}
	}
	
	//总星数
	public int totalStar
	{
		get
		{
			// Recomputed from mLevelInfo and saved on every read, so levels not loaded into the
			// dictionary are not counted.
			mTotalStar = 0;
			foreach(System.Collections.Generic.KeyValuePair<int, GH_SP_LevelInfo> kv in mLevelInfo)
			{
				mTotalStar += kv.Value.mStarCount;
			}
			GH_PlayerPrefs.SetInt("totalStar", mTotalStar);
			GH_PlayerPrefs.Save();
			return mTotalStar;
		}
		set
		{
			mTotalStar = value;
			GH_PlayerPrefs.SetInt("totalStar", mTotalStar);
			GH_PlayerPrefs.Save();
		}
	}
	
	public void UpdateLifeRecover()
	{
		// At or above max, nothing changes, and lastRefreshTime is not moved.
		if(mLife >= maxLife)
		{
			return;
		}
		int utime = UnixTime();
		// A clock set backwards would give a negative delta. Clamping makes the delta zero and
		// restarts the wait from now.
		if(lastRefreshTime > utime)
		{
			lastRefreshTime = utime;
		}
		int udelta = utime - lastRefreshTime;
		int inc = 0;
		// Counts whole intervals only: lastRefreshTime 1000 and now 2350 give a delta of 1350,
		// which gives 2 lives.
		inc = udelta / mLifeRecoverDelta;
		mLife += inc;
		if(inc > 0)
		{
			// Capping at maxLife leaves lastRefreshTime where it was; the life setter restamps it
			// when life next drops below max.
			if(mLife > maxLife)
			{
				mLife = maxLife;
			}
			else
			{
				GH_PlayerPrefs.SetInt("life", mLife);
				// Keeps the unused remainder: 2350 minus 1350 % 600 (150) gives 2200, so the next
				// life is 450 seconds away rather than 600.
				lastRefreshTime = utime - (udelta % mLifeRecoverDelta);
			}
		}
	}
	
	//获取当前的时间戳
	public int UnixTime()
	{
		// Rounded to whole seconds, away from zero at .5, and cast to int.
		return (int)System.Math.Round((System.DateTime.Now - mStartTime).TotalSeconds, System.MidpointRounding.AwayFromZero);
	}
	
	//下次生命值恢复的剩余时间
	public int nextRefreshDelta
	{
		get
		{
			UpdateLifeRecover();
			if(mLife >= maxLife)
			{
				return 0;
			}
			// With lastRefreshTime 2200 and now 2350, this returns 600 - 150 = 450.
			return mLifeRecoverDelta - (UnixTime() - lastRefreshTime);
		}
	}
	
	public int lastRefreshTime
	{
		get{ return mLastRefreshTime; }
		set
		{
			mLastRefreshTime = value;
			GH_PlayerPrefs.SetInt("lastRefreshTime", mLastRefreshTime);
			GH_PlayerPrefs.Save();
		}
	}
	public int changWanTime
	{
		get{ return mChangWanTime; }
		set
		{
			mChangWanTime = value;
			GH_PlayerPrefs.SetInt("changWanTime", mChangWanTime);
			GH_PlayerPrefs.Save();
		}
	}
	
	//当前可以玩到的关卡
	public int currentLevelId
	{
		get{ return mCurrentLevelId; }
		set
		{
			mCurrentLevelId = value;
			GH_PlayerPrefs.SetInt("currentLevelId", mCurrentLevelId);
			GH_PlayerPrefs.Save();
		}
	}
	public int currentNewbieLevel
	{
		get{ return mCurrentNewbieLevel;}
		set
		{
			mCurrentNewbieLevel = value;
			GH_PlayerPrefs.SetInt("currentNewbieLevel", mCurrentNewbieLevel);
			GH_PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Reads the prefs key lock_&lt;id&gt; directly, not a field. Only a stored 1 counts as
	/// unlocked, and a missing key reads 0.
	/// </summary>
	public bool IsLevelUnLock(int levelID)
	{
		int status = 0;
		status = GH_PlayerPrefs.GetInt("lock_" + levelID, status);
		return status == 1;
	}
	
	/// <summary>
	/// Writes the key without calling Save, and always returns true.
	/// </summary>
	public bool SetLevelUnLock(int levelID)
	{
		GH_PlayerPrefs.SetInt("lock_" + levelID, 1);
		return true;
	}
	//
	//当前砸锁配额
	//
	public int currentZasuoCount
	{
		get{ return mCurrentZasuoCount;}
		set
		{
			mCurrentZasuoCount = value;
			GH_PlayerPrefs.SetInt("currentZasuoCount", mCurrentZasuoCount);
			GH_PlayerPrefs.Save();
		}
	}
	
	public int lastZasuoTime
	{
		get{ return mLastZasuoTime;}
		set
		{
			mLastZasuoTime = value;
			GH_PlayerPrefs.SetInt("lastZasuoTime", mLastZasuoTime);
			GH_PlayerPrefs.Save();
		}
	}
	
	public int newbieGifeFlag
	{
		get{ return mNewbieGiftFlag;}
		set
		{
			mNewbieGiftFlag = value;
			GH_PlayerPrefs.SetInt("newbieGiftFlag", mNewbieGiftFlag);
			GH_PlayerPrefs.Save();
		}
	}
	
	public int levelContinueFlag
	{
		get{ return mLevelContinueFlag;}
		set
		{
			mLevelContinueFlag = value;
			GH_PlayerPrefs.SetInt("levelContinueFlag", mLevelContinueFlag);
			GH_PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Keeps the best star count: a new level takes the given value, and an existing one only
	/// rises, so a worse replay changes nothing. A level first created here has mMaxScore 0 until
	/// SetLevelMaxScore runs.
	/// </summary>
	public void SetLevelStar(int levelId, int starCount)
	{
		GH_SP_LevelInfo li = null;
		if(!mLevelInfo.ContainsKey(levelId))
		{
			li = new GH_SP_LevelInfo();
			li.mStarCount = starCount;
			GH_PlayerPrefs.SetInt("level_star_" + levelId, starCount);
			GH_PlayerPrefs.Save();
			mLevelInfo[levelId] = li;
		}
		else
		{
			li = mLevelInfo[levelId];
			if(li.mStarCount < starCount)
			{
				li.mStarCount = starCount;
				GH_PlayerPrefs.SetInt("level_star_" + levelId, starCount);
				GH_PlayerPrefs.Save();
			}
		}
	}
	/// <summary>
	/// Same raise-only rule for the best score. Both setters share one GH_SP_LevelInfo per level.
	/// </summary>
	public void SetLevelMaxScore(int levelId, int score)
	{
		GH_SP_LevelInfo li = null;
		if(!mLevelInfo.ContainsKey(levelId))
		{
			li = new GH_SP_LevelInfo();
			li.mMaxScore = score;
			GH_PlayerPrefs.SetInt("level_maxscore_" + levelId, score);
			GH_PlayerPrefs.Save();
			mLevelInfo[levelId] = li;
		}
		else
		{
			li = mLevelInfo[levelId];
			if(li.mMaxScore < score)
			{
				li.mMaxScore = score;
				GH_PlayerPrefs.SetInt("level_maxscore_" + levelId, score);
				GH_PlayerPrefs.Save();
			}
		}
	}
	/// <summary>
	/// Hands back the stored object itself, so changes made through it alter the dictionary entry
	/// but are not written to prefs.
	/// </summary>
	public bool GetLevelInfo(int levelId, ref GH_SP_LevelInfo levelInfo)
	{
		if(!mLevelInfo.ContainsKey(levelId))
		{
			return false;
		}
		levelInfo = mLevelInfo[levelId];
		return true;
	}
	/// <summary>
	/// Overwrites the count rather than adding to it. Callers that add must read the current count
	/// first, as the purchase code does.
	/// </summary>
	public void SetItemCount(int itemId, int itemCount)
	{
		GH_SP_ItemInfo ii = null;
		if(!mItemInfo.ContainsKey(itemId))
		{
			ii = new GH_SP_ItemInfo();
			ii.mItemId = itemId;
			ii.mItemCount = itemCount;
			GH_PlayerPrefs.SetInt("item_" + itemId, itemCount);
			GH_PlayerPrefs.Save();
			mItemInfo[itemId] = ii;
		}
		else
		{
			ii = mItemInfo[itemId];
			ii.mItemCount = itemCount;
			GH_PlayerPrefs.SetInt("item_" + itemId, itemCount);
			GH_PlayerPrefs.Save();
		}
	}
	public bool GetItemInfo(int itemId, ref GH_SP_ItemInfo itemInfo)
	{
		if(!mItemInfo.ContainsKey(itemId))
		{
			return false;
		}
		itemInfo = mItemInfo[itemId];
		return true;
	}
	/// <summary>
	/// Builds a new list of the stored item objects, so adding or removing list entries does not
	/// touch mItemInfo.
	/// </summary>
	public System.Collections.Generic.List<GH_SP_ItemInfo> GetAllItem()
	{
		System.Collections.Generic.List<GH_SP_ItemInfo> li = new System.Collections.Generic.List<GH_SP_ItemInfo>();
		foreach(System.Collections.Generic.KeyValuePair<int, GH_SP_ItemInfo> kv in mItemInfo)
		{
			li.Add(kv.Value);
		}
		return li;
	}
	public void AddItemBuyCountToday(int itemId, int num = 1)
	{
		int cnt = 0;
		// The key joins the item id with the day number UnixTime / 86400, so the count starts from
		// 0 on each new day; 172800 seconds is day 2.
		cnt = GH_PlayerPrefs.GetInt(itemId + "_" + (Instance().UnixTime() / 86400), cnt);
		cnt += num;
		GH_PlayerPrefs.SetInt(itemId + "_" + (Instance().UnixTime() / 86400), cnt);
		GH_PlayerPrefs.Save();
	}
	public int GetItemBuyCountToday(int itemId)
	{
		int cnt = 0;
		cnt = GH_PlayerPrefs.GetInt(itemId + "_" + (Instance().UnixTime() / 86400), cnt);
		return cnt;
	}
	
	//初始化信息
	public void Init()
	{
		// Each field takes its saved value, falling back to its current field value. Life falls
		// back to mMaxLife, so a first run starts full at 30.
		mDaibi = GH_PlayerPrefs.GetInt("daibi", mDaibi);
		mLife = GH_PlayerPrefs.GetInt("life", mMaxLife);
		mTotalStar = GH_PlayerPrefs.GetInt("totalStar", mTotalStar);
		mLastRefreshTime = GH_PlayerPrefs.GetInt("lastRefreshTime", mLastRefreshTime);
		mChangWanTime = GH_PlayerPrefs.GetInt("changWanTime", mChangWanTime);
		mCurrentLevelId = GH_PlayerPrefs.GetInt("currentLevelId", mCurrentLevelId);
		mCurrentNewbieLevel = GH_PlayerPrefs.GetInt("currentNewbieLevel", mCurrentNewbieLevel);
		mCurrentZasuoCount = GH_PlayerPrefs.GetInt("currentZasuoCount", mCurrentZasuoCount);
		mLastZasuoTime = GH_PlayerPrefs.GetInt("lastZasuoTime", mLastZasuoTime);
		mNewbieGiftFlag = GH_PlayerPrefs.GetInt("newbieGiftFlag", mNewbieGiftFlag);
		mLevelContinueFlag = GH_PlayerPrefs.GetInt("levelContinueFlag", mLevelContinueFlag);
		GH_SP_LevelInfo li = null;
		// Loads stars and best score for levels 1 to currentLevelId only; progress saved under
		// higher ids is not read here.
		for(int i=1; i<=mCurrentLevelId; i++)
		{
			li = new GH_SP_LevelInfo();
			li.mStarCount = GH_PlayerPrefs.GetInt("level_star_" + i, 0);
			li.mMaxScore = GH_PlayerPrefs.GetInt("level_maxscore_" + i, 0);
			mLevelInfo[i] = li;
		}
		//遍历道具列表
		GH_SP_ItemInfo ii = null;
		// This loop creates ids 8000 to 8005, and the explicit blocks below add 8010 to 8013. A
		// missing key gives a count of 0.
		int itemId = 8000;
		for(int i=0; i<6; i++)
		{
			ii = new GH_SP_ItemInfo();
			ii.mItemId = itemId;
			ii.mItemCount = GH_PlayerPrefs.GetInt("item_" + itemId, 0);
			mItemInfo[itemId] = ii;
			itemId++;
		}
		ii = new GH_SP_ItemInfo();
		ii.mItemId = 8010;
		ii.mItemCount = GH_PlayerPrefs.GetInt("item_" + ii.mItemId, 0);
		mItemInfo[ii.mItemId] = ii;
		ii = new GH_SP_ItemInfo();
		ii.mItemId = 8011;
		ii.mItemCount = GH_PlayerPrefs.GetInt("item_" + ii.mItemId, 0);
		mItemInfo[ii.mItemId] = ii;
		ii = new GH_SP_ItemInfo();
		ii.mItemId = 8012;
		ii.mItemCount = GH_PlayerPrefs.GetInt("item_" + ii.mItemId, 0);
		mItemInfo[ii.mItemId] = ii;
		ii = new GH_SP_ItemInfo();
		ii.mItemId = 8013;
		ii.mItemCount = GH_PlayerPrefs.GetInt("item_" + ii.mItemId, 0);
		mItemInfo[ii.mItemId] = ii;
	}
	
	
	public int whellStatus
	{
		get
		{
			// The key holds the current day number, so when UnixTime / 86400 advances, the lookup
			// hits a new key and returns 0 again.
			mWhellStatus = GH_PlayerPrefs.GetInt("whellStatus_" + (Instance().UnixTime() / 86400), 0);
			return mWhellStatus;
		}
		set
		{
			mWhellStatus = value;
			// Writes under today's key without calling Save.
			GH_PlayerPrefs.SetInt("whellStatus_" + (Instance().UnixTime() / 86400), mWhellStatus);
		}
	}
	
	public int awardStatus
	{
		get
		{
			mAwardStatus = GH_PlayerPrefs.GetInt("awardStatus_" + (Instance().UnixTime() / 86400), 0);
			return mAwardStatus;
		}
		set
		{
			mAwardStatus = value;
			GH_PlayerPrefs.SetInt("awardStatus_" + (Instance().UnixTime() / 86400), mAwardStatus);
		}
	}
	
	public int loginStatus
	{
		get
		{
			mLoginStatus = GH_PlayerPrefs.GetInt("loginStatus_" + (Instance().UnixTime() / 86400), 0);
			return mLoginStatus;
		}
		set
		{
			mLoginStatus = value;
			GH_PlayerPrefs.SetInt("loginStatus_" + (Instance().UnixTime() / 86400), mLoginStatus);
		}
	}
}
