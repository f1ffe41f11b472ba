/*
 * Models one cell of the drop-puzzle grid: the object on it, its cell type, an optional moveable
 * obstacle, an ice count and links to neighbor cells in mNearby. Matching is a recursive flood
 * fill. DoMark groups connected equal objects under a serial number in the static mTilesMarked,
 * and DoMarkTempEffect builds a preview group in the static mMarkTemp. DoTrigger scores and hides
 * an object, damages neighbors (protect layers, bugs, weeds) and reduces ice, while DoTurnSkill
 * turns a group's first-dropped object into a skill object. The static lists and flags are shared
 * by every tile; this code only adds to them or sets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GH_DropTile
{
    //mark children
    public bool mSearchFlag;
    /// <summary>
    /// Visited flag for the DoFillMarkTemp preview fill, kept apart from mSearchFlag so a preview
    /// does not disturb a real marking pass.
    /// </summary>
    public bool mTempSearchFlag;
    protected GH_SceneMoveable mMoveable;
    //每次清除可消除物件的累加值
    public static int mClearIndex = 0;
    protected int mIceCount;
    //瓦片节点
    protected GameObject mTileBG;
    /// <summary>
    /// Set to true by any tile whose DoTrigger gets past its early returns.
    /// </summary>
    public static bool mTriggerFlag = false;
    /// <summary>
    /// marked children.
    /// </summary>
    public static Dictionary<int, List<GH_DropTile>> mTilesMarked = new Dictionary<int, List<GH_DropTile>>();
    public static List<GH_DropSkillInfo> mTilesSkill = new List<GH_DropSkillInfo>();
    /// <summary>
    /// Object IDs of neighbors that already lost a protect layer; DoTrigger checks it so that no
    /// object loses more than one layer while its ID stays in the list.
    /// </summary>
    public static List<int> mTilesLayer = new List<int>();

    //基本资讯
    public Vector2 mIndex = Vector2.zero;
    /// <summary>
    /// Serial number of the last DoMark group this tile joined; -1 until it is marked.
    /// </summary>
    public int mMarkIndex = -1;
    protected GH_DropObject mDropObject;
    /// <summary>
    /// nearby.
    /// </summary>
    public GH_DropTile[] mNearby = new GH_DropTile[(int)TileNearby.tn_max];
    protected emTileType mTileType;
    #region Tile Logic
    /// <summary>
    /// Maps the four colored object types to their score colors; an empty tile or any other type
    /// gets COLOR_DEFAULT.
    /// </summary>
    public Color GetTileColor()
    {
        if (mDropObject != null)
        {
            switch (mDropObject.mType)
            {
                case emDropObjecType.dot_tile_0:
                    return GH_NoticeTextLuancher.SCORE_R;
                case emDropObjecType.dot_tile_1:
                    return GH_NoticeTextLuancher.SCORE_Y;
                case emDropObjecType.dot_tile_2:
                    return GH_NoticeTextLuancher.SCORE_G;
                case emDropObjecType.dot_tile_3:
                    return GH_NoticeTextLuancher.SCORE_B;
            }
        }
        return GH_NoticeTextLuancher.COLOR_DEFAULT;
    }

    /// <summary>
    /// Scores only an empty tile. Score = mSpaceScore + mSpaceEXScore * mClearIndex; with values 10
    /// and 5 and mClearIndex 2, it adds 20 and then advances mClearIndex to 3. The text and
    /// animation are lifted half a tile above the cell point.
    /// </summary>
    public void DoClearScore()
    {
        if (mDropObject == null)
        {
            int score = GH_DropScoreInfo.mSpaceScore + GH_DropScoreInfo.mSpaceEXScore * mClearIndex;
            GH_DropScore.instance.AddScore(score);
            // luanch a text on the tile 
            Vector3 pos = GH_DropTilesBox.Instance().GetTilePoint(mIndex);
            pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
            GH_GameStageDropDriver.instance.LuanchAnimation(pos, "anim12_", 0.0f, false);
            GameObject go = null;
            GH_NoticeTextLuancher.instance.LuanchScore(pos, string.Empty + score, ref go, GH_NoticeTextLuancher.SCORE_P);
            mClearIndex += 1;
        }
    }

    /// <summary>
    /// Returns null rather than an empty array when no neighbor passes IsMoveable, so callers must
    /// check for null.
    /// </summary>
    public GH_DropTile[] GetMoveableNearby()
    {
        GH_DropTile[] result = null;
        List<GH_DropTile> pTileList = new List<GH_DropTile>();
        for (int i = 0, icnt = mNearby.Length; i < icnt; i++)
        {
            if (mNearby[i] != null && mNearby[i].IsMoveable() == true)
            {
                pTileList.Add(mNearby[i]);
            }
        }

        if (pTileList.Count > 0)
        {
            return pTileList.ToArray();
        }
        return result;
    }

    /// <summary>
    /// Looks at the direct top neighbor only; a missing neighbor gives false.
    /// </summary>
    public bool IsTop()
    {
        GH_DropTile tile = this;
        tile = tile.mNearby[(int)TileNearby.tn_top];
        if (tile != null && tile.TileType == emTileType.tt_topend)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks down the column. It returns true if it runs off the grid having met only empty tiles
    /// (an immediately missing bottom neighbor counts). It returns false at the first occupied tile
    /// below.
    /// </summary>
    public bool IsBottom()
    {
        GH_DropTile tile = this;
        while (true)
        {
            tile = tile.mNearby[(int)TileNearby.tn_bottom];
            if (tile == null)
            {
                return true;
            }
            if (tile.IsEmpty() == false)
            {
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断块是否属于可移动的
    /// </summary>
    /// <returns></returns>
    public bool IsMoveable()
    {
        // Needs an object, a normal cell and no obstacle; rock, weed and topend cells never
        // qualify.
        return (IsEmpty() == false && mTileType == emTileType.tt_normal && mMoveable == null);
    }

    /// <summary>
    /// 有技能的块
    /// </summary>
    /// <returns></returns>
    public bool IsSkill()
    {
        if (mDropObject == null)
        {
            return false;
        }
        return (mDropObject.skillType != emSkillType.st_default);
    }

    public bool IsEmpty()
    {
        return (mDropObject == null);
    }

    /// <summary>
    /// The loop counter only advances when a normal cell is found above, so it climbs past
    /// non-normal cells. It returns true only if it reaches the top (null or topend) without
    /// meeting a normal cell and the column has no safe mark. A normal cell directly above gives
    /// false at once.
    /// </summary>
    public bool IsDangerous()
    {
        GH_DropTile tile = null;
        tile = this;
        GH_DropTilesBox box = GH_DropTilesBox.Instance();
        for (int i = 0; i < 1; )
        {
            tile = tile.mNearby[(int)TileNearby.tn_top];
            if (tile == null || tile.mTileType == emTileType.tt_topend)
            {
                if (box.IsColumnSafeMark((int)mIndex.x) == false)
                {
                    return true;
                }
                else
                {
                    break;
                }
            }
            if (tile.TileType == emTileType.tt_normal)
            {
                i++;
            }
        }
        return false;
    }

    /// <summary>
    /// Two tiles match only if both hold objects of the same dropobjType, both objects are
    /// trigger-able and their protect layers are equal; an empty side always gives false.
    /// </summary>
    public bool IsEqual(GH_DropTile tile)
    {
        if (mDropObject == null || tile.mDropObject == null)
        {
            return false;
        }
        if ((mDropObject.dropobjType == tile.mDropObject.dropobjType) && (mDropObject.IsTriggerAble()) && (tile.mDropObject.IsTriggerAble()))
        {
            if (mDropObject.protectLayer == tile.mDropObject.protectLayer)
            {
                return true;
            }
        }
        return false;
    }

    #region Drop Things

    /// <summary>
    /// The object starts at row BOX_HEIGHT in this tile's column and falls to this tile.
    /// mSpeedScale is static, so 0.025 applies to every GH_DropObject, not just this one.
    /// </summary>
    public void DoDropFromTop(bool enableFinishedCall = true, bool setToTarget = false)
    {
        if (mTileType != emTileType.tt_normal)
        {
            return;
        }
        if (mDropObject == null)
        {
            Debug.LogError("GH_DropTile::DoDropFromTop mDropObject == null");
            return;
        }
        mDropObject.mCurrentTile = new Vector2(mIndex.x, (float)GH_DropTilesBox.BOX_HEIGHT);
        mDropObject.mTargetTile = mIndex;
        GH_DropObject.mSpeedScale = 0.025f;
        mDropObject.Drop(enableFinishedCall, true, setToTarget);
    }

    /// <summary>
    /// Unlike the Vector2 overload, this one accepts only normal cells, not topend.
    /// </summary>
    public void DoMoveFrom(int columnIndex, int rowIndex, bool enableFinishedCall, bool anim = true, float speedScale = 0.1f)
    {
        if (mTileType != emTileType.tt_normal)
        {
            return;
        }
        if (mDropObject == null)
        {
            Debug.LogError("GH_DropTile::DoDropFromTop mDropObject == null");
            return;
        }
        mDropObject.mCurrentTile = new Vector2(columnIndex, rowIndex);
        mDropObject.mTargetTile = mIndex;
        GH_DropObject.mSpeedScale = speedScale;
        mDropObject.Drop(enableFinishedCall, anim);
    }

    /// <summary>
    /// Accepts normal and topend cells; speedScale is written to the shared static speed before
    /// Drop runs.
    /// </summary>
    public void DoMoveFrom(Vector2 currentIndex, bool enableFinishedCall, bool anim = true, float speedScale = 0.1f)
    {
        if (mTileType != emTileType.tt_normal && mTileType != emTileType.tt_topend)
        {
            return;
        }
        if (mDropObject == null)
        {
            Debug.LogError("GH_DropTile::DoMoveFrom mDropObject == null");
            return;
        }
        mDropObject.mCurrentTile = currentIndex;
        mDropObject.mTargetTile = mIndex;
        GH_DropObject.mSpeedScale = speedScale;
        mDropObject.Drop(enableFinishedCall, anim);
    }

    /// <summary>
    /// Links both ways (tile to object and object back to tile); a previous object's mTile is left
    /// as it was. Only normal and topend cells accept an object.
    /// </summary>
    public bool SetDropObject(GH_DropObject dropObject)
    {
        if (mTileType != emTileType.tt_normal && mTileType != emTileType.tt_topend)
        {
            return false;
        }
        if (dropObject == null)
        {
            Debug.LogError("GH_DropTile::SetDropObject dropObject == null");
            return false;
        }
        mDropObject = dropObject;
        mDropObject.mTile = this;
        return true;
    }
    #endregion
    #region Mark Children
    /// <summary>
    /// 当前块是否可被搜索匹配标记，已标记，非normal，有移动障碍物的不可被标记
    /// </summary>
    /// <returns></returns>
    public bool IsMarkAble()
    {
        return (mSearchFlag == false && mTileType == emTileType.tt_normal && mMoveable == null);
    }

    // 判断当前块背景为Null或TopEnd
    public bool IsBGNull()
    {
        return (mTileType == emTileType.tt_null || mTileType == emTileType.tt_topend);
    }

    /// <summary>
    /// Recursive flood fill. The first call (firstDrop true by default) flags its object as
    /// first-dropped, and each recursive call passes false. Neighbors join only if IsEqual and
    /// normal, and IsMarkAble stops revisits through mSearchFlag. Every reached tile is appended to
    /// mTilesMarked[serialNumber].
    /// </summary>
    public void DoMark(int serialNumber, bool firstDrop = true)
    {
        if (IsMarkAble() == false)
        {
            return;
        }
        mMarkIndex = serialNumber;
        mSearchFlag = true;
        List<GH_DropTile> pTileList = null;
        if (mTilesMarked.ContainsKey(serialNumber) == false)
        {
            mTilesMarked.Add(serialNumber, new List<GH_DropTile>());
        }
        pTileList = mTilesMarked[serialNumber];
        pTileList.Add(this);
        mDropObject.mFirstDrop = firstDrop;
        for (int i = 0; i < (int)TileNearby.tn_max; i++)
        {
            if (mNearby[i] != null && mNearby[i].IsEqual(this) == true && mNearby[i].mTileType == emTileType.tt_normal)
            {
                mNearby[i].DoMark(serialNumber, false);
            }
        }
    }

    /// <summary>
    /// Undoes DoMark's per-tile state; the tile stays in mTilesMarked.
    /// </summary>
    public void DoClearMark()
    {
        mSearchFlag = false;
        if (mDropObject != null)
        {
            mDropObject.mFirstDrop = false;
        }
    }

    #endregion
    #region Destroy
    /// <summary>
    /// 将块上的对象清除。
    /// </summary>
    public void DoEmpty()
    {
        if (mTileType != emTileType.tt_normal && mTileType != emTileType.tt_topend)
        {
            return;
        }
        mSearchFlag = false;
        mDropObject.mFirstDrop = false;
        mDropObject = null;
    }

    /// <summary>
    /// Checkerboard background by cell parity: (2,4) sums to 6, even, giving tile_bg1; (2,3) sums
    /// to 5, giving tile_bg2. Also turns the cell into a normal cell; DoTrigger uses it when rocks
    /// and weeds break.
    /// </summary>
    public void DoTileNormal()
    {
        GH_DropSceneTileObject tileBGObject = tileBG.GetComponent<GH_DropSceneTileObject>();
        int indexX = (int)mIndex.x;
        int indexY = (int)mIndex.y;
        if ((indexX + indexY) % 2 == 0)
        {
            tileBGObject.ShowBG(true, "tile_bg1", 1f);
        }
        else
        {
            tileBGObject.ShowBG(true, "tile_bg2", 1f);
        }
        mTileType = emTileType.tt_normal;
    }
    #endregion
    #region Turn Skill
    /// <summary>
    /// Refuses when the cell is not normal, the object is missing, already has a skill or has
    /// protect layers (unless ignoreLayer), or the level forbids the skill. Unless ignoreLevel is
    /// set, level 1 allows none, level 2 blocks star and bomb_star, and level 3 blocks bomb_star.
    /// </summary>
    public bool DoTurnSkill(emSkillType sType, int serialNumber, bool ignoreLevel = false, bool ignoreLayer = false, bool playAni = false)
    {
        if (mTileType != emTileType.tt_normal || sType == emSkillType.st_default || mDropObject == null)
        {
            return false;
        }
        if (mDropObject.mSkillType != emSkillType.st_default)
        {
            return false;
        }
        if (ignoreLayer == false && mDropObject.protectLayer > 0)
        {
            return false;
        }
        if (ignoreLevel == false)
        {
            int level = GH_GameStageDropDriver.instance.currentLevel.mLevelID;
            switch (level)
            {
                case 1:
                    return false;
                case 2:
                    if (sType == emSkillType.st_star || sType == emSkillType.st_bomb_star)
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (sType == emSkillType.st_bomb_star)
                    {
                        return false;
                    }
                    break;
            }
        }
        // Only the group's origin object (mFirstDrop, set by DoMark) turns. The origin is first
        // triggered with hideObject false so it scores but stays, then it gets the new skill.
        // mSkillSerialNumber makes DoTrigger skip it for the same serial.
        if (mDropObject.mFirstDrop == true)
        {
            DoTrigger(serialNumber, true, mDropObject.skillType, false);
            mDropObject.SetInfo(mDropObject.dropobjType, sType, 0, true);
            mDropObject.mSkillSerialNumber = serialNumber;
            mSearchFlag = false;
            if (playAni)
            {
                Vector3 pos = mDropObject.transform.localPosition;
                pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
                GH_GameStageDropDriver.instance.LuanchAnimation(pos, "turn_skill", -5f, false);
            }
            GH_AudioControl.instance.Play("TPS_BOX_CRACK2");
            return true;
        }
        return false;
    }
    #endregion
    #region Trigger
    /// <summary>
    /// The plain bug is removable by any object type; each other bug variant only by its one
    /// matching tile type. Other moveables give false.
    /// </summary>
    public static bool IsBugRemoveAble(emDropSceneMoveable moveable, emDropObjecType objType)
    {
        bool result = false;

        switch (moveable)
        {
            case emDropSceneMoveable.dsm_bug:
                result = true;
                break;
            case emDropSceneMoveable.dsm_bug_r:
                if (objType == emDropObjecType.dot_tile_0)
                {
                    result = true;
                }
                break;
            case emDropSceneMoveable.dsm_bug_y:
                if (objType == emDropObjecType.dot_tile_1)
                {
                    result = true;
                }
                break;
            case emDropSceneMoveable.dsm_bug_g:
                if (objType == emDropObjecType.dot_tile_2)
                {
                    result = true;
                }
                break;
            case emDropSceneMoveable.dsm_bug_b:
                if (objType == emDropObjecType.dot_tile_3)
                {
                    result = true;
                }
                break;
        }

        return result;
    }

    public static bool IsWeed(emTileType type)
    {
        if(type == emTileType.tt_weed ||
            type == emTileType.tt_weed_0 ||
            type == emTileType.tt_weed_1 ||
            type == emTileType.tt_weed_2 ||
            type == emTileType.tt_weed_3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Break animation name per weed type; any non-weed type gets an empty string.
    /// </summary>
    public static string GetWeedBreakName(emTileType tileType)
    {
        string result = string.Empty;

        switch (tileType)
        {
            case emTileType.tt_weed:
                result = "weed_break_4";
                break;
            case emTileType.tt_weed_0:
                result = "weed_break";
                break;
            case emTileType.tt_weed_1:
                result = "weed_break_1";
                break;
            case emTileType.tt_weed_2:
                result = "weed_break_2";
                break;
            case emTileType.tt_weed_3:
                result = "weed_break_3";
                break;
        }

        return result;
    }

    /// <summary>
    /// Returns the score added, or 0 when nothing was triggered. hideObject false keeps the object
    /// on the tile, and keepNearby skips damage to neighbors.
    /// </summary>
    public int DoTrigger(int skillSerialNumber, bool sound = true, emSkillType triggerSkillType = emSkillType.st_default, bool hideObject = true, float delay = 0f, bool keepNearby = false)
    {
        //Object is releasing, Wrong using.
        if (mDropObject != null && mDropObject.IsTriggerAble() == false)
        {
            return 0;
        }
        // Rock and weed cells are broken into normal cells and return without triggering an
        // object. An obstacle is removed, and the object under it is then triggered if there is
        // one.
        if (mTileType == emTileType.tt_rock || IsWeed(mTileType) || mMoveable != null)
        {
            if (mTileType == emTileType.tt_rock || IsWeed(mTileType))
            {
                Vector3 destroyPos = GH_DropTilesBox.Instance().GetTilePoint(mIndex);
                destroyPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
                if (mTileType == emTileType.tt_rock)
                {
                    GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_rock, 1, tileBG.transform.position);
                    GH_GameStageDropDriver.instance.LuanchAnimation(destroyPos, "rock_break", -5f, false);
                }
                else if (IsWeed(mTileType))
                {
                    GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_weed, 1, tileBG.transform.position);
                    GH_GameStageDropDriver.instance.LuanchAnimation(destroyPos, GetWeedBreakName(mTileType), -5f, false);
                }
                DoTileNormal();
                return 0;
            }
            else if (mMoveable != null)
            {
                GH_DropTilesBox.Instance().RemoveMoveable(mMoveable);
            }
            //If there is an object on tile, trigger it.
            if (mDropObject == null)   //Temp for move count dosn't decrease.
            {
                return 0;
            }
        }
        else if (mTileType != emTileType.tt_normal || mDropObject == null || mDropObject.mTile == null || (mDropObject.skillType != emSkillType.st_default && mDropObject.mSkillSerialNumber == skillSerialNumber))
        {
            return 0;
        }

        int result = 0;
        mTriggerFlag = true;
        mSearchFlag = false;
        bool skillTrigger = false;
        //set to protect layers;
        if (keepNearby == false)
        {
            // Neighbor damage: a matching bug is removed, and otherwise a neighbor without an
            // obstacle loses one protect layer. The scale-in plays only when ReduceProtectLayer
            // reports success.
            for (int index = 0; index < (int)TileNearby.tn_max; index++)
            {
                skillTrigger = false;
                if (mNearby[index] != null && mNearby[index].IsEmpty() == false && mNearby[index].mTileType == emTileType.tt_normal)
                {
                    /** The bug is removable. */
                    if (mDropObject != null && mNearby[index].mMoveable != null && IsBugRemoveAble(mNearby[index].mMoveable.mType, mDropObject.mType) == true)
                    {
                        GH_DropTilesBox.Instance().RemoveMoveable(mNearby[index].mMoveable);
                        skillTrigger = true;
                    }

                    /** Reduce the ice layer of nearby tiles triggered */
                    if (mTilesLayer.Contains(mNearby[index].dropObject.mID) == false)
                    {
                        mTilesLayer.Add(mNearby[index].dropObject.mID);
                        if (mNearby[index].mMoveable == null && skillTrigger == false && mNearby[index].dropObject.ReduceProtectLayer(1))
                        {
                            mNearby[index].dropObject.DoScaleIn(0.0f, 1.0f, 0.75F);
                        }
                    }
                }
                else if (mNearby[index] != null && IsWeed(mNearby[index].mTileType))
                {
                    // Each of the four colored weeds breaks only next to one object type; the
                    // plain weed breaks next to any object.
                    bool breakWeed = false;
                    
                    switch(mNearby[index].mTileType)
                    {
                        case emTileType.tt_weed_0:
                            if(mDropObject != null && mDropObject.mType == emDropObjecType.dot_tile_2)
                            {
                                breakWeed = true;
                            }
                            break;
                        case emTileType.tt_weed_1:
                            if (mDropObject != null && mDropObject.mType == emDropObjecType.dot_tile_0)
                            {
                                breakWeed = true;
                            }
                            break;
                        case emTileType.tt_weed_2:
                            if (mDropObject != null && mDropObject.mType == emDropObjecType.dot_tile_1)
                            {
                                breakWeed = true;
                            }
                            break;
                        case emTileType.tt_weed_3:
                            if (mDropObject != null && mDropObject.mType == emDropObjecType.dot_tile_3)
                            {
                                breakWeed = true;
                            }
                            break;
                        case emTileType.tt_weed:
                            if (mDropObject != null)
                            {
                                breakWeed = true;
                            }
                            break;
                        default:
                            break;
                    }

                    if(breakWeed)
                    {
                        GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_weed, 1, mNearby[index].tileBG.transform.position);

                        Vector3 dPos = GH_DropTilesBox.Instance().GetTilePoint(mNearby[index].mIndex);
                        dPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
                        GH_GameStageDropDriver.instance.LuanchAnimation(dPos, GetWeedBreakName(mNearby[index].mTileType), -5f, false);
                        mNearby[index].DoTileNormal();
                    }
                }
            }
        }
        GH_GameStageDropDriver g = GH_GameStageDropDriver.instance;
        // Only the first trigger after the driver flag is cleared records the start position and
        // color, so later triggers in the same chain do not overwrite them.
        if (GH_GameStageDropDriver.mTriggerFlag == false)
        {
            GH_GameStageDropDriver.mFirstTriggerPos = mDropObject.transform.localPosition;
            GH_GameStageDropDriver.mLastTriggerColor = GetTileColor();
            GH_GameStageDropDriver.mFirstTriggerPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
            GH_GameStageDropDriver.mTriggerFlag = true;
        }

        // A skill object fired by a different skill type gets a GH_DropSkillInfo entry and the
        // special score; everything else gets the normal trigger score. Either base is multiplied
        // by multiScore: base 10 with multiScore 3 gives 30.
        if (mDropObject.skillType != emSkillType.st_default && triggerSkillType != mDropObject.skillType)
        {
            mTilesSkill.Add(new GH_DropSkillInfo(mDropObject));
            mDropObject.mSkillInfo = mTilesSkill[mTilesSkill.Count - 1];
            g.AddTargetValue(emDropTargetType.dtst_score, GH_DropScoreInfo.mSpecialTriggerScore * g.multiScore, mDropObject.transform.position);
            result = GH_DropScoreInfo.mSpecialTriggerScore * g.multiScore;
            GH_GameStageDropDriver.mLastScore += result;
            GH_DropScore.instance.AddScore(result);
        }
        else
        {
            g.AddTargetValue(emDropTargetType.dtst_score, GH_DropScoreInfo.mTriggerScore * g.multiScore, mDropObject.transform.position);
            result = GH_DropScoreInfo.mTriggerScore * g.multiScore;
            GH_GameStageDropDriver.mLastScore += result;
            GH_DropScore.instance.AddScore(result);
        }
        GH_GameStageDropDriver.mLastTriggerCount++;
        GH_GameStageDropDriver.instance.AddTargetValue(mDropObject.GetTargetNormalType(), 1, mDropObject.transform.position);
        // Ice on this cell loses one layer per trigger, even when the object stays.
        ReduceICE(1);
        // DoTurnSkill relies on this early return to score an object while keeping it.
        if (hideObject == false)
        {
            return result;
        }
        Color objColor = UnityEngine.Color.white;
        switch (mDropObject.mType)
        {
            case emDropObjecType.dot_tile_0:
                objColor = new Color(1F, (48F / 255F), 0F, 1F);
                break;
            case emDropObjecType.dot_tile_1:
                objColor = new Color(1F, (228F / 255F), 0F, 1F);
                break;
            case emDropObjecType.dot_tile_2:
                objColor = new Color((172F / 255F), (243F / 255F), 0F, 1F);
                break;
            case emDropObjecType.dot_tile_3:
                objColor = new Color((3F / 255F), (222F / 255F), 1F, 1F);
                break;
        }
        if (sound == true)
        {
            switch (mDropObject.mType)
            {
                case emDropObjecType.dot_tile_0:
                    GH_AudioControl.instance.Play("trigger2");
                    break;
                case emDropObjecType.dot_tile_1:
                    GH_AudioControl.instance.Play("trigger1");
                    break;
                case emDropObjecType.dot_tile_2:
                    GH_AudioControl.instance.Play("trigger0");
                    break;
                case emDropObjecType.dot_tile_3:
                    GH_AudioControl.instance.Play("trigger3");
                    break;
            }
        }
        // The object is hidden after delay, then released; mFirstDrop is cleared so a stale
        // first-drop flag cannot survive on the object.
        mDropObject.Hide(delay, 0.25f, false);
        mDropObject.mFirstDrop = false;
        mDropObject = null;
        return result;
    }
    #endregion
    #region ICE

    /// <summary>
    /// Removes at most the ice present and reports only what was removed: with ice 1 and count 3,
    /// mIceCount becomes -2, count becomes 3 + (-2) = 1, and ice ends at 0. SetIceCount then
    /// refreshes the sprite.
    /// </summary>
    public void ReduceICE(int count)
    {
        if (mIceCount <= 0)
        {
            return;
        }
        mIceCount -= count;
        if (mIceCount <= 0)
        {
            count += mIceCount;
            mIceCount = 0;
        }
        GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_ice, count, mTileBG.transform.position);
        GH_AudioControl.instance.Play("ice_break");
        GH_GameStageDropDriver.instance.LuanchAnimation(mTileBG.transform.localPosition, "ice_break", -5f, false);
        SetIceCount(mIceCount);
    }

    /// <summary>
    /// Clamps to 0..5 before storing, so 7 shows tileobj_ice5 and -1 hides the ice; each level has
    /// its own sprite.
    /// </summary>
    public void SetIceCount(int count)
    {
        if (count < 0)
        {
            count = 0;
        }
        if (count >= 5)
        {
            count = 5;
        }
        mIceCount = count;
        GH_DropSceneTileObject tileBGObject = null;

        tileBGObject = tileBG.GetComponent<GH_DropSceneTileObject>();
        switch (count)
        {
            case 0:
                tileBGObject.ShowICE(false, string.Empty);
                break;
            case 1:
                tileBGObject.ShowICE(true, "tileobj_ice1");
                break;
            case 2:
                tileBGObject.ShowICE(true, "tileobj_ice2");
                break;
            case 3:
                tileBGObject.ShowICE(true, "tileobj_ice3");
                break;
            case 4:
                tileBGObject.ShowICE(true, "tileobj_ice4");
                break;
            case 5:
                tileBGObject.ShowICE(true, "tileobj_ice5");
                break;
        }
    }

    #endregion

    #endregion
    #region Attribute
    public GH_DropObject dropObject { get { return mDropObject; } }
    public emTileType TileType { get { return mTileType; } set { mTileType = value; } }
    public GameObject tileBG
    {
        get
        {
            return mTileBG;
        }
        // Places the background at this cell's point with z = 10, so mIndex must be set before
        // tileBG is assigned.
        set
        {
            mTileBG = value;
            Vector3 pos = GH_DropTilesBox.Instance().GetTilePoint(mIndex);
            pos.z = 10f;
            mTileBG.transform.localPosition = pos;
        }
    }
    #region Mark Temp
    /// <summary>
    /// Recursive preview fill over neighbors with the same mType, no protect layers and a normal
    /// cell. Each neighbor is appended to mMarkTemp after its own fill succeeds. The starting tile
    /// is not appended and needs no object, so a preview can start from an empty cell. Tiles with
    /// an obstacle or already visited return false.
    /// </summary>
    public bool DoFillMarkTemp(emDropObjecType type)
    {
        if (mTempSearchFlag == true || mMoveable != null)
        {
            return false;
        }
        mTempSearchFlag = true;
        for (int i = 0; i < (int)TileNearby.tn_max; i++)
        {
            if (mNearby[i] != null && mNearby[i].dropObject != null &&
                mNearby[i].dropObject.mType == type && mNearby[i].dropObject.protectLayer == 0 &&
                mNearby[i].mTileType == emTileType.tt_normal &&
                mNearby[i].DoFillMarkTemp(type))
            {
                mMarkTemp.Add(mNearby[i]);
            }
        }
        return true;
    }
    /// <summary>
    /// Stops the jump on every previewed object and empties the preview list.
    /// </summary>
    public static void StopAllMarkEffect()
    {
        GH_DropObject obj = null;
        for (int i = 0, icnt = mMarkTemp.Count; i < icnt; i++)
        {
            if (mMarkTemp[i].dropObject != null)
            {
                obj = mMarkTemp[i].dropObject;
                if (obj != null)
                {
                    obj.StopJump();
                }
            }
        }
        mMarkTemp.Clear();
    }
    /// <summary>
    /// Rebuilds the preview group around tile. With two or more matches the objects jump, and while
    /// the drop tip is shown it previews the skill that size earns: 3 bomb, 4 bomb_star, 5 or more
    /// star, 2 none. Every visited tile's mTempSearchFlag is cleared before returning so the next
    /// preview can revisit it.
    /// </summary>
    public static void DoMarkTempEffect(GH_DropTile tile, emDropObjecType type)
    {
        if (tile == null)
        {
            return;
        }
        GH_DropObject obj = null;
        for (int i = 0, icnt = mMarkTemp.Count; i < icnt; i++)
        {
            if (mMarkTemp[i].dropObject != null)
            {
                obj = mMarkTemp[i].dropObject;
                if (obj != null)
                {
                    obj.StopJump();
                }
            }
        }
        // The list is cleared before filling so each call starts a fresh group; after the call it
        // stays filled, keeping the jumps going until StopAllMarkEffect or the next call.
        mMarkTemp.Clear();
        tile.DoFillMarkTemp(type);
        GH_GameStageDropDriver g = GH_GameStageDropDriver.instance;
        if (mMarkTemp.Count >= 2)
        {
            for (int i = 0, icnt = mMarkTemp.Count; i < icnt; i++)
            {
                mMarkTemp[i].dropObject.DoJump();
                mMarkTemp[i].mTempSearchFlag = false;
            }
            int level = GH_GameStageDropDriver.instance.currentLevel.mLevelID;
            if (g.mDropTip.activeSelf == true)
            {
                if (mMarkTemp.Count == 3)
                {
                    g.mDropTip.GetComponent<GH_DropObject>().SetInfo(g.currentType, emSkillType.st_bomb);
                }
                else if (mMarkTemp.Count == 4)
                {
                    g.mDropTip.GetComponent<GH_DropObject>().SetInfo(g.currentType, emSkillType.st_bomb_star);
                }
                else if (mMarkTemp.Count >= 5)
                {
                    g.mDropTip.GetComponent<GH_DropObject>().SetInfo(g.currentType, emSkillType.st_star);
                }
                else
                {
                    g.mDropTip.GetComponent<GH_DropObject>().SetInfo(g.currentType, emSkillType.st_default);
                }
            }
        }
        else
        {
            if (g.mDropTip.activeSelf == true)
            {
                g.mDropTip.GetComponent<GH_DropObject>().SetInfo(g.currentType, emSkillType.st_default);
            }
            for (int i = 0, icnt = mMarkTemp.Count; i < icnt; i++)
            {
                mMarkTemp[i].mTempSearchFlag = false;
            }
        }
        tile.mTempSearchFlag = false;
    }
    #endregion

    public GH_SceneMoveable moveable { get { return mMoveable; } set { mMoveable = value; } }
    public int iceCount { get { return mIceCount; } }
    #region Mark Temp Data
    /// <summary>
    /// Filled by DoFillMarkTemp, read by DoMarkTempEffect and StopAllMarkEffect; shared by all
    /// tiles.
    /// </summary>
    public static List<GH_DropTile> mMarkTemp = new List<GH_DropTile>();
    #endregion

    #endregion
}
