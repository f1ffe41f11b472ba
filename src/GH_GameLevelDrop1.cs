/*
 * Data holders for a drop-style level: GH_GameDropLevelInfo carries step, time, row and weight
 * settings plus its target, and GH_GameDropLevelTarget lists target IDs with matching counts and
 * three star-score thresholds. In the target arrays an ID of -1 marks an empty slot, which every
 * lookup skips, and mTargetID and mTargetCount are paired by index.
 */
using UnityEngine;

public class GH_GameDropLevelInfo
{
    public int mLevelStep = 0;                  // Level 层数
    public int mLevelTime = 0;                  // Level 时间
    public int mNewRowDelta = 0;               // 生成一行所需步数
    public int mBaseChance1 = 0;                    // 鱼第一次权重
    public int mDeltaChance1 = 0;                   // 鱼每行递增权重

    public int mBaseChance2 = 0;                    // 鱼第二次权重
    public int mDeltaChance2 = 0;                   // 鱼每行递增权重

    public int mBaseChance3 = 0;                    // 鱼第三次权重
    public int mDeltaChance3 = 0;                   // 鱼每行递增权重

    public int[] mDropObjectEnable = null;     // 开启鱼Index
    
    public int mLevelID = -1;
    public GH_GameDropLevelTarget mTarget = null;
    public string mLevelDataPath = string.Empty;

    public int mTriggerLevel1 = -1;
    public int mTriggerLevel2 = -1;
    public int mTriggerLevel3 = -1;
}

public class GH_GameDropLevelTarget
{
    public int mLevelID = -1;                       // 关卡ID
    public int[] mTargetID = null;                  // 目标 ID
    public int[] mTargetCount = null;               // 目标数量

    public int mStar1Score = 0;
    public int mStar2Score = 0;
    public int mStar3Score = 0;

    /// <summary>
    /// Counts non-empty slots: IDs {5, -1, 7} give 2, and a null array gives 0.
    /// </summary>
    public int GetTargetCount()
    {
        int cnt = 0;
        if(mTargetID != null)
        {
            for(int i = 0, length = mTargetID.Length; i < length; ++i)
            {
                if (mTargetID[i] == -1)
                {
                    continue;
                }
                ++cnt;
            }
        }

        return cnt;
    }

    /// <summary>
    /// Linear search over non-empty slots; unlike GetTargetCount() this expects mTargetID to be
    /// set.
    /// </summary>
    public bool IsTargetExist(int id)
    {
        for(int i = 0, length = mTargetID.Length; i < length; ++i)
        {
            if (mTargetID[i] == -1)
            {
                continue;
            }

            if(mTargetID[i] == id)
            {
                return true;
            }
        }
        return false;
    }    

    /// <summary>
    /// Returns the count at the first matching slot, or 0 when the ID is absent, so an absent ID
    /// and a zero count look alike; mTargetCount must be at least as long as mTargetID.
    /// </summary>
    public int GetTargetCount(int id)
    {
        for (int i = 0, length = mTargetID.Length; i < length; ++i)
        {
            if (mTargetID[i] == -1)
            {
                continue;
            }

            if (mTargetID[i] == id)
            {
                return mTargetCount[i];
            }
        }
        return 0;
    }    
}      
