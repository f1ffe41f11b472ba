/*
 * Holds the chapter table, where each row has an ID, a name, a range of small-level numbers and a
 * star requirement. The table sits in a lazily created singleton and is keyed by chapter ID.
 */
using System;
using System.Collections.Generic;

public class GH_UILevelInfo
{
	public int mBigLevelId;
	public string mBigLevelName = string.Empty;
	public int mSmallLevelStart;
	public int mSmallLevelEnd;
	public int mNeedStar;
}

public class GH_GameEnterUILevelConfig
{
	private Dictionary<int, GH_UILevelInfo> mMapUILevelInfo = new Dictionary<int, GH_UILevelInfo>();

	private static GH_GameEnterUILevelConfig mInstance = null;

	public static GH_GameEnterUILevelConfig Instance()
	{
		if(mInstance == null)
		{
			mInstance = new GH_GameEnterUILevelConfig();
		}
		return mInstance;
	}

	/// <summary>
	/// Rows start after the first four entries of lines, and each row needs five tab-separated
	/// columns. Clear runs first, so a reload replaces the whole table.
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
		for (int i = 4, imax = lines.Length; i < imax; ++i)
		{
			if (lines[i].Equals(string.Empty))
				continue;
			words = lines[i].Split("\t".ToCharArray());
			AddLevelInfo(int.Parse(words[0]), words[1], 
				int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4]));
		}
		return true;
	}

	/// <summary>
	/// Returns false and keeps the first entry when the chapter ID already exists.
	/// </summary>
	public bool AddLevelInfo(int bigLevelId, string bigLevelName, int smallLevelStart, int smallLevelEnd, int needStar)
	{
		if(this.mMapUILevelInfo.ContainsKey(bigLevelId))
		{
			return false;
		}

		GH_UILevelInfo levelInfo = new GH_UILevelInfo();
		levelInfo.mBigLevelId = bigLevelId;
		levelInfo.mBigLevelName = bigLevelName;
		levelInfo.mNeedStar = needStar;
		levelInfo.mSmallLevelEnd = smallLevelEnd;
		levelInfo.mSmallLevelStart = smallLevelStart;
		this.mMapUILevelInfo.Add(bigLevelId, levelInfo);
		return true;
	}

	/// <summary>
	/// Returns null for an unknown ID, so callers must check the result.
	/// </summary>
	public GH_UILevelInfo GetUILevelInfoById(int id)
	{
		if(!this.mMapUILevelInfo.ContainsKey(id))
		{
			return null;
		}

		return this.mMapUILevelInfo[id];
	}

	public int GetBigLevelCount()
	{
		return mMapUILevelInfo.Count;
	}

	private void Clear()
	{
		this.mMapUILevelInfo.Clear();
	}
}
