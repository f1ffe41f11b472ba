/*
 * Stores integer preferences in one of two places, chosen by mEditVersion. When it is on, values
 * live in an in-memory dictionary; when it is off, calls go straight to Unity's PlayerPrefs. In
 * edit mode Save only raises mSaveFlag, and FixedUpdate performs the deferred save and clears the
 * flag, so it must be called regularly.
 */
using System.Collections.Generic;
using UnityEngine;

public class GH_PlayerPrefs
{
    public static bool mEditVersion = false;

    public static Dictionary<string, int> mPlayerPrefs = new Dictionary<string, int>();
    public static bool mSaveFlag = false;

    public static bool Load()
    {
        if (mEditVersion == false)
            return false;
        return true;
    }

    public static void SetInt(string key, int val)
    {
        if (mEditVersion == true)
        {
            mPlayerPrefs[key] = val;
        }
        else
        {
            PlayerPrefs.SetInt(key, val);
        }
    }

    public static int GetInt(string key, int defaultVal)
    {
        int iGetVal = defaultVal;
        // In edit mode a missing key is stored with its default. For example, GetInt("x", 5)
        // records 5, and later calls return 5 even if they pass a different default.
        if (mEditVersion == true)
        {
            if (mPlayerPrefs.ContainsKey(key) == true)
            {
                iGetVal = mPlayerPrefs[key];
            }
            else
            {
                mPlayerPrefs[key] = iGetVal;
            }
        }
        else
        {
            iGetVal = PlayerPrefs.GetInt(key, defaultVal);
        }

        return iGetVal;
    }

    public static void Save()
    {
        if (mEditVersion == true)
        {
            mSaveFlag = true;
        }
        else
        {
            PlayerPrefs.Save();
        }
    }

    public static bool _save()
    {
        return true;
    }

    public static void FixedUpdate()
    {
        if (mSaveFlag == true)
        {
            if (mEditVersion == true)
            {
                _save();
            }
            else
            {
                PlayerPrefs.Save();
            }

            mSaveFlag = false;
        }
    }

}
