/*
 * Loads a list of scene objects from a tab-separated file. Each row gives an ID, a 2D position, a
 * rotation and a convex flag. Rows are kept in file order, and repeated IDs are kept as well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GH_ObjectInfo
{
    public int mID = -1;
    public Vector2 mPos;
    public float mRotate;
    public bool mConvex;
}

public class GH_LevelSceneConfig
{
    protected List<GH_ObjectInfo> mListObjects = new List<GH_ObjectInfo>();

    // Use this for initialization
    public GH_LevelSceneConfig()
    {

    }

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
            // The convex column goes through bool.Parse, so it must read "True" or "False", in any
            // letter case.
            words = lines[i].Split("\t".ToCharArray());
            this.AddObject(int.Parse(words[0]),
                new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture),
                    float.Parse(words[2], CultureInfo.InvariantCulture)),
                float.Parse(words[3], CultureInfo.InvariantCulture), bool.Parse(words[4]));
        }
        return true;
    }

    /// <summary>
    /// Never rejects an entry and always returns true.
    /// </summary>
    public bool AddObject(int id, Vector2 pos, float rot, bool convex)
    {
        GH_ObjectInfo info = new GH_ObjectInfo();
        info.mID = id;
        info.mPos = pos;
        info.mRotate = rot;
        info.mConvex = convex;
        this.mListObjects.Add(info);
        return true;
    }

    /// <summary>
    /// Returns the internal list itself, so Clear or a later Load empties the list a caller is
    /// holding.
    /// </summary>
    public List<GH_ObjectInfo> GetSceneObjects()
    {
        return this.mListObjects;
    }

    public void Clear()
    {
        this.mListObjects.Clear();
    }
}
