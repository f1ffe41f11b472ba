/*
 * Keeps per-level progress keyed by level ID. GH_LocalLevel maps IDs to GH_LocalLevelData records,
 * forwards updates to them and returns false when the ID is unknown. Each record raises its
 * callbacks only on real changes. Its star count and score only ever go up, so a lower value is
 * silently ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_LocalLevelData
{
    public delegate void OnActiveStateChanged(int id, bool flag);
    public delegate void OnStarChanged(int id, int starCount);
    public delegate void OnScoreChanged(int id, int score);

    public OnActiveStateChanged onActiveStateChanged;
    public OnStarChanged onStarChanged;
    public OnScoreChanged onScoreChanged;

    public bool active
    {
        set
        {
            // The callback fires before the field is written, so a handler that reads active still
            // sees the old value.
            if (value != mActive && onActiveStateChanged != null)
            {
                onActiveStateChanged(mID, value);
            }
            mActive = value;
        }
        get
        {
            return mActive;
        }
    }

    public int starCount
    {
        set
        {
            // Stars never decrease: a value at or below the stored count is dropped without
            // raising onStarChanged, e.g. stored 3, set 2 leaves 3.
            if (value <= mStarCount)
            {
                return;
            }
            if (value != mStarCount && onStarChanged != null)
            {
                onStarChanged(mID, value);
            }
            mStarCount = value;
        }
        get
        {
            return mStarCount;
        }
    }

    public int score
    {
        set
        {
            // The same keep-the-best rule as starCount applies. With 1200 stored, setting 900 is
            // ignored; setting 1500 fires onScoreChanged with 1500 and then stores it.
            if (value <= mScore)
            {
                return;
            }
            if (value != mScore && onScoreChanged != null)
            {
                onScoreChanged(mID, value);
            }
            mScore = value;
        }
        get
        {
            return mScore;
        }
    }

    public bool mActive;
    public int mScore;
    public int mStarCount;
    public int mID = -1;
    public GH_LocalLevelData(int id)
    {
        mID = id; 
    }
}

public class GH_LocalLevel
{
    public Dictionary<int, GH_LocalLevelData> mMapLocalLevel = new Dictionary<int,GH_LocalLevelData>();

    /// <summary>
    /// The stored reference is copied into data only when the ID is found. Otherwise data keeps
    /// whatever the caller passed and false is returned.
    /// </summary>
    public bool GetLocalLevelData(int id, ref GH_LocalLevelData data)
    {
        if (!mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        data = mMapLocalLevel[id];
        return true;
    }

    /// <summary>
    /// Duplicates are refused rather than overwritten: an existing ID returns false and keeps the
    /// old record.
    /// </summary>
    public bool AddLocalLevelData(int id, GH_LocalLevelData data)
    {
        if (mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        mMapLocalLevel[id] = data;
        return true;
    }
    public bool ActiveLocalLevel(int id, bool flag)
    {
        if (!mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        mMapLocalLevel[id].active = flag;
        return true;
    }

    public bool SetStarCount(int id, int count)
    {
        if (!mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        mMapLocalLevel[id].starCount = count;
        return true;
    }

    public bool SetScore(int id, int score)
    {
        if (!mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        mMapLocalLevel[id].score = score;
        return true;
    }

    /// <summary>
    /// Both values go through the keep-the-best setters, so each can be ignored on its own. A
    /// higher star count with a lower score updates only the stars.
    /// </summary>
    public bool SetInfo(int id, int starCount, int score)
    {
        if (!mMapLocalLevel.ContainsKey(id))
        {
            return false;
        }
        mMapLocalLevel[id].starCount = starCount;
        mMapLocalLevel[id].score = score;
        return true;
    }

    public int GetTotalLevelCount()
    {
        return mMapLocalLevel.Count;
    }
}
