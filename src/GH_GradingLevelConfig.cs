/*
 * Maps each grading level to the stars it needs and the lives it grants, loaded from a
 * tab-separated table into a lazily created singleton.
 */
using System;
using System.Collections.Generic;

public class GH_GradingLevelInfo
{
	public int mGrading;
	public int mNeedStar;
	public int mAddLife;
}

public class GH_GradingLevelConfig {

	private static GH_GradingLevelConfig mInstance = null;
	private Dictionary<int, GH_GradingLevelInfo> mMapGradingLevelInfo = new Dictionary<int, GH_GradingLevelInfo>();

	public GH_GradingLevelConfig()
	{

	}
	
	public static GH_GradingLevelConfig Instance()
	{
		if(mInstance == null)
		{
			mInstance = new GH_GradingLevelConfig();
		}
		return mInstance;
	}
	
	/// <summary>
	/// Each row needs three integer columns, and parsing starts after the first four entries of
	/// lines. An empty file returns false and leaves the table empty.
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
			AddLevelInfo(int.Parse(words[0]),
				int.Parse(words[1]), int.Parse(words[2]));
		}
		return true;
	}

	/// <summary>
	/// A repeated grading value is rejected, so the first row loaded wins.
	/// </summary>
	public bool AddLevelInfo(int grading, int needStar, int addLife)
	{
		if(this.mMapGradingLevelInfo.ContainsKey(grading))
		{
			return false;
		}
		
		GH_GradingLevelInfo levelInfo = new GH_GradingLevelInfo();
		levelInfo.mAddLife = addLife;
		levelInfo.mGrading = grading;
		levelInfo.mNeedStar = needStar;
		this.mMapGradingLevelInfo.Add(grading, levelInfo);
		return true;
	}

	/// <summary>
	/// Returns null when the grading is not in the table.
	/// </summary>
	public GH_GradingLevelInfo GetLevelInfo(int grading)
	{
		if(!this.mMapGradingLevelInfo.ContainsKey(grading))
		{
			return null;
		}

		return this.mMapGradingLevelInfo[grading];
	}

	private void Clear()
	{
		this.mMapGradingLevelInfo.Clear();
	}
}
