/*
 * Loads per-level cooking parameters from a tab-separated text file into a dictionary keyed by
 * level ID and looks them up by ID. Load clears earlier entries first, so after a failed or
 * interrupted load only the rows read so far remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GH_GameCookLevelInfo
{
    public float mHotParam;                     // 火候
    public float mNormalParam;                  // 正常水位

    public int mLevelID = -1;
}

public class GH_GameCookLevelConfig
{
    protected Dictionary<int, GH_GameCookLevelInfo> mMapLevelInfo = new Dictionary<int, GH_GameCookLevelInfo>();

    public bool Load(string path, string fileName)
    {
        Clear();
        System.GC.Collect();

        string allInfo = GH_Application.LoadTXTFile(path, fileName);

        // An empty file returns false with the table already cleared.
        if (allInfo.Equals(string.Empty))
        {
            return false;
        }

        // CRLF line endings are read as LF. Empty lines are skipped below.
        string[] lineInfos= allInfo.Split("\r\n".ToCharArray());
        string[] propInfo = null;

        // Rows 0 to 3 are header rows.
        for (int i = 4, length = lineInfos.Length; i < length; ++i)
        {
            if(lineInfos[i].Equals(string.Empty))
            {
                continue;
            }

            // Column 0 is the level ID, 1 the hot param and 2 the normal param; extra columns are
            // ignored.
            propInfo = lineInfos[i].Split("\t".ToCharArray());

            // A malformed row throws. Decimals are read with a dot, whatever the device's locale.
            AddLevel(int.Parse(propInfo[0]), float.Parse(propInfo[1], CultureInfo.InvariantCulture),
                float.Parse(propInfo[2], CultureInfo.InvariantCulture));
        }

        return true;

    }

    /// <summary>
    /// Returns false and leaves info untouched when the ID is absent; on success info refers to the
    /// stored object, so changes through it alter the table.
    /// </summary>
    public bool GetLevelByID(int id, ref GH_GameCookLevelInfo info)
    {
        if(!mMapLevelInfo.ContainsKey(id))
        {
            return false;
        }

        info = mMapLevelInfo[id];        
        return true;
    }

    protected bool AddLevel(int id, float hotParam, float normalParam)
    {
        // A duplicate ID is rejected, so the first row for an ID wins; Load ignores this return
        // value.
        if (mMapLevelInfo.ContainsKey(id))
        {
            return false;
        }

        GH_GameCookLevelInfo info = new GH_GameCookLevelInfo();
        info.mLevelID = id;
        info.mHotParam = hotParam;
        info.mNormalParam = normalParam;

        mMapLevelInfo.Add(info.mLevelID, info);

        return true;
    }

    public void Clear()
    {
        mMapLevelInfo.Clear();
    }    
}
