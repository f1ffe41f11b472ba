/*
 * Loads level records from a tab-separated table and indexes each record twice, by index and by
 * ID. Both dictionaries point to the same GH_LevelInfo object, so a change made through one lookup
 * is seen through the other. Rows are read from the second entry of lines onward.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class GH_LevelInfo
{
    public int mIndex = -1;
    public int mID = -1;
    public string mFileName = string.Empty;
    public float mSpeedScale = 1f;
    public string mFileNameTarget = string.Empty;
    public string mFileNameScene = string.Empty;
    public string mParam00 = string.Empty;
    public string mParam01 = string.Empty;
    public string mParam02 = string.Empty;
}

public class GH_LevelConfig
{
    protected Dictionary<int, GH_LevelInfo> mMapUnitsIndex = new Dictionary<int, GH_LevelInfo>();
    protected Dictionary<int, GH_LevelInfo> mMapUnitsID = new Dictionary<int, GH_LevelInfo>();


	// Use this for initialization
	public GH_LevelConfig()
    {

	}

    /// <summary>
    /// Clears both maps first. An empty file returns false with nothing loaded, and a row that
    /// fails to parse throws out of Load.
    /// </summary>
    public bool Load(string path, string fileName)
    {
        this.Clear();

        System.GC.Collect();

        string allText = GH_Application.LoadTXTFile(path, fileName);
        if (allText.Equals(string.Empty))
            return false;
        string[] lines = allText.Split("\r\n".ToCharArray());
        string[] words = null;
        for (int i = 1, imax = lines.Length; i < imax; ++i)
        {
            if (lines[i].Equals(string.Empty))
                continue;
            words = lines[i].Split("\t".ToCharArray());
            // Needs at least nine tab-separated columns. The speed scale is read with a dot as
            // its decimal separator, whatever the device's locale.
            this.AddLevel(int.Parse(words[0]), int.Parse(words[1]), words[2],
                float.Parse(words[3], CultureInfo.InvariantCulture), words[4], words[5], words[6], words[7], words[8]);
        }
        return true;
    }

    /// <summary>
    /// A row is rejected if either its index or its ID is already taken. This keeps the two maps
    /// holding exactly the same records, and the first row loaded wins.
    /// </summary>
    public bool AddLevel(int index, int id, string fileName, float spdScale,
        string fileNameTarget, string fileNameScene,
        string levelParam00, string levelParam01, string levelParam02)
    {
        if (this.mMapUnitsIndex.ContainsKey(index) ||
            this.mMapUnitsID.ContainsKey(id))
            return false;

        GH_LevelInfo info = new GH_LevelInfo();
        info.mIndex = index;
        info.mID = id;
        info.mFileName = fileName;
        info.mSpeedScale = spdScale;
        info.mFileNameTarget = fileNameTarget;
        info.mFileNameScene = fileNameScene;
        info.mParam00 = levelParam00;
        info.mParam01 = levelParam01;
        info.mParam02 = levelParam02;
        this.mMapUnitsIndex.Add(info.mIndex, info);
        this.mMapUnitsID.Add(info.mID, info);
        return true;
    }

    /// <summary>
    /// On a miss, it returns false and leaves info as the caller passed it.
    /// </summary>
    public bool GetLevelByIndex(int index, ref GH_LevelInfo info)
    {
        if (!this.mMapUnitsIndex.ContainsKey(index))
            return false;
        info = this.mMapUnitsIndex[index];
        return true;
    }

    /// <summary>
    /// Works the same way as GetLevelByIndex, but looks the record up by ID.
    /// </summary>
    public bool GetLevelByID(int id, ref GH_LevelInfo info)
    {
        if (!this.mMapUnitsID.ContainsKey(id))
            return false;
        info = this.mMapUnitsID[id];
        return true;
    }

    public bool IsLevelExistByIndex(int index)
    {
        return this.mMapUnitsIndex.ContainsKey(index);
    }

    public bool IsLevelExistByID(int id)
    {
        return this.mMapUnitsID.ContainsKey(id);
    }

    public void Clear()
    {
        this.mMapUnitsIndex.Clear();
        this.mMapUnitsID.Clear();
    }
}
