/// <summary>
/// Holds the singleton 10-by-8 grid of drop tiles. Build creates the columns, links each cell to
/// its neighbours and to a pooled background object, then InitScene reads the level's tile, object
/// and creature tables from GH_GameStageDropDriver. During play, IsEmptyExist detects gaps and
/// UpdateEmptyTiles compacts objects toward cell index 0, which is the bottom row of each column.
/// AddRowBottom shifts stacks up and feeds in a new row whose types BuildNewBottom rolled
/// beforehand into mNextBottomInfo. Per-column mark flags from the level data decide which columns
/// take new rows or may push into top-end cells.
/// </summary>
public class GH_DropTilesBox {
    public static int BOX_WIDTH = 10;
    public static int BOX_HEIGHT = 8;
    public static UnityEngine.Vector3 TILE_SIZE = new UnityEngine.Vector3(64, 64, 0);
    /// <summary>
    /// BOX_OFFSET centres the grid horizontally and shifts it down: x = -10*64*0.5 + 32 = -288 and
    /// y = -7*64*0.5 - (64 - 50) = -238. So cell (0,0) sits at (-288, -238), column 9 at x = 288
    /// and row 7 at y = 210. Every position helper adds this offset to index * TILE_SIZE.
    /// </summary>
    public static UnityEngine.Vector2 BOX_OFFSET = new UnityEngine.Vector2(-BOX_WIDTH * TILE_SIZE.x * 0.5f + TILE_SIZE.x * 0.5f, -(BOX_HEIGHT - 1) * TILE_SIZE.y * 0.5f - (TILE_SIZE.y - 50f));
    protected static GH_DropTilesBox instance = null;
    /// <summary>
    /// Counts how many new bottom rows have been rolled. BuildNewBottom increments it before
    /// rolling, so it is already 1 after Build, and the bomb-chance thresholds grow with it.
    /// </summary>
    protected int mNewRowCount = 0;
    /// <summary>
    /// Set by Build to column 0, cell index 0.
    /// </summary>
    protected GH_DropTile mLowerLeft = null;

    /// <summary>
    /// Per-column mark taken from the level data: it stays 0 by default, "-" sets 1 and "o" sets 2.
    /// Columns at 2 take no new rows. Any value above 0 stops a stack from being pushed into a
    /// top-end cell and makes IsColumnSafeMark true. InitScene resets the array; Clear does not.
    /// </summary>
    protected int[] mTopMarkFlag = new int[BOX_WIDTH]; // 1飘动 2终点

    /// <summary>
    /// Pool for the per-cell background objects. Build fetches it before calling Clear because
    /// Clear deactivates the pool's objects.
    /// </summary>
    protected GH_GameObjectAllocater mTileBGAllocater = null;

    protected System.Collections.Generic.List<GH_SceneMoveable> mListSceneMoveable = new System.Collections.Generic.List<GH_SceneMoveable>();
    /// <summary>
    /// Keyed by column index 0..BOX_WIDTH-1. Each array holds BOX_HEIGHT cells with index 0 at the
    /// bottom. The dictionary is empty until Build, so index lookups before then throw.
    /// </summary>
    protected System.Collections.Generic.Dictionary<int, GH_DropTile[]> mTileColumns = new System.Collections.Generic.Dictionary<int, GH_DropTile[]>();
    /// <summary>
    /// One entry per column: the highest cell that was neither tt_null nor tt_topend when InitScene
    /// finished. GetTop reads it.
    /// </summary>
    protected System.Collections.Generic.List<GH_DropTile> mListDropTopTiles = new System.Collections.Generic.List<GH_DropTile>();
    /// <summary>
    /// Scratch list reused by IsEmptyExist and UpdateEmptyTiles. The list that UpdateEmptyTiles
    /// returns is this same instance, and it is cleared on the next call.
    /// </summary>
    protected System.Collections.Generic.List<GH_DropTile> mListDropTiles = new System.Collections.Generic.List<GH_DropTile>();
    /// <summary>
    /// One scene object per cell in Build order (column by column, bottom to top), used by the
    /// highlight methods.
    /// </summary>
    protected System.Collections.Generic.List<GH_DropSceneTileObject> mListDropSceneTiles = new System.Collections.Generic.List<GH_DropSceneTileObject>();

    /// <summary>
    /// Type and layer count for the object each column will receive on the next AddRowBottom.
    /// BuildNewBottom fills it and leaves null for the columns it skips.
    /// </summary>
    public GH_NextBottomInfo[] mNextBottomInfo = new GH_NextBottomInfo[BOX_WIDTH];

    public delegate void OnBuildNextRow();
    /// <summary>
    /// Invoked at the end of every BuildNewBottom, after mNextBottomInfo is filled.
    /// </summary>
    public OnBuildNextRow onBuildNextRow = null;
    /// <summary>
    /// Fetched by level ID in Build and reset there. All three IntelligentRandom methods draw from
    /// it, so they need Build to have run first.
    /// </summary>
    protected GH_LevelChance mCurrentChance = null;

    /// <summary>
    /// Lights cells holding an object whose IsTriggerAble is true and returns whether at least one
    /// was lit. Cells that don't match are not switched off here, so HideTileLight is what clears
    /// earlier highlights.
    /// </summary>
    public bool ShowDropObjectTileLight(int type) {
        bool showed = false;
        for (int i = 0; i < mListDropSceneTiles.Count; i++) {
            if (!mListDropSceneTiles[i].mTile.IsEmpty() && mListDropSceneTiles[i].mTile.dropObject.IsTriggerAble()) {
                showed = true;
                mListDropSceneTiles[i].ShowTileLight(true, type);
            }
        }
        return showed;
    }
    /// <summary>
    /// Wider filter than ShowDropObjectTileLight: it also lights weed cells, rock cells and any
    /// cell with ice, even when they are empty. Returns true if any cell was lit.
    /// </summary>
    public bool ShowUnEmptyTileLight(int type) {
        bool showed = false;
        for (int i = 0; i < mListDropSceneTiles.Count; i++) {
            if ((!mListDropSceneTiles[i].mTile.IsEmpty() && mListDropSceneTiles[i].mTile.dropObject.IsTriggerAble())
                || GH_DropTile.IsWeed(mListDropSceneTiles[i].mTile.TileType) || mListDropSceneTiles[i].mTile.TileType == emTileType.tt_rock || mListDropSceneTiles[i].mTile.iceCount > 0) {
                showed = true;
                mListDropSceneTiles[i].ShowTileLight(true, type);
            }
        }
        return showed;
    }
    /// <summary>
    /// Lights every cell that is neither a hole nor top-end, whether or not it is occupied.
    /// </summary>
    public bool ShowGlobSkillTileLight(int type) {
        bool showed = false;
        for (int i = 0; i < mListDropSceneTiles.Count; i++) {
            if (mListDropSceneTiles[i].mTile.TileType != emTileType.tt_null && mListDropSceneTiles[i].mTile.TileType != emTileType.tt_topend) {
                showed = true;
                mListDropSceneTiles[i].ShowTileLight(true, type);
            }
        }
        return showed;
    }
    public void HideTileLight() {
        for (int i = 0; i < mListDropSceneTiles.Count; i++) {
            // Passes -1 as the type when switching lights off.
            mListDropSceneTiles[i].ShowTileLight(false, -1);
        }
    }
    /// <summary>
    /// Rebuilds the whole board for a level, in a fixed order. Columns and cells are created, then
    /// neighbours and background objects are attached. The chance table is then loaded and reset
    /// before InitScene, because InitScene rolls random types through it.
    /// </summary>
    public void Build(int levelID) {
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropTileObject, ref mTileBGAllocater);
        Clear();

        UnityEngine.GameObject obj = null;
        GH_DropTile[] dropTiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = new GH_DropTile[BOX_HEIGHT];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                dropTiles[j] = new GH_DropTile();
            }
            // Only the first column's bottom cell is kept, since mLowerLeft is null after Clear.
            if (mLowerLeft == null) {
                mLowerLeft = dropTiles[0];
            }
            mTileColumns[i] = dropTiles;
        }
        //==bulid tile nearby
        GH_DropTile[] leftTiles = null;
        GH_DropTile[] rightTiles = null;

        GH_DropSceneTileObject dstileObj = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            if (i > 0) {
                leftTiles = mTileColumns[i - 1];
            } else {
                leftTiles = null;
            }
            if (i < BOX_WIDTH - 1) {
                rightTiles = mTileColumns[i + 1];
            } else {
                rightTiles = null;
            }
            for (int j = 0; j < BOX_HEIGHT; j++) {
                // mIndex stores (column, row), the same form GetTilePoint takes.
                dropTiles[j].mIndex = new UnityEngine.Vector2(i, j);

                mTileBGAllocater.GetFree(ref obj);
                obj.SetActive(true);
                dropTiles[j].tileBG = obj;

                dstileObj = dropTiles[j].tileBG.GetComponent<GH_DropSceneTileObject>();
                dstileObj.mTile = dropTiles[j];
                mListDropSceneTiles.Add(dstileObj);

                //左
                if (leftTiles != null) {
                    //左上
                    if (j > 0) {
                        // Neighbour slots as filled here: 6, 7 and 0 take the left column at j -
                        // 1, j and j + 1, and 4, 3 and 2 take the right column at j - 1, j and j +
                        // 1. On the first column the three left slots are set to null. On the
                        // bottom and top rows, any slot that would point outside the grid is set
                        // to null.
                        dropTiles[j].mNearby[6] = leftTiles[j - 1];
                    } else {
                        dropTiles[j].mNearby[6] = null;
                    }
                    //左中
                    dropTiles[j].mNearby[7] = leftTiles[j];
                    //左下
                    if (j < BOX_HEIGHT - 1) {
                        dropTiles[j].mNearby[0] = leftTiles[j + 1];
                    } else {
                        dropTiles[j].mNearby[0] = null;
                    }
                } else {
                    dropTiles[j].mNearby[6] = null;
                    dropTiles[j].mNearby[7] = null;
                    dropTiles[j].mNearby[0] = null;
                }
                //右
                if (rightTiles != null) {
                    //右上
                    if (j > 0) {
                        dropTiles[j].mNearby[4] = rightTiles[j - 1];
                    } else {
                        dropTiles[j].mNearby[4] = null;
                    }
                    //右中
                    dropTiles[j].mNearby[3] = rightTiles[j];
                    //右下
                    if (j < BOX_HEIGHT - 1) {
                        dropTiles[j].mNearby[2] = rightTiles[j + 1];
                    } else {
                        dropTiles[j].mNearby[2] = null;
                    }
                }
                //上
                if (j > 0) {
                    // tn_bottom points one index lower, toward row 0. GetDropObject walks this
                    // link from the top cell down to the null on row 0.
                    dropTiles[j].mNearby[(int)TileNearby.tn_bottom] = dropTiles[j - 1];
                } else {
                    dropTiles[j].mNearby[(int)TileNearby.tn_bottom] = null;
                }
                //下
                if (j < BOX_HEIGHT - 1) {
                    dropTiles[j].mNearby[(int)TileNearby.tn_top] = dropTiles[j + 1];
                } else {
                    dropTiles[j].mNearby[(int)TileNearby.tn_top] = null;
                }
            }
        }
        GH_ChanceManager.Instance().GetLevelChance(levelID, ref mCurrentChance);
        mCurrentChance.Reset();
        InitScene();
    }
    /// <summary>
    /// Fills the grid from level data. Data row 0 is the top of the board, so it maps to tile index
    /// BOX_HEIGHT - 1. Tile codes: "-1" is a hole (no cell), "x", "-", "o" and "!" are top-end
    /// cells, and "1" to "5" set the ice count.
    /// </summary>
    private void InitScene() {
        // Flags are cleared first so that marks from a previous level do not linger; Clear does
        // not touch this array.
        for (int i = 0, iMax = mTopMarkFlag.Length; i < iMax; i++) {
            mTopMarkFlag[i] = 0;
        }
        // The three tables are indexed [row][column] with row 0 at the top of the board. All three
        // are read with the shape of the tile table, whose width is taken from its first row.
        System.Collections.Generic.List<string[]> initTile = GH_GameStageDropDriver.instance.mTileInitData;
        System.Collections.Generic.List<string[]> initObj = GH_GameStageDropDriver.instance.mObjectInitData;
        System.Collections.Generic.List<string[]> initSpecialObj = GH_GameStageDropDriver.instance.mSpecialObjectInitData;

        GH_DropSceneTileObject dt = null;
        //重置top mark
        for (int i = 0; i < BOX_WIDTH; i++) {
            GH_GameObject_Ref.instance.mDropTopDoor[i].SetActive(false);
            GH_GameObject_Ref.instance.mDropBottomDoor[i].SetActive(false);
            GH_GameObject_Ref.instance.mDropBottomMark[i].SetActive(false);
            GH_GameObject_Ref.instance.mDropTopMark[i].SetActive(false);
        }
        GH_TopTileMark dtm = null;

        for (int row = 0, rowMax = initTile.Count; row < rowMax; row++) {
            for (int column = 0, columnMax = initTile[0].Length; column < columnMax; column++) {
                // Only cells covered by the data are written; any other cell keeps whatever type
                // it was created with.
                mTileColumns[column][BOX_HEIGHT - row - 1].tileBG.SetActive(true);
                dt = mTileColumns[column][BOX_HEIGHT - row - 1].tileBG.GetComponent<GH_DropSceneTileObject>();
                if (initTile[row][column].Equals("-1")) {
                    //null
                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_null;
                    dt.ShowBG(false, string.Empty);
                    mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(0);
                } else if (initTile[row][column].Equals("x")) {
                    //x
                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_topend;
                    dt.ShowBG(false, string.Empty);
                    // "x" shows the column's top mark in its normal state and "!" hides it again.
                    // Rows are read top to bottom, so the later of the two in that order wins.
                    GH_GameObject_Ref.instance.mDropTopMark[column].SetActive(true);
                    dtm = GH_GameObject_Ref.instance.mDropTopMark[column].GetComponent<GH_TopTileMark>();
                    dtm.Play(emMonState.normal);
                } else if (initTile[row][column].Equals("-")) {
                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_topend;
                    dt.ShowBG(false, string.Empty);
                    // "-" only raises the column flag to 1 and shows no mark.
                    mTopMarkFlag[column] = 1;
                } else if (initTile[row][column].Equals("o")) {
                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_topend;
                    dt.ShowBG(false, string.Empty);
                    // "o" sets flag 2, which AddRowBottom and BuildNewBottom treat as closing the
                    // column to new rows, and it shows the bottom mark.
                    mTopMarkFlag[column] = 2;//终点
                    GH_GameObject_Ref.instance.mDropBottomMark[column].SetActive(true);

                } else if (initTile[row][column].Equals("!")) {
                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_topend;
                    dt.ShowBG(false, string.Empty);
                    GH_GameObject_Ref.instance.mDropTopMark[column].SetActive(false);
                } else {
                    // Ice codes "1" to "5" set that many ice layers; any other code gives 0.
                    if (initTile[row][column].Equals("1")) {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(1);
                    } else if (initTile[row][column].Equals("2")) {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(2);
                    } else if (initTile[row][column].Equals("3")) {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(3);
                    } else if (initTile[row][column].Equals("4")) {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(4);
                    } else if (initTile[row][column].Equals("5")) {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(5);
                    } else {
                        mTileColumns[column][BOX_HEIGHT - row - 1].SetIceCount(0);
                    }
                    // The background alternates by (row + column) parity to form a checkerboard:
                    // row 0, column 0 uses tile_bg1 and row 0, column 1 uses tile_bg2. Weed and
                    // rock codes below replace it.
                    if ((row + column) % 2 == 0) {
                        dt.ShowBG(true, "tile_bg1");
                    } else {
                        dt.ShowBG(true, "tile_bg2");
                    }
                    int objType = -1;
                    // Object codes that do not parse as integers, or that parse below 1000, leave
                    // the cell without an object.
                    if (int.TryParse(initObj[row][column], out objType)) {
                        if (objType >= 3000) {
                            // 3099 becomes one of 3006 to 3009, because the integer Random.Range
                            // excludes its upper bound of 3010. Codes at or above 3000 that the
                            // switch does not list do nothing.
                            if (objType == 3099) {
                                objType = UnityEngine.Random.Range(3006, 3010);
                            }
                            switch (objType) {
                                case 3000:
                                    // Balloon and jack targets also show the column's top door or
                                    // bottom door respectively.
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_target_balloon, 0, false, true);
                                    GH_GameObject_Ref.instance.mDropTopDoor[column].SetActive(true);
                                    break;
                                case 3001:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_target_jack, 0, false, true);
                                    GH_GameObject_Ref.instance.mDropBottomDoor[column].SetActive(true);
                                    break;
                                case 3002:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_weed;
                                    dt.ShowBG(true, "tile_weed");
                                    break;
                                case 3006:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_weed_0;
                                    dt.ShowBG(true, "tile_weed_0");
                                    break;
                                case 3007:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_weed_1;
                                    dt.ShowBG(true, "tile_weed_1");
                                    break;
                                case 3008:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_weed_2;
                                    dt.ShowBG(true, "tile_weed_2");
                                    break;
                                case 3009:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_weed_3;
                                    dt.ShowBG(true, "tile_weed_3");
                                    break;
                                case 3003:
                                    mTileColumns[column][BOX_HEIGHT - row - 1].TileType = emTileType.tt_rock;
                                    dt.ShowBG(true, "tile_rock");
                                    break;
                            }
                        } else if (objType >= 1000) {
                            // Codes 1000 to 2999 pack the kind in the last digit and the layer
                            // count in the hundreds digit. For 1203, 1203 % 10 = 3 gives
                            // dot_tile_3 and 1203 % 1000 / 100 = 2 gives 2 layers. Kind 9 rolls a
                            // start type from the chance table; kinds 4 to 8 place nothing.
                            int tileKind = objType % 10;
                            int layerCount = objType % 1000 / 100;
                            switch (tileKind) {
                                case 0:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_tile_0, layerCount, false, true);
                                    break;
                                case 1:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_tile_1, layerCount, false, true);
                                    break;
                                case 2:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_tile_2, layerCount, false, true);
                                    break;
                                case 3:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], emDropObjecType.dot_tile_3, layerCount, false, true);
                                    break;
                                case 9:
                                    InitDrop(mTileColumns[column][BOX_HEIGHT - row - 1], IntelligentRandomStartType(), layerCount, false, true);
                                    break;
                            }
                            // Creatures are read only for cells whose object code is in the 1000
                            // to 2999 range. They are added even when the kind placed no object.
                            if (initSpecialObj[row][column].Equals("3005")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_mouse);
                            } else if (initSpecialObj[row][column].Equals("3004")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_bug);
                            } else if (initSpecialObj[row][column].Equals("3010")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_bug_g);
                            } else if (initSpecialObj[row][column].Equals("3011")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_bug_r);
                            } else if (initSpecialObj[row][column].Equals("3012")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_bug_y);
                            } else if (initSpecialObj[row][column].Equals("3013")) {
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], emDropSceneMoveable.dsm_bug_b);
                            } else if (initSpecialObj[row][column].Equals("3199")) {
                                // Range(2, 6) yields 2 to 5, which is cast straight to the
                                // moveable enum.
                                InitMoveable(mTileColumns[column][BOX_HEIGHT - row - 1], (emDropSceneMoveable)UnityEngine.Random.Range(2, 6));
                            }
                        }
                    }
                }
            }
        }
        // Rolls the first pending row now, so mNewRowCount is 1 when the board first appears and
        // AddRowBottom has data for its first call. This runs before the top-end conversion at the
        // end of this method.
        BuildNewBottom();

        // Tile sides are set up only after every cell's type is final. The shared visibility list
        // is cleared first so sides from an earlier board are dropped.
        GH_TileSide.mTileSideVisible.Clear();
        GH_DropTile dropTile = null;
        GH_DropTile[] dropTiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                dropTile = dropTiles[j];
                dt = dropTile.tileBG.GetComponent<GH_DropSceneTileObject>();
                dt.InitTileSide();
            }
        }
        // Vertical offsets in local units: the top door sits 25 above the column's top hole point
        // and the top mark 2 below it. The bottom mark sits 2 above the bottom hole point and the
        // bottom door 25 below it.
        UnityEngine.Vector3 marigin = new UnityEngine.Vector3(0, 25, 0);
        UnityEngine.Vector3 marginDoor = new UnityEngine.Vector3(0, -25, 0);
        UnityEngine.Vector3 marginMark = new UnityEngine.Vector3(0, -2, 0);
        for (int i = 0; i < BOX_WIDTH; i++) {
            GH_GameObject_Ref.instance.mDropTopDoor[i].transform.localPosition = GetColumnTopNullPoint(i) + marigin;
            GH_GameObject_Ref.instance.mDropTopMark[i].transform.localPosition = GetColumnTopNullPoint(i) + marginMark;
            GH_GameObject_Ref.instance.mDropBottomMark[i].transform.localPosition = GetColumnBottomNullPoint(i) + (-marginMark);
            GH_GameObject_Ref.instance.mDropBottomDoor[i].transform.localPosition = GetColumnBottomNullPoint(i) + marginDoor;
        }
        // Scans each column from the top. Every hole or top-end cell above the first cell of
        // another type is turned into tt_topend, and that first cell is recorded. Holes at 7 and 6
        // above a playable cell at 5 make 7 and 6 top-end and record 5. A column with no such cell
        // becomes top-end throughout and records nothing. Weed and rock cells count as recorded
        // cells.
        mListDropTopTiles.Clear();
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            for (int j = BOX_HEIGHT - 1; j >= 0; j--) {
                if (dropTiles[j].TileType != emTileType.tt_null && dropTiles[j].TileType != emTileType.tt_topend) {
                    mListDropTopTiles.Add(dropTiles[j]);
                    break;
                }
                dropTiles[j].TileType = emTileType.tt_topend;
            }
        }
    }
    /// <summary>
    /// Takes a pooled object, places it on the given cell through SetTo, and tracks it so that
    /// DoUpdateMoveable moves it on each update.
    /// </summary>
    public void InitMoveable(GH_DropTile tile, emDropSceneMoveable moveableType) {
        GH_GameObjectAllocater allo = null;
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropSceneMoveable, ref allo);
        UnityEngine.GameObject obj = null;
        allo.GetFree(ref obj);
        GH_SceneMoveable moveable = obj.GetComponent<GH_SceneMoveable>();
        obj.SetActive(true);
        moveable.SetTo(moveableType, tile);
        mListSceneMoveable.Add(moveable);
    }
    /// <summary>
    /// Only the plain bug and the mouse count toward level targets; the coloured bugs are removed
    /// without scoring. A death animation is launched half a unit nearer in z before the object is
    /// removed and dropped from the list.
    /// </summary>
    public void RemoveMoveable(GH_SceneMoveable moveable) {
        if (moveable.mType == emDropSceneMoveable.dsm_bug) {
            GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_bug, 1, moveable.transform.position);
        } else if (moveable.mType == emDropSceneMoveable.dsm_mouse) {
            GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_mouse, 1, moveable.transform.position);
        }
        UnityEngine.Vector3 pos = moveable.transform.localPosition;
        GH_GameStageDropDriver.instance.LuanchAnimation(pos, "m_dead", pos.z - 0.5f, false);
        moveable.DoRemove();
        mListSceneMoveable.Remove(moveable);
    }
    public void DoUpdateMoveable() {
        // The iteration count is fixed on entry, over the list as it stands then.
        for (int i = 0, iMax = mListSceneMoveable.Count; i < iMax; i++) {
            mListSceneMoveable[i].AutoMove();
        }
    }
    /// <summary>
    /// Checks only the highest occupied cell of each column, scanning down from the top. Returns
    /// true as soon as one of those objects reports IsDangerous.
    /// </summary>
    public bool IsDangerous() {
        GH_DropTile[] droptiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            droptiles = mTileColumns[i];
            for (int j = BOX_HEIGHT - 1; j >= 0; j--) {
                if (!droptiles[j].IsEmpty()) {
                    if (droptiles[j].dropObject.IsDangerous()) {
                        return true;
                    }
                    break;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Counts upward from the bottom until it reaches an empty playable (tt_normal) cell. Hitting an empty
    /// top-end cell forces the result to 7, which is the index of the top row.
    /// </summary>
    public int GetColumnTopIndexY(int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];

        int topIndex = 0;
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].IsEmpty()) {
                if (dropTiles[i].TileType == emTileType.tt_normal) {
                    break;
                } else if (dropTiles[i].TileType == emTileType.tt_topend) {
                    topIndex = 7;
                    break;
                }
            }
            // Occupied cells, and empty cells of other types such as holes or weed, all advance
            // the count. The result is the index of the stopping cell, or 8 when nothing stops the
            // scan.
            topIndex++;
        }
        return topIndex;
    }

    /// <summary>
    /// Returns the world position of the first cell, counting from the bottom, that is empty and
    /// either tt_normal or tt_topend. That is the point where the column's stack ends.
    /// </summary>
    public UnityEngine.Vector3 GetColumnTopPoint(int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        int topPoint = 0;
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].IsEmpty() && (dropTiles[i].TileType == emTileType.tt_normal || dropTiles[i].TileType == emTileType.tt_topend)) {
                break;
            }
            topPoint++;
        }
        // Column 2 with a stopping index of 3 gives (2*64 - 288, 3*64 - 238) = (-160, -46). When
        // nothing stops the scan, topPoint is 8, one cell above the grid.
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(columnIndex * TILE_SIZE.x + BOX_OFFSET.x, topPoint * TILE_SIZE.y + BOX_OFFSET.y, 0);
        return pos;
    }
    /// <summary>
    /// Returns the position where the last run of null-background cells begins, scanning bottom to
    /// top. Null cells at 0 and 1, others at 2 to 5 and null cells at 6 and 7 give index 6. With no
    /// null cell the index stays 0. InitScene uses this point to place the top door and top mark.
    /// </summary>
    public UnityEngine.Vector3 GetColumnTopNullPoint(int columnIndex) {
        GH_DropTile[] dropTiles = mTileColumns[columnIndex];
        int topPoint = 0;
        bool first = false;
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].IsBGNull()) {
                if (!first) {
                    topPoint = i;
                    first = true;
                }
            } else {
                first = false;
            }
        }
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(columnIndex * TILE_SIZE.x + BOX_OFFSET.x, topPoint * TILE_SIZE.y + BOX_OFFSET.y, 0);
        return pos;
    }
    /// <summary>
    /// Counts null-background cells upward from the bottom until the first other cell. A column
    /// that is null throughout gives index 8, one cell above the grid. InitScene uses this point
    /// for the bottom door and bottom mark.
    /// </summary>
    public UnityEngine.Vector3 GetColumnBottomNullPoint(int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        int bottomPoint = 0;
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (!dropTiles[i].IsBGNull()) {
                break;
            }
            bottomPoint++;
        }
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(columnIndex * TILE_SIZE.x + BOX_OFFSET.x, bottomPoint * TILE_SIZE.y + BOX_OFFSET.y, 0);
        return pos;
    }
    /// <summary>
    /// Maps a (column, row) index in the same form as mIndex to a local position; (0,0) gives
    /// (-288, -238).
    /// </summary>
    public UnityEngine.Vector3 GetTilePoint(UnityEngine.Vector2 v2Index) {
        return new UnityEngine.Vector3(v2Index.x * TILE_SIZE.x + BOX_OFFSET.x, v2Index.y * TILE_SIZE.y + BOX_OFFSET.y, 0);
    }
    /// <summary>
    /// True when the column has no tt_normal cell. With weedrockNull false, a weed or rock cell
    /// also makes the column count as non-null. BuildNewBottom uses that stricter form, while
    /// AddRowBottom uses the default.
    /// </summary>
    public bool IsColumnNull(int columnIndex, bool weedrockNull = true) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].TileType == emTileType.tt_normal) {
                return false;
            }
            if (!weedrockNull) {
                if (GH_DropTile.IsWeed(dropTiles[i].TileType) || dropTiles[i].TileType == emTileType.tt_rock) {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the lowest empty cell that is tt_normal or tt_topend, or null if there is none.
    /// Falling objects land here, and new bottom objects enter here.
    /// </summary>
    public GH_DropTile GetColumnTopEmptyTile(int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].TileType == emTileType.tt_normal || dropTiles[i].TileType == emTileType.tt_topend) {
                if (dropTiles[i].IsEmpty()) {
                    return dropTiles[i];
                }
            }
        }
        return null;
    }
    public GH_DropTile FillColumnTop(int columnIndex, GH_DropObject dropObject, emDropObjecType type, emSkillType sType, int protectLayer) {
        // Bounds are checked against mTileColumns.Count, which is 0 before Build.
        if (columnIndex < 0 || columnIndex >= mTileColumns.Count) {
            return null;
        }
        GH_DropTile[] dropTiles = null;
        dropTiles = mTileColumns[columnIndex];
        GH_DropObject dropObj = dropObject.GetComponent<GH_DropObject>();
        // SetInfo runs before the search, so when no empty tt_normal cell exists the object is
        // left configured but unplaced and null is returned. Unlike GetColumnTopEmptyTile, this
        // never uses top-end cells.
        dropObj.SetInfo(type, sType, protectLayer, true);
        for (int i = 0; i < BOX_HEIGHT; i++) {
            if (dropTiles[i].IsEmpty() && dropTiles[i].TileType == emTileType.tt_normal) {
                dropTiles[i].SetDropObject(dropObject);
                return dropTiles[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Always returns the highest index, whatever that cell's type.
    /// </summary>
    public GH_DropTile GetColumnTopTile(int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        return dropTiles[BOX_HEIGHT - 1];
    }
    /// <summary>
    /// The row comes first here, while the dictionary is keyed by column.
    /// </summary>
    public GH_DropTile GetTile(int rowIndex, int columnIndex) {
        GH_DropTile[] dropTiles = null;

        dropTiles = mTileColumns[columnIndex];
        return dropTiles[rowIndex];
    }
    /// <summary>
    /// Collects occupied cells of any type, column by column and bottom to top within each column.
    /// </summary>
    public System.Collections.Generic.List<GH_DropTile> GetAllTileUnEmpty() {
        System.Collections.Generic.List<GH_DropTile> list = new System.Collections.Generic.List<GH_DropTile>();
        GH_DropTile tile = null;
        GH_DropTile[] tiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                tile = tiles[j];
                if (!tile.IsEmpty()) {
                    list.Add(tile);
                }
            }
        }
        return list;
    }
    public System.Collections.Generic.List<GH_DropTile> GetAllTile() {
        System.Collections.Generic.List<GH_DropTile> list = new System.Collections.Generic.List<GH_DropTile>();
        GH_DropTile tile = null;
        GH_DropTile[] tiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                tile = tiles[j];
                // Despite the name, this returns only the playable (tt_normal) cells, whether or not
                // they are occupied.
                if (tile.TileType == emTileType.tt_normal) {
                    list.Add(tile);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// For each object with protection layers, clears the layers and plays DoScaleIn with the
    /// arguments 0, 1 and 0.75.
    /// </summary>
    public void ClearAllProtectLayer() {
        GH_DropTile tile = null;
        GH_DropTile[] tiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                tile = tiles[j];
                if (tile.dropObject != null && tile.dropObject.protectLayer > 0) {
                    tile.dropObject.ClearProtectLayer();
                    tile.dropObject.DoScaleIn(0f, 1f, 0.75f);
                }
            }
        }
    }
    /// <summary>
    /// Collects the cells whose IsSkill is true, in the same column-major order.
    /// </summary>
    public System.Collections.Generic.List<GH_DropTile> GetAllTileSkill() {

        System.Collections.Generic.List<GH_DropTile> list = new System.Collections.Generic.List<GH_DropTile>();
        GH_DropTile tile = null;
        GH_DropTile[] tiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                tile = tiles[j];
                if (tile.IsSkill()) {
                    list.Add(tile);
                }
            }
        }
        return list;
    }
    //主函数
    //return true 如果存在掉落
    public bool IsEmptyExist() {
        GH_DropTile[] dropTiles = null;
        bool hasDrop = false;
        mListDropTiles.Clear();
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            // Within one column, once an empty tt_normal cell has been seen, any occupied cell
            // above it means something can still fall. An empty cell at 1 with an object at 3
            // returns true; an object at 0 below an empty cell at 1 does not count. The flag is
            // reset for each column, and the scratch list is cleared as a side effect.
            for (int j = 0; j < BOX_HEIGHT; j++) {
                if (dropTiles[j].IsEmpty() && dropTiles[j].TileType == emTileType.tt_normal) {
                    hasDrop = true;
                }
                if (hasDrop && !dropTiles[j].IsEmpty()) {
                    return true;
                }
            }
            hasDrop = false;
        }
        return false;
    }
    //主函数
    public System.Collections.Generic.List<GH_DropTile> UpdateEmptyTiles() {
        GH_DropTile[] dropTiles = null;
        bool hasDrop = false;
        GH_DropTile tile = null;
        mListDropTiles.Clear();
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            // Same scan as IsEmptyExist, but each occupied cell above a gap is moved to the
            // column's lowest empty cell, so objects compact toward index 0 and keep their order.
            // With 0 empty, A at 1, 2 empty and B at 3, A moves to 0 and then B moves to 1.
            for (int j = 0; j < BOX_HEIGHT; j++) {
                if (dropTiles[j].IsEmpty() && dropTiles[j].TileType == emTileType.tt_normal) {
                    hasDrop = true;
                }
                if (hasDrop && !dropTiles[j].IsEmpty()) {
                    tile = GetColumnTopEmptyTile(i);
                    if (tile != null) {
                        mListDropTiles.Add(tile);
                        // A creature linked to the source cell is moved with the object before the
                        // source is emptied. The old cell's link is cleared, the destination
                        // becomes the creature's current cell, and mEnableFollow is set.
                        if (dropTiles[j].dropObject.mTile != null && dropTiles[j].dropObject.mTile.moveable != null) {
                            GH_SceneMoveable moveable = null;
                            moveable = dropTiles[j].dropObject.mTile.moveable;
                            moveable.mCurrent.moveable = null;
                            moveable.mCurrent = tile;
                            tile.moveable = moveable;
                            moveable.mEnableFollow = true;
                        }
                        tile.SetDropObject(dropTiles[j].dropObject);
                        dropTiles[j].DoEmpty();
                        // The animation starts from the source index (i, j) with a 0.1 argument.
                        tile.DoMoveFrom(i, j, true, true, 0.1f);
                    }
                }
            }
            hasDrop = false;
        }
        return mListDropTiles;
    }
    /// <summary>
    /// Each column not flagged 2 is scanned from the top. The variable tile tracks the lowest empty
    /// playable or top-end cell seen so far. Each occupied playable cell below it moves up into it,
    /// and then its own cell becomes the new target. With objects at 0 to 2, cells 3 to 6 empty and
    /// 7 top-end, the objects move 2 to 3, 1 to 2 and 0 to 1, which leaves 0 free for the new
    /// object.
    /// </summary>
    public bool AddRowBottom(out bool replayable) {
        replayable = true;
        bool canAddBottom = true;
        System.Collections.Generic.List<GH_DropObject> targetBalloons = null;
        targetBalloons = new System.Collections.Generic.List<GH_DropObject>();

        GH_DropTile[] dropTiles = null;

        GH_DropTile dt = null;

        GH_DropTile tile = null;
        bool hasTop = false;
        bool willAddDrop = false;
        for (int i = 0; i < BOX_WIDTH; i++) {
            dropTiles = mTileColumns[i];
            tile = null;
            hasTop = false;
            willAddDrop = false;
            if (mTopMarkFlag[i] == 2) {
                continue;
            }
            for (int j = BOX_HEIGHT - 1; j >= 0; j--) {
                dt = dropTiles[j];
                if (dt != null) {
                    if (dt.TileType == emTileType.tt_normal || dt.TileType == emTileType.tt_topend) {
                        hasTop = true;
                        if (dt.IsEmpty()) {
                            tile = dt;
                            continue;
                        }
                    }
                }

                if (tile != null && dt != null && !dt.IsEmpty() && dt.TileType == emTileType.tt_normal) {

                    // When an object would be pushed into a top-end cell, a column whose flag is
                    // above 0 stops shifting entirely. Otherwise the object is marked mToEnd, and
                    // the column later clears canAddBottom and plays its top mark's trigger state.
                    // Pushing a jack there also sets replayable to false.
                    if (tile.TileType == emTileType.tt_topend) {
                        if (mTopMarkFlag[i] > 0) {
                            break;
                        }
                        willAddDrop = true;
                        dt.dropObject.mToEnd = true;
                        if (dt.dropObject.mType == emDropObjecType.dot_target_jack) {
                            replayable = false;
                        }
                    } else if (dt.dropObject.mType == emDropObjecType.dot_target_balloon && tile.IsTop()) {
                        targetBalloons.Add(dt.dropObject);
                    }
                    tile.SetDropObject(dt.dropObject);
                    tile.DoMoveFrom(dt.mIndex, false, false, 0.175f);
                    dt.DoEmpty();
                    tile = dt;
                }
            }
            if (tile != null && hasTop && willAddDrop) {
                canAddBottom = false;
                GH_TopTileMark dtm = GH_GameObject_Ref.instance.mDropTopMark[i].GetComponent<GH_TopTileMark>();
                dtm.Play(emMonState.trigger);
            }
        }
        if (canAddBottom) {
            for (int j = 0, jMax = targetBalloons.Count; j < jMax; j++) {
                GH_GameStageDropDriver.instance.AddTargetValue(emDropTargetType.dtst_balloon, 1, targetBalloons[j].transform.position);
            }
        }
        //已全部滑入顶端
        GH_GameObjectAllocater allo = null;
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropObject, ref allo);
        UnityEngine.GameObject obj = null;
        GH_DropObject dropObject = null;
        //dropColumns
        for (int i = 0; i < BOX_WIDTH; i++) {
            if (mTopMarkFlag[i] == 2) {//终点
                continue;
            }
            tile = GetColumnTopEmptyTile(i);

            // New objects enter at the column's lowest empty cell and are animated from row -1,
            // below the grid. Columns flagged 2, columns without a tt_normal cell, and columns
            // whose entry cell is top-end under a raised flag get nothing.
            if (tile == null
                || IsColumnNull(i)//底端
                || (tile.TileType == emTileType.tt_topend && mTopMarkFlag[i] > 0)) {//起点
                continue;
            }
            allo.GetFree(ref obj);
            obj.SetActive(true);
            obj.transform.localScale = UnityEngine.Vector3.one;
            dropObject = obj.GetComponent<GH_DropObject>();
            dropObject.mID = GH_GameStageDropDriver.mDropObjectCount++;
            // Type and layers come from the roll that BuildNewBottom made earlier. If that roll
            // skipped this column, an error is logged and the object is placed without SetInfo.
            if (mNextBottomInfo[i] != null) {
                dropObject.SetInfo(mNextBottomInfo[i].mDropObjectType, emSkillType.st_default, mNextBottomInfo[i].mLayerCount, true);
            } else {
                UnityEngine.Debug.LogError("mNextBottomInfo[i] == null");
            }
            tile.SetDropObject(dropObject);
            tile.DoMoveFrom(i, -1, false, false, 0.175f);
        }

        //新的底部需求
        BuildNewBottom();
        GH_AudioControl.instance.Play("bubble_newline");
        // Returns false when any column pushed an object into a top-end cell. The shift, the new
        // row and the next roll still happen in that case.
        return canAddBottom;
    }
    /// <summary>
    /// Increments the row count, clears all pending entries, and rolls a type and a bomb level for
    /// each eligible column. Each of the three bomb levels is tried in turn once the count reaches
    /// its trigger, where a trigger of -1 disables it, and a later success overrides an earlier
    /// one. With base 10, delta 5, trigger 3 and count 5, the threshold is 10 + 5*2 = 20, and
    /// Random.Range(0, 100) gives 0 to 20 with a 21% chance.
    /// </summary>
    public void BuildNewBottom() {
        mNewRowCount++;
        for (int i = 0, iMax = mNextBottomInfo.Length; i < iMax; i++) {
            mNextBottomInfo[i] = null;
        }
        GH_GameDropLevelInfo currentLevel = GH_GameStageDropDriver.instance.currentLevel;
        GH_GameStageDropDriver driver = GH_GameStageDropDriver.instance;

        int bomblevel = 0;
        int rand = 0;
        GH_DropTile tile = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tile = GetColumnTopEmptyTile(i);
            // A column is skipped when it has no empty landing cell, no tt_normal, weed or rock
            // cell, or flag 2. These tests differ from the ones AddRowBottom applies when it reads
            // the entry.
            if (tile == null
                || IsColumnNull(i, false)//底端
                || (mTopMarkFlag[i] == 2)) {//终点
                continue;
            }

            mNextBottomInfo[i] = new GH_NextBottomInfo();
            if (currentLevel.mTriggerLevel1 != -1 && mNewRowCount >= currentLevel.mTriggerLevel1) {
                rand = UnityEngine.Random.Range(0, 100);
                if (rand <= currentLevel.mBaseChance1 + currentLevel.mDeltaChance1 * (mNewRowCount - currentLevel.mTriggerLevel1)) {
                    bomblevel = 1;
                }
            }
            if (currentLevel.mTriggerLevel2 != -1 && mNewRowCount >= currentLevel.mTriggerLevel2) {
                rand = UnityEngine.Random.Range(0, 100);
                if (rand <= currentLevel.mBaseChance2 + currentLevel.mDeltaChance2 * (mNewRowCount - currentLevel.mTriggerLevel2)) {
                    bomblevel = 2;
                }
            }
            if (currentLevel.mTriggerLevel3 != -1 && mNewRowCount >= currentLevel.mTriggerLevel3) {
                rand = UnityEngine.Random.Range(0, 100);
                if (rand <= currentLevel.mBaseChance3 + currentLevel.mDeltaChance3 * (mNewRowCount - currentLevel.mTriggerLevel3)) {
                    bomblevel = 3;
                }
            }
            // The four flags tell whether each of the four tile targets is already finished; they
            // are passed to the chance table's row roll.
            mNextBottomInfo[i].mDropObjectType = IntelligentRandomRowNewType(driver.IsObjTargetFinished(emDropObjecType.dot_tile_0), driver.IsObjTargetFinished(emDropObjecType.dot_tile_1), driver.IsObjTargetFinished(emDropObjecType.dot_tile_2), driver.IsObjTargetFinished(emDropObjecType.dot_tile_3));
            mNextBottomInfo[i].mLayerCount = bomblevel;
            // Reset so that one column's bomb level does not carry into the next column.
            bomblevel = 0;
        }
        if (onBuildNextRow != null) {
            onBuildNextRow();
        }
    }
    /// <summary>
    /// Returns false as soon as any empty tt_normal cell exists. Holes, top-end, weed and rock
    /// cells never count as free.
    /// </summary>
    public bool IsFull() {
        GH_DropTile[] tiles = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tiles = mTileColumns[i];
            for (int j = 0; j < BOX_HEIGHT; j++) {
                if (tiles[j].IsEmpty() && tiles[j].TileType == emTileType.tt_normal) {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Reads only the cells recorded by InitScene, and returns the objects on those that are
    /// occupied and still tt_normal.
    /// </summary>
    public System.Collections.Generic.List<GH_DropObject> GetTop() {
        System.Collections.Generic.List<GH_DropObject> list = new System.Collections.Generic.List<GH_DropObject>();
        GH_DropTile tile = null;
        for (int i = 0, iMax = mListDropTopTiles.Count; i < iMax; i++) {
            tile = mListDropTopTiles[i];
            if (!tile.IsEmpty() && tile.TileType == emTileType.tt_normal) {
                list.Add(tile.dropObject);
            }
        }
        return list;
    }
    /// <summary>
    /// Maps a match size to the skill it creates: 4 gives st_bomb, 5 gives st_bomb_star, 6 or more
    /// gives st_star, and 3 or fewer gives st_default.
    /// </summary>
    public emSkillType GetGenSkill(System.Collections.Generic.List<GH_DropTile> lstDropTiles) {
        int length = lstDropTiles.Count;
        if (length == 4) {
            return emSkillType.st_bomb;
        } else if (length == 5) {
            return emSkillType.st_bomb_star;
        } else if (length >= 6) {
            return emSkillType.st_star;
        }
        return emSkillType.st_default;
    }
    /// <summary>
    /// Scans each column from the top down through tn_bottom (j - 1) until the edge of the grid.
    /// It collects objects of the given type that carry no creature and are not already selected by
    /// a star. Objects from the given skill serial are skipped unless ignoreSkillSerialNumber is
    /// set, and protected objects are skipped unless ignoreProtectLayer is set.
    /// </summary>
    public System.Collections.Generic.List<GH_DropObject> GetDropObject(emDropObjecType type, bool ignoreProtectLayer, bool ignoreSkillSerialNumber, int skillSerialNumber) {
        System.Collections.Generic.List<GH_DropObject> list = new System.Collections.Generic.List<GH_DropObject>();
        GH_DropTile tile = null;
        for (int i = 0; i < BOX_WIDTH; i++) {
            tile = GetColumnTopTile(i);
            while (true) {
                if (tile == null) {
                    break;
                }
                if (tile.TileType != emTileType.tt_normal) {
                    tile = tile.mNearby[(int)TileNearby.tn_bottom];
                    continue;
                } else {
                    if (!tile.IsEmpty() && tile.dropObject.dropobjType == type && tile.moveable == null && !tile.dropObject.mStarSelectFlag) {
                        // Passes when ignoreSkillSerialNumber is set or when the serial numbers
                        // differ.
                        if (ignoreSkillSerialNumber || (!ignoreSkillSerialNumber && skillSerialNumber != tile.dropObject.mSkillSerialNumber)) {
                            if (ignoreProtectLayer) {
                                list.Add(tile.dropObject);
                            } else if (tile.dropObject.protectLayer <= 0) {
                                list.Add(tile.dropObject);
                            }
                        }
                    }
                    tile = tile.mNearby[(int)TileNearby.tn_bottom];
                    continue;
                }
            }
        }
        return list;
    }
    /// <summary>
    /// dot_default places nothing, which covers a random pick that returned no tile type. Layer
    /// counts of 0 or below become 0. Each object takes the next value of the driver's shared
    /// counter as mID before it is set on the tile and dropped from the top.
    /// </summary>
    public void InitDrop(GH_DropTile tileDrop, emDropObjecType objType, int layerCount, bool enableFinishedCall, bool setToTarget = false) {
        if (objType == emDropObjecType.dot_default) {
            return;
        }
        GH_GameObjectAllocater allo = null;
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropObject, ref allo);
        GH_DropTile tile = tileDrop;

        UnityEngine.GameObject obj = null;
        GH_DropObject dropObj = null;
        if (tile != null) {
            allo.GetFree(ref obj);
            obj.SetActive(true);
            obj.transform.localScale = UnityEngine.Vector3.one;
            dropObj = obj.GetComponent<GH_DropObject>();
            dropObj.mID = GH_GameStageDropDriver.mDropObjectCount++;

            if (layerCount > 0) {
                dropObj.SetInfo(objType, emSkillType.st_default, layerCount, true);
            } else {
                dropObj.SetInfo(objType, emSkillType.st_default, 0, true);
            }
            tile.SetDropObject(dropObj);
            tile.DoDropFromTop(enableFinishedCall, setToTarget);
        }
    }
    /// <summary>
    /// Chance indices 0 to 3 map to dot_tile_0 through dot_tile_3; any other index gives
    /// dot_default, which InitDrop ignores. The Drop and RowNew variants below use the same mapping
    /// with four target flags.
    /// </summary>
    public emDropObjecType IntelligentRandomStartType() {
        int fruitIndex = mCurrentChance.RandomStart();
        emDropObjecType objType = emDropObjecType.dot_default;
        if (fruitIndex == 0) {
            objType = emDropObjecType.dot_tile_0;
        } else if (fruitIndex == 1) {
            objType = emDropObjecType.dot_tile_1;
        } else if (fruitIndex == 2) {
            objType = emDropObjecType.dot_tile_2;
        } else if (fruitIndex == 3) {
            objType = emDropObjecType.dot_tile_3;
        }
        return objType;
    }
    public emDropObjecType IntelligentRandomDropType(bool target1, bool target2, bool target3, bool target4) {
        int fruitIndex = mCurrentChance.RandomDrop(target1, target2, target3, target4);
        emDropObjecType objType = emDropObjecType.dot_default;
        if (fruitIndex == 0) {
            objType = emDropObjecType.dot_tile_0;
        } else if (fruitIndex == 1) {
            objType = emDropObjecType.dot_tile_1;
        } else if (fruitIndex == 2) {
            objType = emDropObjecType.dot_tile_2;
        } else if (fruitIndex == 3) {
            objType = emDropObjecType.dot_tile_3;
        }
        return objType;
    }
    /// <summary>
    /// BuildNewBottom uses this variant for pending row types.
    /// </summary>
    public emDropObjecType IntelligentRandomRowNewType(bool target1, bool target2, bool target3, bool target4) {
        int fruitIndex = mCurrentChance.RandomRowNew(target1, target2, target3, target4);
        emDropObjecType objType = emDropObjecType.dot_default;
        if (fruitIndex == 0) {
            objType = emDropObjecType.dot_tile_0;
        } else if (fruitIndex == 1) {
            objType = emDropObjecType.dot_tile_1;
        } else if (fruitIndex == 2) {
            objType = emDropObjecType.dot_tile_2;
        } else if (fruitIndex == 3) {
            objType = emDropObjecType.dot_tile_3;
        }
        return objType;
    }
    /// <summary>
    /// Picks uniformly among the level's enabled type values, because the integer Random.Range
    /// excludes its upper bound. The array needs at least one entry.
    /// </summary>
    public emDropObjecType RandomType() {
        int[] enabledTypes = GH_GameStageDropDriver.instance.currentLevel.mDropObjectEnable;
        return (emDropObjecType)enabledTypes[UnityEngine.Random.Range(0, enabledTypes.Length)];
    }
    //---------------------------
    public static GH_DropTilesBox Instance() {
        if (instance == null)
            instance = new GH_DropTilesBox();
        return instance;
    }
    public GH_DropTile lowerLeft {
        get {
            return mLowerLeft;
        }
    }
    /// <summary>
    /// The setter lets callers change the row count that BuildNewBottom's bomb chances grow with.
    /// </summary>
    public int newRowCount {
        get {
            return mNewRowCount;
        }
        set {
            mNewRowCount = value;
        }
    }
    /// <summary>
    /// Resets the per-board lists and the row counter. The background pool must already be set,
    /// which is why Build fetches it first. mTopMarkFlag, mListDropTopTiles and mNextBottomInfo are
    /// left for InitScene and BuildNewBottom to reset. Moveables are only dropped from the list
    /// here.
    /// </summary>
    public void Clear() {
        mLowerLeft = null;

        mTileColumns.Clear();
        mListDropTiles.Clear();
        mTileBGAllocater.DeActiveGameObject();
        mListDropSceneTiles.Clear();
        mListSceneMoveable.Clear();
        mNewRowCount = 0;
        if (mCurrentChance != null) {
            mCurrentChance.Reset();
        }
    }
    /// <summary>
    /// True only for a column inside the grid whose flag is 1 or 2; out-of-range indices give
    /// false.
    /// </summary>
    public bool IsColumnSafeMark(int columnIndex) {
        if (columnIndex < 0 || columnIndex >= BOX_WIDTH) {
            return false;
        }
        return (mTopMarkFlag[columnIndex] > 0);
    }
}
