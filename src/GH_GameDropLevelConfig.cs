/*
 * Loads the level table from tab-separated text. Each row builds a target, a chance profile
 * registered with GH_ChanceManager, and a level record. Adding a level also creates a local
 * progress object, which is registered with both the local level collection and its temporary
 * copy. Rows are skipped from the top before parsing starts, and blank lines are ignored. Columns
 * after the first five are read at offsets from pos, which is 5.
 */
using System;
using System.Collections.Generic;

public class GH_GameDropLevelConfig
{
    protected Dictionary<int, GH_GameDropLevelInfo> mMapLevelInfo = new Dictionary<int, GH_GameDropLevelInfo>();
    protected Dictionary<int, GH_GameDropLevelTarget> mMapLevelTarget = new Dictionary<int, GH_GameDropLevelTarget>();

    public bool Load(string path, string fileName)
    {
        // The chance manager is cleared along with both maps, so a reload never mixes profiles
        // from an older table.
        this.Clear();
        GH_ChanceManager.Instance().Clear();
        System.GC.Collect();
        string allText = GH_Application.LoadTXTFile(path, fileName);
        if (allText.Equals(string.Empty))
            return false;
        // CRLF line endings are read as LF, so the header rows keep their line indices.
        string[] lines = allText.Split("\r\n".ToCharArray());
        string[] words = null;
        int[] tid = null;
        int[] ticount = null;
        GH_GameDropLevelInfo gdl = null;
        // The first four entries of lines are skipped as header rows.
        for (int i = 4, imax = lines.Length; i < imax; ++i)
        {
            if (lines[i].Equals(string.Empty))
                continue;
            words = lines[i].Split("\t".ToCharArray());
            
            tid = new int[4] { -1, -1, -1, -1 };
            ticount = new int[4] { -1, -1, -1, -1 };
            int index = 0;
            int pos_target = 0;
            int pos = 5;
            // Four target slots sit at pos, pos+2, pos+4 and pos+6, each an ID followed by a
            // count. A "-" skips the slot, and the used ones are packed to the front. For example,
            // targets in slots 0 and 2 give tid = [a, c, -1, -1].
            for (int j = 0; j < 4; ++j)
            {
                pos_target = 2 * j + pos;
                if (!words[pos_target].Equals("-"))
                {
                    tid[index] = int.Parse(words[pos_target]);
                    ticount[index] = int.Parse(words[pos_target + 1]);
                    ++index;
                }
            }
            GH_GameDropLevelTarget target = null;
            target = this.AddTarget(int.Parse(words[0]),
                tid, ticount);
         
            // AddTarget returns null for a repeated level ID, so the whole row is dropped before
            // any chance data or level is added.
            if (target == null)
                continue;
            target.mStar1Score = int.Parse(words[8 + pos]);
            target.mStar2Score = int.Parse(words[9 + pos]);
            target.mStar3Score = int.Parse(words[10 + pos]);

            // A "-" in the step, time or row-delta column means 0.
            int step = 0;
            if (!words[2].Equals("-"))
                step = int.Parse(words[2]);
            int time = 0;
            if (!words[3].Equals("-"))
                time = int.Parse(words[3]);
            int delta = 0;
            if (!words[4].Equals("-"))
                delta = int.Parse(words[4]);
            int[] enable = null;
            List<int> tmpList = new List<int>();
            GH_LevelChance gdlc = new GH_LevelChance();
            // Four flags at pos+20 to pos+23. Any value above 0 enables that object, and its type
            // is dot_tile_0 plus the slot number.
            for (int j = 0; j < 4; ++j)
            {
                if(int.Parse(words[20 + pos + j]) > 0)
                {
                    tmpList.Add((int)emDropObjecType.dot_tile_0 + j);
                    gdlc.mObjectEnable[j] = true;
                }
                else
                    gdlc.mObjectEnable[j] = false;
            }
            gdlc.mStartChance1 = int.Parse(words[24 + pos]);
            gdlc.mStartChance2 = int.Parse(words[25 + pos]);
            gdlc.mStartChance3 = int.Parse(words[26 + pos]);
            gdlc.mStartChance4 = int.Parse(words[27 + pos]);
            gdlc.mStartSameLimit = int.Parse(words[28 + pos]);
            gdlc.mDropChance1 = int.Parse(words[29 + pos]);
            gdlc.mDropChance2 = int.Parse(words[30 + pos]);
            gdlc.mDropChance3 = int.Parse(words[31 + pos]);
            gdlc.mDropChance4 = int.Parse(words[32 + pos]);
            gdlc.mDropTargetCorrect = int.Parse(words[33 + pos]);
            gdlc.mDropSameLimit = int.Parse(words[34 + pos]);
            gdlc.mNewChance1 = int.Parse(words[35 + pos]);
            gdlc.mNewChance2 = int.Parse(words[36 + pos]);
            gdlc.mNewChance3 = int.Parse(words[37 + pos]);
            gdlc.mNewChance4 = int.Parse(words[38 + pos]);
            gdlc.mNewTargetCorrect = int.Parse(words[39 + pos]);
            gdlc.mNewSameLimit = int.Parse(words[40 + pos]);
            // The chance profile is registered before AddLevel runs.
            GH_ChanceManager.Instance().AddLevelChance(int.Parse(words[0]), gdlc);
            enable = tmpList.ToArray();
            gdl = this.AddLevel(int.Parse(words[0]), words[1],
                step, time, delta, enable, target);
            if (gdl != null)
            {
                // Three optional triples of trigger level, base chance and delta chance, starting
                // at pos+11, pos+14 and pos+17. A "-" in a triple's first column leaves all three
                // fields at their defaults.
                if (!words[11 + pos].Equals("-"))
                {
                    gdl.mTriggerLevel1 = int.Parse(words[11 + pos]);
                    gdl.mBaseChance1 = int.Parse(words[12 + pos]);
                    gdl.mDeltaChance1 = int.Parse(words[13 + pos]);
                }
                if (!words[14 + pos].Equals("-"))
                {
                    gdl.mTriggerLevel2 = int.Parse(words[14 + pos]);
                    gdl.mBaseChance2 = int.Parse(words[15 + pos]);
                    gdl.mDeltaChance2 = int.Parse(words[16 + pos]);
                }
                if (!words[17 + pos].Equals("-"))
                {
                    gdl.mTriggerLevel3 = int.Parse(words[17 + pos]);
                    gdl.mBaseChance3 = int.Parse(words[18 + pos]);
                    gdl.mDeltaChance3 = int.Parse(words[19 + pos]);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Leaves info unchanged and returns false when the ID is unknown.
    /// </summary>
    public bool GetLevelByID(int id, ref GH_GameDropLevelInfo info)
    {
        if (!this.mMapLevelInfo.ContainsKey(id))
            return false;
        info = this.mMapLevelInfo[id];
        return true;
    }

    public bool IsLevelExistByID(int id)
    {
        return this.mMapLevelInfo.ContainsKey(id);
    }

    public bool IsTargetExist(int id)
    {
        return this.mMapLevelTarget.ContainsKey(id);
    }

    public void Clear()
    {
        this.mMapLevelInfo.Clear();
        this.mMapLevelTarget.Clear();
    }

    /// <summary>
    /// Casts the parsed integer straight to emDropTargetType, so any value outside the enum is kept
    /// as a raw number.
    /// </summary>
    protected emDropTargetType GetTargetType(string str)
    {
       return (emDropTargetType)int.Parse(str);
    }
    /// <summary>
    /// Returns null for a duplicate ID, and the first row loaded wins.
    /// </summary>
    protected GH_GameDropLevelInfo AddLevel(int id, string dataPath,
        int levelStep, int levelTime, int rowDelta,
        int[] objEnable, GH_GameDropLevelTarget target)
    {
        if (this.mMapLevelInfo.ContainsKey(id))
            return null;
        GH_GameDropLevelInfo info = new GH_GameDropLevelInfo();
        info.mLevelID = id;
        info.mLevelStep = levelStep;
        info.mLevelTime = levelTime;
        info.mNewRowDelta = rowDelta;
        info.mTarget = target;
        info.mLevelDataPath = dataPath;
        info.mDropObjectEnable = objEnable;

        this.mMapLevelInfo.Add(info.mLevelID, info);

        // The same GH_LocalLevelData object is added to both mLocalLevel and mLocalLevelTemp, so
        // changes through either collection are seen in the other.
        GH_LocalLevelData localdata = new GH_LocalLevelData(info.mLevelID);
		localdata.onActiveStateChanged += GH_StaticFunction.OnLocalLevelStateChanged;
		localdata.onStarChanged += GH_StaticFunction.OnLocalLevelStarChanged;
        GH_LocalPlayer.Instance().mLocalLevel.AddLocalLevelData(info.mLevelID, localdata);
        GH_LocalPlayer.Instance().mLocalLevelTemp.AddLocalLevelData(info.mLevelID, localdata);
        return info;
    }

    /// <summary>
    /// Returns null for a duplicate ID. The arrays are stored as passed in, so the caller must not
    /// reuse them.
    /// </summary>
    protected GH_GameDropLevelTarget AddTarget(int id, int[] targetID,
        int[] targetCount)
    {
        if (this.mMapLevelTarget.ContainsKey(id))
            return null;
        GH_GameDropLevelTarget target = new GH_GameDropLevelTarget();
        target.mLevelID = id;
        target.mTargetID = targetID;
        target.mTargetCount = targetCount;
        this.mMapLevelTarget.Add(target.mLevelID, target);
        return target;
    }
}
