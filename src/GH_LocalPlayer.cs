/*
 * Holds the local player's state as a lazily created singleton reached through Instance(). The
 * state covers numeric properties indexed by emPP with per-property change callbacks, level
 * progress, friends, friend and server rank lists, and named counters. Every property change goes
 * through SetProperty, which notifies before storing. The daibi and life helpers are built on it,
 * with life capped at pp_life_max. Raising maxLevelID sets the static mFinshedNewLevel flag, and
 * rank lists are read back by 1-based position.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FriendInfo
{
    public Int32 nGameID;
    public Int16 nNameLen;
    public string strName;
    public Int16 nHeadIconUrlLen;
    public string strHeadIconUrl;
    public bool bIsVip;
    public bool bIsVipYear;
    public bool bIsVipLuxury;
    public Byte btVipLevel;
    public Byte btParam1;
    public Byte btParam2;
};

public class RankInfo
{
    public int playerId;
    public int mRank;
    public int mScore;

    public RankInfo(int id, int rank, int score)
    {
        playerId = id;
        mRank = rank;
        mScore = score;
    }
}

public class GH_LocalPlayer
{ 
    public delegate void OnValueChaged(int val);
    /// <summary>
    /// There is one callback slot per emPP value; a null slot means nobody listens to that
    /// property.
    /// </summary>
    public OnValueChaged[] onValueChanged = new OnValueChaged[(int)emPP.pp_count];

    public int mCurrentLevelID = 1;
    public int mMaxLevelID = 1;
    public int mBigLevelId = 0;
    protected static GH_LocalPlayer mInstance;
    public uint mServerTime;
    public int mNextTiLiRefreshTime;
    public string mName = string.Empty;
    public GH_LocalLevel mLocalLevel = new GH_LocalLevel();
    public int mMaxLevelIDTemp = 1;
    public GH_LocalLevel mLocalLevelTemp = new GH_LocalLevel();
    public string mStrHeadIconUrl = string.Empty;
    public static int mIsVipBagReceive = -1;
    public static int mIsCacheFriend = -1;
    public static int mRankIsChange =0;
    public static int mTempSelfRank = 0;
    public static int mTempSelfScore = 0;
    public static int mScoreRandomValue = 5;
    public static int mLevelStatus = 0;
    public static int mSmallLifeBag = 0;

    public static int mLevelGoOn = 0;
    public static int mDeleteFruit = 0;

    public static bool mFinshedNewLevel = false;

    public int maxLevelID
    {
        get
        {
            return mMaxLevelID;
        }
        set
        {
            // Only a rise sets mFinshedNewLevel. Lowering the ID or setting the same one stores
            // the value and leaves the flag as it is.
            if (value > mMaxLevelID)
            {
                mFinshedNewLevel = true;
            }
            mMaxLevelID = value;
        }
    }

    public Dictionary<int, int> mMapItemCount = new Dictionary<int, int>();
    public Dictionary<int, FriendInfo> mMapFriendInfo = new Dictionary<int, FriendInfo>();
    
    public Dictionary<string, int> mLimitCount = new Dictionary<string, int>();

    protected int[] mProperty = new int[(int)emPP.pp_count];

    public int GetProperty(emPP type)
    {
        // pp_count is the array size, not a property, so asking for it yields -1 instead of
        // indexing past the end.
        if (type == emPP.pp_count)
        {
            return -1;
        }

        return mProperty[(int)type];
    }
    public bool SetProperty(emPP type, int val)
    {
        if (type == emPP.pp_count)
        {
            return false;
        }
        // Listeners run before the store, with the new value as argument, and only when it differs
        // from the stored one.
        if (val != mProperty[(int)type] && onValueChanged[(int)type] != null)
        {
            onValueChanged[(int)type](val);
        }
        mProperty[(int)type] = val;
        return true;
    }

    public bool IncreaseProperty(emPP type, int count)
    {
        // Adds count to the stored value and stores the sum through SetProperty, so listeners see
        // the new total; a negative count subtracts.
        SetProperty(type, mProperty[(int)type] + count);
        return true;
    }
    public bool IncreaseDaibi(int count)
    {
        SetProperty(emPP.pp_daibi, mProperty[(int)emPP.pp_daibi] + count);
        return true;
    }
    public bool DecreaseDaibi(int count)
    {
        // There is no lower bound, so 10 daibi minus 15 stores -5, and the method returns true
        // either way.
        SetProperty(emPP.pp_daibi, mProperty[(int)emPP.pp_daibi] - count);
        return true;
    }
    public bool IncreaseTiLi(int count)
    {
        // Life is capped at pp_life_max: with life 4 and max 5, IncreaseTiLi(3) stores 5, not 7.
        if (mProperty[(int)emPP.pp_life] + count > mProperty[(int)emPP.pp_life_max])
        {
            SetProperty(emPP.pp_life, mProperty[(int)emPP.pp_life_max]);
        }
        else
        {
            SetProperty(emPP.pp_life, mProperty[(int)emPP.pp_life] + count);
        }
        return true;
    }

    public bool DecreaseTiLi(int count)
    {
        // Spending more than is held is refused and life stays unchanged. Life 2 with count 3
        // returns false; life 3 with count 3 stores 0.
        if (mProperty[(int)emPP.pp_life] < count)
        {
            return false;
        }
        else
        {
            SetProperty(emPP.pp_life, mProperty[(int)emPP.pp_life] - count);
            return true;
        }
    }
    public static GH_LocalPlayer Instance()
    {
        // The instance is created on the first call; later calls return the same object.
        if (mInstance == null)
        {
            mInstance = new GH_LocalPlayer();
        }
        return mInstance;
    }

    public bool AddFriend(FriendInfo info)
    {
        // An existing ID keeps its first FriendInfo and the new one is dropped, yet true is still
        // returned.
        if (!mMapFriendInfo.ContainsKey(info.nGameID))
        {
            mMapFriendInfo.Add(info.nGameID, info);
        }
        return true;
    }

    public bool GetFriend(int id, ref FriendInfo info)
    {
        if (mMapFriendInfo.ContainsKey(id))
        {
            info = mMapFriendInfo[id];
            return true;
        }
        return false;
    }

    public string name
    {
        get
        {
            return mName;
        }
        set
        {
            mName = value;
        }
    }
    public string headurl
    {
        get
        {
            return mStrHeadIconUrl;
        }
        set
        {
            mStrHeadIconUrl = value;
        }
    }

    //保存排行榜数据
    public List<RankInfo> mFriendRankList = new List<RankInfo>();
    public List<RankInfo> mServerRankList = new List<RankInfo>();

    //解锁
    public List<int> mLockInfo = new List<int>();

    public void AddRankInfo(int playerId, int rank, int score, int type)
    {
        // A type that is neither Friend nor Server builds the entry but stores it in neither list.
        RankInfo infoAdd = new RankInfo(playerId, rank, score);
        if (type == ((int)emRankType.Friend))
            mFriendRankList.Add(infoAdd);
        else if (type == ((int)emRankType.Server))
            mServerRankList.Add(infoAdd);
    }

    public void ClearRankInfo(int type)
    {
        List<RankInfo> infoClear = null;
        if(type == ((int)emRankType.Server))
            infoClear = mServerRankList;
        else if (type == ((int)emRankType.Friend))
            infoClear = mFriendRankList;
        infoClear.Clear();
    }

    public RankInfo GetRankInfoByRank(int rank, int type)
    {
        List<RankInfo> infoGet = null;
        if (type == ((int)emRankType.Server))
            infoGet = mServerRankList;
        else if (type == ((int)emRankType.Friend))
            infoGet = mFriendRankList;

        // Rank is 1-based: rank 1 returns element 0, while 0, negatives or anything past Count
        // return null.
        if (rank <= 0 || rank > infoGet.Count)
        {
            return null;
        }
        return infoGet[rank - 1];
    }

    //添加限制次数
    public int AddLimitCount(string name)
    {
        // Starts at 1 for a new name; each later call adds one and returns the new total, e.g.
        // three calls return 1, 2, 3.
        int count = 1;
        if (mLimitCount.ContainsKey(name))
        {
            count = mLimitCount[name] + 1;
        }
        mLimitCount[name] = count;
        return count;
    }

    public int GetLimitCount(string name)
    {
        // -1 marks a name that was never counted, distinct from any real count.
        int count = -1;
        if (mLimitCount.ContainsKey(name))
        {
            count = mLimitCount[name];
        }
        return count;
    }

    public void ClearAllLimit()
    {
        // Resets every counter, so the next AddLimitCount for any name returns 1 again.
        mLimitCount.Clear();
    }
}
