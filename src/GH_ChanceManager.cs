/*
 * Holds per-level fruit weights and picks a fruit index from 0 to 3 for three cases: the initial
 * board, drops and new rows. Each picker sums the weights of enabled fruits with a positive
 * chance, adding a bonus for fruits flagged as targets in the drop and new-row cases. It then
 * draws an integer below the sum and walks the fruits in the same order to find its bucket. A
 * streak counter per case can exclude the last fruit once it has repeated up to the limit. When no
 * weight is usable, the picker falls back to RandomNormal, a uniform pick among enabled fruits.
 * GH_ChanceManager maps level ids to these objects through one lazily created instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 概率容器
/// </summary>
public class GH_LevelChance      //count的数 值表示 等级 enable的数 0-3 表示的橙草茄辣虫
{
    //第i个数 表示等级i-1的几率
    public int mStartChance1 = 0;   //Start chance level1
    public int mStartChance2 = 0;   //Start chance level2
    public int mStartChance3 = 0;   //Start chance level3
    public int mStartChance4 = 0;   //Start chance level4
    /// <summary>
    /// Once the same fruit has come up this many times in a row, it is excluded next time unless
    /// it is the only fruit enabled; 0 means no limit.
    /// </summary>
    public int mStartSameLimit = 0; //开始保证不同种类时，随机前一次与该次的种类不同
    public int mDropChance1 = 0;    //掉落随机Level1
    public int mDropChance2 = 0;
    public int mDropChance3 = 0;
    public int mDropChance4 = 0;
    /// <summary>
    /// Bonus weight added to a fruit's drop weight when its target flag is true, and only when that
    /// fruit's own drop chance is positive.
    /// </summary>
    public int mDropTargetCorrect = 0;     //掉落目标匹配
    /// <summary>
    /// Streak limit for drops, applied like mStartSameLimit; 0 means no limit.
    /// </summary>
    public int mDropSameLimit = 0;    //掉落保证不同种类
    public int mNewChance1 = 0;     //新水果Level1
    public int mNewChance2 = 0;
    public int mNewChance3 = 0;
    public int mNewChance4 = 0;
    public int mNewTargetCorrect = 0;      //新水果：目标匹配
    public int mNewSameLimit = 0;          //新水果：保证不同种类 0：按需求不同；n：按同种最多n次

    //具体实现
    public bool[] mObjectEnable = new bool[4]; //第i个数表示第i+1个水果是否可行
    /// <summary>
    /// Streak state for each case: the last index (−1 for none) and how many times in a row it came
    /// up. Each picker reads and updates only its own pair, so the three cases never affect each
    /// other.
    /// </summary>
    protected int mLastStartIndex = -1;
    protected int mLastStartCount = 0;
    protected int mLastDropIndex = -1;
    protected int mLastDropCount = 0;
    protected int mLastNewIndex = -1;
    protected int mLastNewCount = 0;


    /// <summary>
    /// Clears the streaks only; weights and enable flags stay as they are. Because −1 matches no
    /// fruit, the first pick in each case is never excluded.
    /// </summary>
    public void Reset()
    {
        mLastStartIndex = -1;
        mLastStartCount = 0;
        mLastDropIndex = -1;
        mLastDropCount = 0;
        mLastNewIndex = -1;
        mLastNewCount = 0;
    }

    /// <summary>
    /// 初始化随机
    /// </summary>
    public int RandomStart()
    {
        int rndValue = 0;
        int upValue = 0;
        bool bSameLimit = false;

        // The limit triggers once the streak has reached it. With a limit of 2, after the same
        // fruit comes up twice it is left out of both passes this time. If it was the only usable
        // fruit, the sum becomes 0 and the fallback decides.
        if(mLastStartCount >= mStartSameLimit && mStartSameLimit != 0)
        {
            bSameLimit = true;
        }

        // First pass sums the usable weights. The second pass must test the same conditions in the
        // same order, or the buckets would not cover every draw from 0 to rateSum − 1.
        int rateSum = 0;
        if (mObjectEnable[0] && (!bSameLimit || mLastStartIndex != 0))
        {
            if(mStartChance1 > 0)
            {
                rateSum += mStartChance1;
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastStartIndex != 1))
        {
            if (mStartChance2 > 0)
            {
                rateSum += mStartChance2;
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastStartIndex != 2))
        {
            if (mStartChance3 > 0)
            {
                rateSum += mStartChance3;
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastStartIndex != 3))
        {
            if (mStartChance4 > 0)
            {
                rateSum += mStartChance4;
            }
        }

        // Nothing usable: no enabled fruit has a positive chance, or the only ones that do are
        // excluded by the streak. The uniform fallback can then return a fruit whose weight is
        // zero.
        if (rateSum <= 0)
        {
            return RandomNormal(mObjectEnable, ref mLastStartIndex, ref mLastStartCount, mStartSameLimit);
        }

        //设置随机数
        rndValue = Random.Range(0, rateSum);

        // Buckets follow index order. Weights 50, 30 and 20 for fruits 0 to 2 give draws 0–49,
        // 50–79 and 80–99, since Random.Range with ints never returns rateSum itself.
        if (mObjectEnable[0] && (!bSameLimit || mLastStartIndex != 0))
        {
            if (mStartChance1 > 0)
            {
                upValue += mStartChance1;
                if (rndValue < upValue)
                {
                    // Streak bookkeeping: the same fruit as last time extends the run, and a
                    // different fruit starts a new run of 1.
                    if (mLastStartIndex == 0)
                    {
                        mLastStartCount++;
                    }
                    else
                    {
                        mLastStartCount = 1;
                    }
                    mLastStartIndex = 0;
                    return mLastStartIndex;
                }
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastStartIndex != 1))
        {
            if (mStartChance2 > 0)
            {
                upValue += mStartChance2;
                if (rndValue < upValue)
                {
                    if (mLastStartIndex == 1)
                    {
                        mLastStartCount++;
                    }
                    else
                    {
                        mLastStartCount = 1;
                    }
                    mLastStartIndex = 1;
                    return mLastStartIndex;
                }
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastStartIndex != 2))
        {
            if (mStartChance3 > 0)
            {
                upValue += mStartChance3;
                if (rndValue < upValue)
                {
                    if (mLastStartIndex == 2)
                    {
                        mLastStartCount++;
                    }
                    else
                    {
                        mLastStartCount = 1;
                    }
                    mLastStartIndex = 2;
                    return mLastStartIndex;
                }
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastStartIndex != 3))
        {
            if (mStartChance4 > 0)
            {
                upValue += mStartChance4;
                if (rndValue < upValue)
                {
                    if (mLastStartIndex == 3)
                    {
                        mLastStartCount++;
                    }
                    else
                    {
                        mLastStartCount = 1;
                    }
                    mLastStartIndex = 3;
                    return mLastStartIndex;
                }
            }
        }

        return RandomNormal(mObjectEnable, ref mLastStartIndex, ref mLastStartCount, mStartSameLimit);
    }

    /// <summary>
    /// 掉落随机
    /// </summary>
    public int RandomDrop(bool target1, bool target2, bool target3, bool target4)
    {
        int rndValue = 0;
        int upValue = 0;
        bool bSameLimit = false;
        // Same streak rule as RandomStart, but using the drop limit and the drop streak pair.
        if (mLastDropCount >= mDropSameLimit && mDropSameLimit != 0)
        {
            bSameLimit = true;
        }

        int rateSum = 0;
        if (mObjectEnable[0] && (!bSameLimit || mLastDropIndex != 0))
        {
            if (mDropChance1 > 0)
            {
                rateSum += mDropChance1;
                // A fruit with zero drop chance never gets the bonus, so a target flag alone
                // cannot bring it into play. For chances 40/40/20/0 with only target2 set and a
                // bonus of 20, the sum is 120 and fruit 1 covers draws 40–99.
                if (target1)
                {
                    rateSum += mDropTargetCorrect;
                }
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastDropIndex != 1))
        {
            if (mDropChance2 > 0)
            {
                rateSum += mDropChance2;
                if (target2)
                {
                    rateSum += mDropTargetCorrect;
                }
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastDropIndex != 2))
        {
            if (mDropChance3 > 0)
            {
                rateSum += mDropChance3;
                if (target3)
                {
                    rateSum += mDropTargetCorrect;
                }
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastDropIndex != 3))
        {
            if (mDropChance4 > 0)
            {
                rateSum += mDropChance4;
                if (target4)
                {
                    rateSum += mDropTargetCorrect;
                }
            }
        }

        if (rateSum <= 0)
        {
            return RandomNormal(mObjectEnable, ref mLastDropIndex, ref mLastDropCount, mDropSameLimit);
        }

        //设置随机数
        rndValue = Random.Range(0, rateSum);

        if (mObjectEnable[0] && (!bSameLimit || mLastDropIndex != 0))
        {
            if (mDropChance1 > 0)
            {
                upValue += mDropChance1;
                // Adds the bonus exactly as the first pass did, keeping the buckets aligned with
                // rateSum.
                if (target1)
                {
                    upValue += mDropTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    // Same streak bookkeeping as in RandomStart, kept on the drop pair.
                    if (mLastDropIndex == 0)
                    {
                        mLastDropCount++;
                    }
                    else
                    {
                        mLastDropCount = 1;
                    }
                    mLastDropIndex = 0;
                    return mLastDropIndex;
                }
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastDropIndex != 1))
        {
            if (mDropChance2 > 0)
            {
                upValue += mDropChance2;
                if (target2)
                {
                    upValue += mDropTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastDropIndex == 1)
                    {
                        mLastDropCount++;
                    }
                    else
                    {
                        mLastDropCount = 1;
                    }
                    mLastDropIndex = 1;
                    return mLastDropIndex;
                }
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastDropIndex != 2))
        {
            if (mDropChance3 > 0)
            {
                upValue += mDropChance3;
                if (target3)
                {
                    upValue += mDropTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastDropIndex == 2)
                    {
                        mLastDropCount++;
                    }
                    else
                    {
                        mLastDropCount = 1;
                    }
                    mLastDropIndex = 2;
                    return mLastDropIndex;
                }
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastDropIndex != 3))
        {
            if (mDropChance4 > 0)
            {
                upValue += mDropChance4;
                if (target4)
                {
                    upValue += mDropTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastDropIndex == 3)
                    {
                        mLastDropCount++;
                    }
                    else
                    {
                        mLastDropCount = 1;
                    }
                    mLastDropIndex = 3;
                    return mLastDropIndex;
                }
            }
        }
        return RandomNormal(mObjectEnable, ref mLastDropIndex, ref mLastDropCount, mDropSameLimit);
    }

    /// <summary>
    /// 新水果随机
    /// </summary>
    public int RandomRowNew(bool target1, bool target2, bool target3, bool target4)
    {
        int rndValue = 0;
        int upValue = 0;
        bool bSameLimit = false;
        // New-row picks use the mNew weights, bonus and limit with their own streak pair,
        // independent of the start and drop cases.
        if (mLastNewCount >= mNewSameLimit && mNewSameLimit != 0)
        {
            bSameLimit = true;
        }

        //求和
        int rateSum = 0;
        if (mObjectEnable[0] && (!bSameLimit || mLastNewIndex != 0))
        {
            if (mNewChance1 > 0)
            {
                rateSum += mNewChance1;
                // As with drops, the target bonus is added only on top of a positive base chance.
                if (target1)
                {
                    rateSum += mNewTargetCorrect;
                }
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastNewIndex != 1))
        {
            if (mNewChance2 > 0)
            {
                rateSum += mNewChance2;
                if (target2)
                {
                    rateSum += mNewTargetCorrect;
                }
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastNewIndex != 2))
        {
            if (mNewChance3 > 0)
            {
                rateSum += mNewChance3;
                if (target3)
                {
                    rateSum += mNewTargetCorrect;
                }
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastNewIndex != 3))
        {
            if (mNewChance4 > 0)
            {
                rateSum += mNewChance4;
                if (target4)
                {
                    rateSum += mNewTargetCorrect;
                }
            }
        }

        // Nothing usable: falls back to a uniform pick that keeps the new-row streak rule.
        if (rateSum <= 0)
        {
            return RandomNormal(mObjectEnable, ref mLastNewIndex, ref mLastNewCount, mNewSameLimit);
        }

        //设置随机数
        rndValue = Random.Range(0, rateSum);

        if (mObjectEnable[0] && (!bSameLimit || mLastNewIndex != 0))
        {
            if (mNewChance1 > 0)
            {
                // Bucket walk mirrors the summing pass above, so each fruit's range is its chance
                // plus any bonus.
                upValue += mNewChance1;
                if (target1)
                {
                    upValue += mNewTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastNewIndex == 0)
                    {
                        mLastNewCount++;
                    }
                    else
                    {
                        mLastNewCount = 1;
                    }
                    mLastNewIndex = 0;
                    return mLastNewIndex;
                }
            }
        }
        if (mObjectEnable[1] && (!bSameLimit || mLastNewIndex != 1))
        {
            if (mNewChance2 > 0)
            {
                upValue += mNewChance2;
                if (target2)
                {
                    upValue += mNewTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastNewIndex == 1)
                    {
                        mLastNewCount++;
                    }
                    else
                    {
                        mLastNewCount = 1;
                    }
                    mLastNewIndex = 1;
                    return mLastNewIndex;
                }
            }
        }
        if (mObjectEnable[2] && (!bSameLimit || mLastNewIndex != 2))
        {
            if (mNewChance3 > 0)
            {
                upValue += mNewChance3;
                if (target3)
                {
                    upValue += mNewTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastNewIndex == 2)
                    {
                        mLastNewCount++;
                    }
                    else
                    {
                        mLastNewCount = 1;
                    }
                    mLastNewIndex = 2;
                    return mLastNewIndex;
                }
            }
        }
        if (mObjectEnable[3] && (!bSameLimit || mLastNewIndex != 3))
        {
            if (mNewChance4 > 0)
            {
                upValue += mNewChance4;
                if (target4)
                {
                    upValue += mNewTargetCorrect;
                }
                if (rndValue < upValue)
                {
                    if (mLastNewIndex == 3)
                    {
                        mLastNewCount++;
                    }
                    else
                    {
                        mLastNewCount = 1;
                    }
                    mLastNewIndex = 3;
                    return mLastNewIndex;
                }
            }
        }
        return RandomNormal(mObjectEnable, ref mLastNewIndex, ref mLastNewCount, mNewSameLimit);
    }

    /**
    *直接随机
    */ 
    protected int RandomNormal(bool[] objEnable, ref int lastIndex, ref int lastCount, int limitCount)
    {
        //检查可行性
        int enableCount = 0;
        // Counts enabled fruits so the retry loops below know whether an alternative to the last
        // fruit exists.
        for (int i = 0, imax = objEnable.Length; i < imax; i++)
        {
            if (objEnable[i])
            {
                enableCount++;
            }
        }

        // With nothing enabled, returns 0 and leaves the streak state untouched.
        if (enableCount == 0)
        {
            return 0;
        }

        int newValie = 0;

        // The outer loop redraws while the pick would extend a streak that has already reached a
        // positive limit. With two or more enabled fruits another choice exists, so it ends, and
        // the result is uniform over the enabled fruits minus the excluded one.
        do
        {
            // Retries until an enabled index comes up; the early return above keeps this from
            // looping forever, and a lone enabled fruit is taken whatever its run length.
            do
            {
                newValie = Random.Range(0, objEnable.Length);
            } while (objEnable[newValie] == false);
        } while (limitCount > 0 && enableCount > 1 && newValie == lastIndex && lastCount >= limitCount);

        // A new fruit resets the run to 0, and the increment below makes it 1; a repeat just
        // increments, matching the weighted pickers.
        if (lastIndex != newValie)
        {
            lastCount = 0;
            lastIndex = newValie;
        }
        lastCount++;
        return newValie;
    }
}


/// <summary>
/// 概率管理器
/// </summary>
public class GH_ChanceManager
{
    protected static GH_ChanceManager instance = null;
    protected Dictionary<int, GH_LevelChance> mMapLevelChance = new Dictionary<int, GH_LevelChance>();

    //添加
    public bool AddLevelChance(int levelID, GH_LevelChance levelChance)
    {
        if(levelChance == null)
        {
            return false;
        }

        // Dictionary.Add throws on a duplicate key, so a level id can be added only once until
        // Clear is called.
        mMapLevelChance.Add(levelID, levelChance);
        return true;
    }

    //获取关卡概率
    public bool GetLevelChance(int levelID, ref GH_LevelChance levelChance)
    {
        // On a miss, returns false and leaves levelChance as the caller passed it.
        if (mMapLevelChance.ContainsKey(levelID))
        {
            // Hands back the stored object itself, so its streak state carries over between
            // callers until Reset is called.
            levelChance = mMapLevelChance[levelID];
            return true;
        }
        return false;
    }

    //清除
    public void Clear()
    {
        mMapLevelChance.Clear();
    }

    public static GH_ChanceManager Instance()
    {
        // Created on the first call and shared by every later caller.
        if(instance == null)
        {
            instance = new GH_ChanceManager();
        }
        return instance;
    }
}
