/*
 * A lazily created single instance keeps object definitions by id. Load rebuilds the map from a
 * tab-separated text table, and Get looks entries up; the backpack tooltip uses these entries for
 * titles, descriptions and the use flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GH_ObjDefineManager
{
	protected Dictionary<int, GH_ObjDefine> mMapObjDefine = new Dictionary<int, GH_ObjDefine>();
	protected static GH_ObjDefineManager mInstance = null;

	public static GH_ObjDefineManager instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GH_ObjDefineManager();
			}
			return mInstance;
		}
	}

	public bool Load(string path, string fileName)
	{
		// Existing definitions are cleared first, so a failed or empty load leaves the map empty.
		mMapObjDefine.Clear();
		GC.Collect();
		GH_ObjDefine define = null;
		string content = GH_Application.LoadTXTFile(path, fileName);
		if (content.Equals(string.Empty))
		{
			return false;
		}
		// CRLF line endings are read as LF; the loop skips empty lines.
		string[] lines = content.Split("\r\n".ToCharArray());
		string[] fields = null;
		// Parsing starts at entry 4 of the split array, which skips the leading entries. Each row
		// needs at least 17 tab-separated fields, and a repeated id makes Dictionary.Add throw.
		for (int i = 4, count = lines.Length; i < count; i++)
		{
			if (lines[i].Equals(string.Empty))
			{
				continue;
			}
			fields = lines[i].Split("\t".ToCharArray());
			define = new GH_ObjDefine();
			define.mID = int.Parse(fields[0]);
			define.mIcon = fields[1];
			define.mBaseRes = fields[2];
			define.mNormalRes = fields[3];
			define.mFearRes = fields[4];
			define.mBombRes = fields[5];
			define.mStarRes = fields[6];
			define.mRowClearRes = fields[7];
			define.mBombLightRes = fields[8];
			define.mStarLightRes = fields[9];
			define.mRowClearLightRes = fields[10];
			define.mOnTriggerType = fields[11];
			if (!define.mOnTriggerType.Equals("-"))
			{
				// The value is parsed with the invariant culture, so a dot is the decimal
				// separator whatever the device locale.
				define.mOnTriggerValue = float.Parse(fields[12], System.Globalization.CultureInfo.InvariantCulture);
			}
			define.mDesc = fields[13];
			define.mBackPackUse = fields[14];
			define.mShopItemDesc = fields[15];
			define.mAssignShow = fields[16];
			mMapObjDefine.Add(define.mID, define);
		}
		return true;
	}

	/// <summary>
	/// On a miss it logs a warning, returns false and leaves define unchanged.
	/// </summary>
	public bool Get(int key, ref GH_ObjDefine define)
	{
		if (!mMapObjDefine.ContainsKey(key))
		{
			Debug.LogWarning("GH_ObjDefineManager::Get(" + key + ") failed!");
			return false;
		}
		define = mMapObjDefine[key];
		return true;
	}
}
