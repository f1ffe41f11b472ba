/*
 * Collects per-level play records and groups them by level ID in a dictionary, reached through a
 * lazily created shared instance. AddLevelCount appends to the list for a record's level, SaveAll
 * passes each level ID that has records to Save, and Clear drops every list at once.
 */
using System.Collections.Generic;
using System.IO;

public class GH_LevelCount
{
    public int mLevelID = 0;
    public int mLevelResult = 0;
    public int mTotalScore = 0;
    public int mScoreFinalReward = 0;

    public int mScoreTargetFinished = 0;
    public int mScoreFinalTime_1 = 0;
    public int mScoreFinalTime_2 = 0;
    public int mStepCostSuccess = 0;
    public int mTimeCostSuccess = 0;
    public int mStepLeftSuccess = 0;
    public int mTimeLeftSuccess = 0;
    public int mLevelCombo2 = 0;
    public int mLevelCombo3 = 0;
    public int mLevelCombo4 = 0;
    public int mLevelCombo5 = 0;
    public string mTime = string.Empty;
};

public class GH_LevelCountManager
{
    /// <summary>
    /// Maps each level ID to all records added for it, in the order they were added; a key appears
    /// only once a record for that level exists.
    /// </summary>
    public Dictionary<int, List<GH_LevelCount>> mDicLevelCounts = new Dictionary<int, List<GH_LevelCount>>();

    public bool AddLevelCount(GH_LevelCount levelCount)
    {
        List<GH_LevelCount> list = null;

        // The first record for a level creates its list. Later records with the same ID,
        // duplicates included, are appended, so the method always returns true.
        if (mDicLevelCounts.ContainsKey(levelCount.mLevelID) == false)
        {
            list = new List<GH_LevelCount>();
            mDicLevelCounts[levelCount.mLevelID] = list;
        }
        else
        {
            list = mDicLevelCounts[levelCount.mLevelID];
        }

        list.Add(levelCount);

        return true;
    }

    /// <summary>
    /// 保存所有的统计信息
    /// </summary>
    /// <param name="path"></param>
    public void SaveAll(string path)
    {
        // Levels with no recorded play have no key and are not passed to Save.
        foreach (KeyValuePair<int, List<GH_LevelCount>> pair in mDicLevelCounts)
        {
            Save(path, pair.Key);
        }
    }

    /// <summary>
    /// 读入所有的统计信息
    /// </summary>
    /// <param name="path"></param>
    public bool LoadAll(string path)
    {
        return true;
    }

    public bool Save(string path, int levelID)
    {
        return true;
    }

    public bool SaveErrorRank(string path, int levelID, int playerid, string name)
    {
        return true;
    }

    public bool Load(FileSystemInfo fileInfo)
    {
        return true;
    }

    public void Clear()
    {
        mDicLevelCounts.Clear();
    }

    static GH_LevelCountManager instance = null;

    static public GH_LevelCountManager Instance()
    {
        if (instance == null)
        {
            instance = new GH_LevelCountManager();
        }
        return instance;
    }

}
