/*
 * Runs one level of a drop-and-match board. It picks and places the next piece, drops it into a
 * column of the shared GH_DropTilesBox, resolves matched groups, skills, combos and targets when
 * the drop ends, and then runs the win or fail sequence. Control runs in a cycle: SetNext or
 * RandomNext prepare a piece, Update calls UpdateTipDropPos each frame to track input, DoDrop
 * places the piece, OnDropObjectEnd triggers groups and queued skills, and UpdateEmptyTiles
 * settles the board, adds rows, checks for the end and prepares the next piece. State is shared
 * through a lazily created singleton and many static fields; ReInit must run before play, and
 * OnDestory resets the per-level state. The level, score and system tables are read from
 * tab-separated text files.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_GameStageDropDriver
{
    /// <summary>
    /// Load fills this with the first eight non-empty lines of a level data file, each cut to its
    /// first ten tab-separated columns.
    /// </summary>
    public List<string[]> mTileInitData = new List<string[]>();
    /// <summary>
    /// Holds non-empty lines nine to sixteen of the same file, in the same ten-column form.
    /// </summary>
    public List<string[]> mObjectInitData = new List<string[]>();

    /// <summary>
    /// Holds non-empty lines seventeen to twenty-four; Load reads any later lines but keeps none of
    /// them.
    /// </summary>
    public List<string[]> mSpecialObjectInitData = new List<string[]>();

    /// <summary>
    /// Local position of the piece waiting to drop. y is set when SetNext takes a piece from the
    /// pool, x follows the input or a forced column, and UpdateTipDropPos sets z to -5.
    /// </summary>
    protected Vector3 mNextPos = Vector3.zero;

    /// <summary>
    /// Type of the piece that DoDrop will place. SetNext sets it, and it is passed to FillColumnTop
    /// and to the tip's mark effect.
    /// </summary>
    protected emDropObjecType mNextType;

    /// <summary>
    /// Type already shown in the preview for the piece after the next one. dot_default means
    /// nothing is queued, so RandomNext rolls the current piece instead of taking this one;
    /// OnDestory sets it back to dot_default.
    /// </summary>
    protected emDropObjecType mNextTypePre = emDropObjecType.dot_default;

    /// <summary>
    /// Skill type passed with the drop; SetNext always resets it to st_default.
    /// </summary>
    protected emSkillType mNextSkillType = emSkillType.st_default;

    /// <summary>
    /// Local position of the first tile turned into a skill in a trigger pass, raised by half a
    /// tile height. UpdateEmptyTiles shows the pending score text here.
    /// </summary>
    public static Vector3 mFirstTriggerPos;

    /// <summary>
    /// Color of the score text shown at mFirstTriggerPos.
    /// </summary>
    public static Color mLastTriggerColor = Color.white;

    /// <summary>
    /// Pooled object of the piece waiting to drop. It is null after a successful drop until SetNext
    /// takes a new one, and most input paths check it first.
    /// </summary>
    public GameObject mNextDrop = null;

    /// <summary>
    /// Marker shown at the landing cell of the aimed column. ReInit takes it from the template
    /// reference, and ClearNext drops the reference.
    /// </summary>
    public GameObject mDropTip = null;

    /// <summary>
    /// The board. ReInit fetches it, and every placement, fill and query goes through it.
    /// </summary>
    protected GH_DropTilesBox mBox = null;

    /// <summary>
    /// Pool that SetNext takes a new piece from when mNextDrop is null; ReInit fetches it.
    /// </summary>
    protected GH_GameObjectAllocater mDropObjectAllocater = null;

    /// <summary>
    /// Pool of star projectiles that DoStar launches, one for each matched object.
    /// </summary>
    protected GH_GameObjectAllocater mDropStarAllocater = null;

    protected GH_GameObjectAllocater mDropSkillObject_ClearAllocater = null;

    protected GH_GameObjectAllocater mDropSkillObject_BombAllocater = null;

    protected GH_GameObjectAllocater mDropSkillObject_StarAllocater = null;

    /// <summary>
    /// Column the piece is aimed at, in 0..BOX_WIDTH-1, or -1 right after SetNext or ReInit so that
    /// the next position update recomputes the column and redraws the tip. DoDrop fills this
    /// column.
    /// </summary>
    protected int mLastTipIndex = -1;

    /// <summary>
    /// Id of each star skill run. DoStar registers every projectile of a run under the current
    /// value in mSkillRunState and then advances it, so each run gets its own counter.
    /// </summary>
    protected int mSkillNumber = 0;

    /// <summary>
    /// Running serial passed to tile triggers and marks. MarkSerialNumber returns it and then
    /// increments it, and SerialNumber reads it without changing it; OnDestory resets it to 0.
    /// </summary>
    protected int mSerialNumber = 0;

    /// <summary>
    /// Set by ReInit and by each player drop. When UpdateEmptyTiles finds the board at rest, it
    /// uses this flag to prepare the next piece once and then clears it.
    /// </summary>
    protected bool mManualDrop = false;

    /// <summary>
    /// Drops left before a new row is pushed in. DoDrop counts it down outside clear time, and once
    /// it is 0 or below at a settled board, UpdateEmptyTiles adds a row and reloads it from
    /// mNewRowDelta. E.g. with a delta of 4, the fourth drop brings it to 0 and a row follows.
    /// </summary>
    protected int mNextAddRow = 4;

    /// <summary>
    /// Pool of the combo rating sprites used by ShowComboResult.
    /// </summary>
    protected GH_GameObjectAllocater mNoticeSpriteAllocater = null;

    /// <summary>
    /// Pool of general sprite animations used by LuanchAnimation.
    /// </summary>
    protected GH_GameObjectAllocater mAllocater = null;

    /// <summary>
    /// Pools of row and column light effects. mClearIMIndexY and mClearIMIndexX limit them to one
    /// light per line in each settle.
    /// </summary>
    protected GH_GameObjectAllocater mRowLightAllocater = null;

    protected GH_GameObjectAllocater mColumnLightAllocater = null;

    /// <summary>
    /// Pool of bomb explosion effects used by LuanchExplode.
    /// </summary>
    protected GH_GameObjectAllocater mBombExplodeAllocater = null;

    protected GH_GameObjectAllocater mBlinkAllocater = null;

    /// <summary>
    /// Pool of dead-object effects used by LuanchDeadObj.
    /// </summary>
    protected GH_GameObjectAllocater mDeadObjAllocater = null;

    /// <summary>
    /// Tiles that mBox.UpdateEmptyTiles reported as moved in the last settle. Each one is marked
    /// again so that a fall can form new groups.
    /// </summary>
    protected List<GH_DropTile> mListLastDropTiles = null;

    /// <summary>
    /// Counts drop-end passes that triggered at least one group; it is reset when the board comes
    /// to rest.
    /// </summary>
    protected int mTriggerTimes = 0;

    /// <summary>
    /// LoadLevelDataByID sets this from mLevelConfig. It supplies the new-row delta, the level id
    /// and the data file path.
    /// </summary>
    protected GH_GameDropLevelInfo mCurrentLevel = null;

    protected GH_GameDropLevelConfig mLevelConfig = new GH_GameDropLevelConfig();

    /// <summary>
    /// Score multiplier. It is 2 raised to the combo count while falls keep forming groups, and
    /// goes back to 1 when the board comes to rest.
    /// </summary>
    protected int mMultiScore = 1;

    /// <summary>
    /// Targets still open, built by LoadLevelDataByID. AddTargetValue moves a pair to
    /// mTargetPairsFinished once the pair completes, and the level is won when this list is empty.
    /// </summary>
    protected List<GH_TargetValuePair> mTargetPairs = new List<GH_TargetValuePair>();

    /// <summary>
    /// Completed targets. IsObjTargetFinished reads it to learn which tile types no longer matter
    /// for the targets.
    /// </summary>
    protected List<GH_TargetValuePair> mTargetPairsFinished = new List<GH_TargetValuePair>();

    /// <summary>
    /// True while UpdateTipDropPos has hidden the tip because the landing row was too high, so that
    /// the tip is shown again over a column with room.
    /// </summary>
    protected bool mTipHideFlag = false;

    /// <summary>
    /// Backing store for instance; it is created on the first read.
    /// </summary>
    static public GH_GameStageDropDriver mInstance = null;

    /// <summary>
    /// Returns the shared driver and creates it on first read; no scene object is involved.
    /// </summary>
    public static GH_GameStageDropDriver instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new GH_GameStageDropDriver();
            return mInstance;
        }
    }

    /// <summary>
    /// Sets the current piece and refills the one-ahead preview. On the first call nothing is
    /// queued, so the current piece is rolled and no animation plays. On later calls the queued
    /// type becomes current and a turn_skill animation plays beside the preview. Each roll passes,
    /// for each of the four tile types, whether its object target is finished (see
    /// IsObjTargetFinished).
    /// </summary>
    public void RandomNext()
    {
        emDropObjecType type = emDropObjecType.dot_empty;

        bool newSkill = false;

        if(mNextTypePre == emDropObjecType.dot_default)
        {
            type = mBox.IntelligentRandomDropType(IsObjTargetFinished(emDropObjecType.dot_tile_0), IsObjTargetFinished(emDropObjecType.dot_tile_1)
                , IsObjTargetFinished(emDropObjecType.dot_tile_2), IsObjTargetFinished(emDropObjecType.dot_tile_3));

        }
        else
        {
            type = mNextTypePre;

            newSkill = true;
        }

        if (newSkill)
        {
            Vector3 pos = GH_NextTypePreview.instance.transform.position;

            // Offset by 20 left and 20 up from the preview's world position; useWorldPos is set
            // below, so these offsets are in world units.
            pos.x -= 20.0f;
            pos.y += 20.0f;

            instance.LuanchAnimation(pos, "turn_skill",-1.0f,true);
        }

        // Passing !mOnFailedFlag keeps the new piece and its tip hidden once the level has failed.
        SetNext(type,!mOnFailedFlag);

        // The following piece is rolled after SetNext, so it sees the target state as it stands
        // now. DoMove then shows it in the preview.
        mNextTypePre = mBox.IntelligentRandomDropType(IsObjTargetFinished(emDropObjecType.dot_tile_0), IsObjTargetFinished(emDropObjecType.dot_tile_1)
            , IsObjTargetFinished(emDropObjecType.dot_tile_2), IsObjTargetFinished(emDropObjecType.dot_tile_3));

        GH_NextTypePreview.instance.DoMove(true,mNextTypePre);
    }

    /// <summary>
    /// Stats record for one level. The win path in Update and the fail path in OnLevelFinished fill
    /// it, add it to GH_LevelCountManager and save it. ShowComboResult and AddTargetValue also
    /// write to it directly, so it must be assigned before play starts.
    /// </summary>
    public static GH_LevelCount mLevelCount = null;

    /// <summary>
    /// Prepares the driver for a loaded level. It fetches the box and the object pools, hooks
    /// OnDropObjectEnd as the drop-end callback, prepares the first piece and resets the
    /// end-of-level flags. It must run before SetNext, RandomNext or DoDrop, since those use mBox
    /// and the pools fetched here.
    /// </summary>
    public void ReInit()
    {
        // -1 makes the first position update place the tip again.
        mLastTipIndex = -1;

        mBox = GH_DropTilesBox.Instance();

        //allocater
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropObject, ref mDropObjectAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DropStar, ref mDropStarAllocater);

        mDropTip = GH_DropTemplate_Ref.instance.mDropObjectTip;

        // Every piece's drop end now calls back into this driver. Plain assignment replaces any
        // earlier handler instead of adding to it.
        GH_DropObject.mDropEndDelegate = OnDropObjectEnd;
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.RowLight, ref mRowLightAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.ColumnLight, ref mColumnLightAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.BombExplode, ref mBombExplodeAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.Blink, ref mBlinkAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.Tk2dSpriteAnimation, ref mAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.NoticeSprite, ref mNoticeSpriteAllocater);
        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.DeadObj, ref mDeadObjAllocater);


        mClearTime = false;


            // An active newbie guide step can fix the first piece type and force the drop column;
            // otherwise the piece is random. UpdateEmptyTiles makes the same choice again for each
            // later piece.
            if(GH_NewbieGuide.instance.mActive != null && GH_NewbieGuide.instance.mActive.mFirstDrop != emDropObjecType.dot_default)
            {
                SetNext(GH_NewbieGuide.instance.mActive.mFirstDrop);
            }
            else
            {
                RandomNext();
            }

            if(GH_NewbieGuide.instance.mActive != null && GH_NewbieGuide.instance.mActive.mForceDropPos)
            {
                // With a forced column the input no longer moves the piece, because
                // UpdateTipDropPos returns at once while mEnableMoveDrop is false. OnDestory turns
                // it back on.
                mEnableMoveDrop = false;
                SetDropPosX(GH_NewbieGuide.instance.mActive.mDropPosX);
            }


        // Going through the setter with false also clears mOnFailedFlag.
        onFinishedFlag = false;

        mLevelEnd = false;

        mEnableClear = false;
        mEnableUpdate = true;

        mResultCountdown = false;

        mEnd = false;

        // True, so that the first settle after setup also runs the next-piece step.
        mManualDrop = true;

        mBox.newRowCount = 0;

        GH_DropObject.mDropCount = 0;

        mTimeUp = false;
    }

    /// <summary>
    /// While true, drops do not count toward new rows, combos do not grow, SetNext and ShowNext do
    /// nothing, and a settled board defers to GH_DropBonuceTime's step count instead of adding
    /// rows.
    /// </summary>
    public bool mClearTime = false;
    /// <summary>
    /// Accumulator shared by the timed phases in Update. The code that starts a phase first sets it
    /// to 0 or to -0.5, and a negative start adds that much delay.
    /// </summary>
    protected float mTimeDelta = 0.0f;

    /// <summary>
    /// Gates only the input tracking at the end of Update; the timed phases run either way.
    /// </summary>
    protected bool mEnableUpdate = false;

    public bool enableUpdate
    {
        get
        {
            return mEnableUpdate;
        }
        set
        {
            mEnableUpdate = value;
        }
    }
    /// <summary>
    /// OnLevelFinished sets this on a win. Update then scores one empty tile from mClearTiles every
    /// 0.03 seconds.
    /// </summary>
    protected bool mEnableClear = false;

    /// <summary>
    /// Set when the targets are done but skill tiles remain; two seconds later Update fires them
    /// all.
    /// </summary>
    protected bool mCompleteFireAll = false;

    /// <summary>
    /// Set in clear time when the bonus steps run out and skill tiles remain. After 0.5 seconds
    /// Update fires them, and if that reports nothing fired, it finishes the level as won.
    /// </summary>
    protected bool mFinshedFireAll = false;

    /// <summary>
    /// Set once the level-complete display has played without the final bonus. The next settle with
    /// no skill tiles left then shows the final bonus instead of playing the display again.
    /// </summary>
    protected bool mShowLevelComplete = false;

    /// <summary>
    /// Number of successive settle steps that formed new groups after a drop. UpdateEmptyTiles and
    /// UpdateCombo raise it, and UpdateCombo resets it at its end.
    /// </summary>
    protected int mComboCount = 0;

    protected int mLastComboCount = 0;

    /// <summary>
    /// Set once every clear tile has been scored; after 0.75 seconds, with networking off, the
    /// success panel is shown.
    /// </summary>
    protected bool mResultCountdown = false;

    /// <summary>
    /// AddTargetValue sets this when the last target completes. The next settled board starts the
    /// finish sequence and clears the flag.
    /// </summary>
    protected bool mEndClear = false;

    /// <summary>
    /// Set once all targets are done. It blocks drops, skill clicks, target counting, next-piece
    /// setup and the top marker refresh.
    /// </summary>
    protected bool mLevelEnd = false;

    protected bool mDropFlag = false;

    /// <summary>
    /// OnDropObjectEnd returns at once while this is set.
    /// </summary>
    protected bool mEnd = false;

    /// <summary>
    /// Column chosen by the left, right and confirm input when GH_Application.MIState is set; it
    /// wraps around 0..BOX_WIDTH-1.
    /// </summary>
    protected int mCurrentTileIndex = 0;

    /// <summary>
    /// Per-frame step, called with the frame time. It advances the bonus timer, runs whichever
    /// timed phases are armed (the delayed skill fires, the tile-by-tile clear and the result
    /// countdown) using mTimeDelta, and finally, if enabled, moves the waiting piece with the
    /// input.
    /// </summary>
    public void Update(float timeDelta)
    {
        GH_DropBonuceTime.instatce.Update(timeDelta);

        // Two seconds after the level-complete display, every remaining skill tile is fired.
        if (mCompleteFireAll)
        {
            mTimeDelta += timeDelta;

            if(mTimeDelta >= 2.0f)
            {
                GH_DropBonuceTime.FireAllSkill();

                mCompleteFireAll = false;
            }
        }

        if (mFinshedFireAll)
        {
            mTimeDelta += timeDelta;

            if(mTimeDelta >= 0.5f)
            {
                // When FireAllSkill returns false, the level is finished as won at once; when it
                // returns true, this phase just ends.
                if (!GH_DropBonuceTime.FireAllSkill())
                {
                    instance.OnLevelFinished(true, 0);
                }
                
                mFinshedFireAll = false;
            }
        }

        if (mResultCountdown)
        {
            mTimeDelta += timeDelta;

            if (mTimeDelta >= 0.75f)
            {
                GameObject panelSuccess = null;

                // The success panel is shown from here only with networking off, and always with
                // three stars.
                if (!GH_Application.mEnableNet && GH_UIManager.Show("_PanelGameSuccess", ref panelSuccess, emUIArea.mid_center))
                {
                    GH_PanelGameEnd panelGameEnd = panelSuccess.GetComponent<GH_PanelGameEnd>();

                    panelGameEnd.Show(true);

                    panelGameEnd.ShowStar(3);
                }

                mResultCountdown = false;
            }
        }

        if (mEnableClear)
        {
            mTimeDelta += Time.deltaTime;

            // One tile is scored per 0.03 seconds. Subtracting instead of zeroing keeps the
            // leftover time: e.g. a 0.05 frame fires and leaves 0.02, so the next 0.016 frame
            // reaches 0.036 and fires again.
            if (mTimeDelta >= 0.03f)
            {
                mTimeDelta -= 0.03f;

                // With no tiles left, the win is posted and logged, the stats record is filled and
                // saved, and the result countdown starts from zero.
                if (mClearTiles.Count == 0)
                {
                    mEnableClear = false;

                    mResultCountdown = true;

                    mTimeDelta = 0.0f;

                    GH_LocalPlayer localinfo = GH_LocalPlayer.Instance();

                    Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId,-1,1);

                    mLevelCount.mTotalScore = GH_DropScore.instance.score;
                    // Splits the total score. FinalTime_1 is the final reward minus the score at
                    // target completion, and FinalTime_2 is the total minus both. E.g. total 5000,
                    // target score 3000, final reward 4200: FinalTime_1 = 1200 and FinalTime_2 =
                    // 5000 - 1200 - 3000 = 800.
                    mLevelCount.mScoreFinalTime_1 = mLevelCount.mScoreFinalReward - mLevelCount.mScoreTargetFinished;
                    mLevelCount.mScoreFinalTime_2 = mLevelCount.mTotalScore - mLevelCount.mScoreFinalTime_1 - mLevelCount.mScoreTargetFinished;
                    mLevelCount.mLevelResult = 1;
                    mLevelCount.mTime = System.DateTime.Now.ToString();

                    GH_LevelCountManager.Instance().AddLevelCount(mLevelCount);
                    GH_LevelCountManager.Instance().Save("LevelCount\\", mLevelCount.mLevelID);
                    
                    Net_Post.OnSendLevelLog(1, localinfo.mCurrentLevelID,
                    mLevelCount.mTotalScore, mLevelCount.mStepCostSuccess, mLevelCount.mTimeCostSuccess, mLevelCount.mScoreTargetFinished);

                }
                else
                {
                    // Scores and removes the first tile, keeping the order in which
                    // OnLevelFinished collected them: column by column, starting from each
                    // column's top tile.
                    mClearTiles[0].DoClearScore();

                    mClearTiles.RemoveAt(0);

                    if (!GH_Application.mEnableNet && mClearTiles.Count == 0)
                    {
                        // With networking off, the last tile adds half a second before the empty
                        // check that starts the countdown: 0.5 plus the 0.03 step.
                        mTimeDelta = -0.5f;
                    }
                }
            }
        }

        if (!mEnableUpdate)
        {
            return;
        }

        UpdateTipDropPos(false);
    }

    public static int mLastTriggerCount = 0;

    /// <summary>
    /// Score gathered from triggers to be shown as one number. UpdateEmptyTiles shows it at
    /// mFirstTriggerPos when it is positive, then resets it.
    /// </summary>
    public static int mLastScore = 0;

    /// <summary>
    /// Set once mFirstTriggerPos has been taken in a pass, so that later tiles do not move it; it
    /// is cleared when the score is shown.
    /// </summary>
    public static bool mTriggerFlag = false;

    /// <summary>
    /// When set, and steps are not used up, SetNext fails the level with the time popup unless all
    /// targets are finished.
    /// </summary>
    public static bool mTimeUp = false;
    public static emDropObjecType mCurrentDropObjectType = emDropObjecType.dot_default;

    public static bool mEnableMoveDrop = true;

    /// <summary>
    /// Guards OnLevelFinished so that the result runs only once. Write it through onFinishedFlag,
    /// because clearing it that way also clears mOnFailedFlag.
    /// </summary>
    public static bool mOnFinishedFlag = false;

    /// <summary>
    /// Set on failure. It keeps ShowNext from showing the piece, and RandomNext passes its inverse
    /// to SetNext as the show flag.
    /// </summary>
    public static bool mOnFailedFlag = false;

  
    public static bool mEnterLevelFlag = false;

    public static bool mUseItem = false;

    /// <summary>
    /// Source of each piece's mID. SetNext assigns it and then increments it, and OnDestory resets
    /// it to 0.
    /// </summary>
    public static int mDropObjectCount = 0;
    /// <summary>
    /// Raises the danger display (assist effect 6) and refreshes the assist count. It is skipped
    /// once the level has finished or shows level complete, so the warning never appears over the
    /// result.
    /// </summary>
    public void OnDangerous()
    {
        if (mOnFinishedFlag || mShowLevelComplete)
            return;

        GH_PanelSkillItem.instance.AddPlayAssignEffect(6);

        GH_PanelSkillItem.instance.AddPlayAssign();
    }

    /// <summary>
    /// Reverse of OnDangerous: stops the bump effect, clears assist effect 6 and refreshes the
    /// count, with the same finished-level guard.
    /// </summary>
    public void OnSafe()
    {
        if (mOnFinishedFlag || mShowLevelComplete)
            return;

        GH_PanelSkillItem.instance.PlayBumpEffect(false);

        GH_PanelSkillItem.instance.ClearPlayAssignEffect(6);

        GH_PanelSkillItem.instance.AddPlayAssign();
    }

    /// <summary>
    /// Skills can be clicked only while the level runs and a piece is waiting.
    /// </summary>
    public bool IsSkillClickAble()
    {
        if (mLevelEnd || mNextDrop == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Refreshes the marker above each column. A column that holds one of the objects returned by
    /// mBox.GetTop plays warning, any other column plays normal, and columns that
    /// mBox.IsColumnSafeMark accepts are left unchanged. Columns are matched by the x index of each
    /// top object's tile.
    /// </summary>
    public void UpdateTopMonState()
    {
        if (mLevelEnd)
        {
            return;
        }

        List<GH_DropObject> topObjects = mBox.GetTop();

        int indexX = 0;

        GH_TopTileMark tileMark = null;

        GameObject[] markObjs = GH_GameObject_Ref.instance.mDropTopMark;

        // Used only as a set of column indexes; the stored value is never read.
        Dictionary<int, int> mapIndex = new Dictionary<int, int>();

        for (int i = 0, icount = topObjects.Count; i < icount; ++i)
        {
            indexX = (int)topObjects[i].mTile.mIndex.x;

            mapIndex[indexX] = 0;
        }

        // The marker array index is the column index, so markObjs needs one marker per column.
        for (int i = 0, icount = markObjs.Length; i < icount; ++i)
        {
            if (!mBox.IsColumnSafeMark(i))
            {
                tileMark = markObjs[i].GetComponent<GH_TopTileMark>();

                if (mapIndex.ContainsKey(i))
                {
                    tileMark.Play(emMonState.warning);
                }
                else
                {
                    tileMark.Play(emMonState.normal);
                }
            }
        }
    }

    /// <summary>
    /// Drops the waiting piece into column mLastTipIndex. It returns false at once if the level has
    /// ended or no active piece waits. Otherwise it starts a timed level's clock, plays the drop
    /// sound and asks the box to fill the column, returning false if no tile comes back. On success
    /// it spends a step, starts the fall, gives up the piece until the next SetNext, hides the tip
    /// and counts toward the next row.
    /// </summary>
    public bool DoDrop()
    {
        if (mLevelEnd || mNextDrop == null || !mNextDrop.activeSelf)
        {
            return false;
        }

        // A timed level's clock runs from the first drop, not from load.
        if (GH_DropLevelLimit.instance.timeLevel)
        {
            GH_DropLevelLimit.instance.enableTime = true;
        }

        if (GH_LocalPlayer.Instance().maxLevelID == 1)
        {
            GH_EventLog.Post(GH_Application.mOpenID, emEventLogType.FirstDrop);
        }

        mDropFlag = true;

        mManualDrop = true;

        GH_AudioControl.instance.Play("drop_drop");

        GH_DropTile tile = null;

        GH_DropObject dropObject = null;

        dropObject = mNextDrop.GetComponent<GH_DropObject>();

        // mLastTipIndex must be a valid column here. SetNext resets it to -1, and UpdateTipDropPos
        // or SetDropPosX sets it again.
        tile = mBox.FillColumnTop(mLastTipIndex, dropObject, mNextType,mNextSkillType,0);

        if (tile != null)
        {
            GH_DropLevelLimit.instance.ReduceStep(1, true);

            tile.DoDropFromTop();

            mNextDrop = null;

            mDropTip.SetActive(false);

            // MarkSerialNumber advances the serial, so each drop gets a new mark id for grouping.
            tile.DoMark(MarkSerialNumber);

            if (!mClearTime)
            {
                mNextAddRow--;

                // Shows the drops made toward the next row: e.g. a delta of 4 with three drops
                // left shows 1.
                GH_PanelStep.instance.SetStep(mCurrentLevel.mNewRowDelta - mNextAddRow);
            }

            // Stops the temporary mark effects set while aiming.
            GH_DropTile.StopAllMarkEffect();
            // Stays true until the board comes to rest in UpdateEmptyTiles.
            mIsTriggering = true; 

            return true;
        }

        return false;
    }
    /// <summary>
    /// Empty normal tiles collected on a win; Update scores and removes them one at a time.
    /// </summary>
    protected List<GH_DropTile> mClearTiles = new List<GH_DropTile>();

    /// <summary>
    /// Drop-end callback set in ReInit. Each group in GH_DropTile.mTilesMarked with three or more
    /// tiles is resolved, and smaller groups only lose their marks. In a resolved group the box
    /// picks a skill type: tiles that do not turn into it are triggered, while a tile that turns is
    /// rotated and counts toward targets. Queued skills run next. The board is settled here only
    /// when no group was triggered and no star skill is still registered.
    /// </summary>
    public void OnDropObjectEnd()
    {

        if (mEnd)
        {
            return;
        }

        int lstCount = 0;

        List<GH_DropTile> lst = null;

        emSkillType skillType = emSkillType.st_default;

        bool triggerFlag = false;

        bool enableMaterDropObject = true;

        foreach (KeyValuePair<int, List<GH_DropTile>> kvp in GH_DropTile.mTilesMarked)
        {
            lst = kvp.Value;

            lstCount = lst.Count;

            // Three is the minimum group size: a list of 3 resolves, while a list of 2 only has
            // its marks cleared.
            if (lstCount > 2)
            {
                skillType = mBox.GetGenSkill(lst);

                for (int i = 0; i < lstCount; ++i)
                {
                   
                   if (!lst[i].DoTurnSkill(skillType, mSerialNumber))
                    {
                        if (lst[i].dropObject != null)
                        {
                            RandomTriggerEffect(lst[i].dropObject.transform.localPosition);
                        }
                        else
                        {
                            Debug.LogError("lst[i].dropObject == null");
                        }

                        // Only tiles at list positions 0 to 2 pass true to DoTrigger's second
                        // argument; every later tile in the group passes false.
                        if (i >= 3)
                        {
                            enableMaterDropObject = false;
                        }
                        else
                        {
                            enableMaterDropObject = true;
                        }

                        lst[i].DoTrigger(mSerialNumber, enableMaterDropObject);
                    }
                    else if (lst[i].dropObject != null)
                    {
                        lst[i].dropObject.DoRotate();

                        // A tile that became a skill counts one toward its skill target, from its
                        // world position.
                        AddTargetValue(lst[i].dropObject.GetTargetSkillType(), 1, lst[i].dropObject.transform.position);

                        if (!mTriggerFlag)
                        {
                            mFirstTriggerPos = lst[i].dropObject.transform.localPosition;

                            // Raised by half a tile height so that the score text sits above the
                            // object's origin.
                            mFirstTriggerPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;

                            mTriggerFlag = true;
                        }
                    }
                   
                }

                triggerFlag = true;
            }
            else
            {
                for (int i = 0; i < lstCount; ++i)
                {
                    lst[i].DoClearMark();
                }
            }

        }

        // Both marking collections are emptied after every pass, so the next drop starts grouping
        // from nothing.
        GH_DropTile.mTilesLayer.Clear();

        GH_DropTile.mTilesMarked.Clear();

        if (triggerFlag)
        {
            mTriggerTimes++;
        }

        if (GH_DropTile.mTilesSkill.Count > 0)
        {
   
            // Skills queued by triggers run now, in the order DoAllSkill uses.
            DoAllSkill();

            // While any star projectile is still registered, the method returns without settling.
            if (mSkillRunState.Count != 0)
            {
                return;
            }
        }

        if (!triggerFlag)
        {
            UpdateEmptyTiles(4);
        }
    }

    /// <summary>
    /// Counts running projectiles for each star skill number. OnSkillState adds one per launch in
    /// DoStar, removes one per completion call and drops the key at zero, and OnDropObjectEnd does
    /// not settle while the map is non-empty.
    /// </summary>
    public static Dictionary<int, int> mSkillRunState = new Dictionary<int, int>();

    /// <summary>
    /// Reference counter for one skill number. E.g. a star run launching three projectiles reaches
    /// 3, and three decrement calls bring it to 0 and remove the key. A decrement for an unknown
    /// key logs an error and changes nothing.
    /// </summary>
    public void OnSkillState(int skillNumber, bool increase)
    {
        if (increase)
        {
            if (mSkillRunState.ContainsKey(skillNumber))
            {
                mSkillRunState[skillNumber] += 1;
            }
            else
            {
                mSkillRunState[skillNumber] = 1;
            }
        }

        else
        {
            if (mSkillRunState.ContainsKey(skillNumber))
            {
                mSkillRunState[skillNumber] -= 1;

                if (mSkillRunState[skillNumber] <= 0)
                {
                    mSkillRunState.Remove(skillNumber);
                }

            }
            else
            {
                Debug.LogError("check it!");
            }
        }
    }

    /// <summary>
    /// Records the combo length in the level stats: 2, 3, 4, and 5 or more each have a counter, and
    /// smaller lengths are not recorded. For 3 or more it also shows a rating sprite with a sound
    /// at the centre: nice for 3, great for 4, perfect for 5 and above.
    /// </summary>
    public void ShowComboResult(int num)
    {
        if (num == 2)
        {
            mLevelCount.mLevelCombo2++;
        }
        else if (num == 3)
        {
            mLevelCount.mLevelCombo3++;
        }
        else if (num == 4)
        {
            mLevelCount.mLevelCombo4++;
        }
        else if (num >= 5)
        {
            mLevelCount.mLevelCombo5++;
        }

        if (num < 3)
        {
            return;
        }

        GameObject notice = null;

        mNoticeSpriteAllocater.GetFree(ref notice);

        GH_Tweener[] objs = null;

        notice.SetActive(true);

        if (num >= 5)
        {
            notice.GetComponent<tk2dSprite>().SetSprite("perfect");

            GH_AudioControl.instance.Play("perfect-bubble_pet_levelup");
        }
        else if (num >= 4)
        {
            notice.GetComponent<tk2dSprite>().SetSprite("great");

            GH_AudioControl.instance.Play("great-bubble_great_vo");
        }
        else if (num >= 3)
        {
            notice.GetComponent<tk2dSprite>().SetSprite("nice");

            GH_AudioControl.instance.Play("nice-bubble_good_vo");
        }

        notice.transform.localPosition = new Vector3(0, 0, -10.0f);

        objs = notice.GetComponents<GH_Tweener>();

        // Each tweener is enabled, rewound and played, so a notice reused from the pool animates
        // from its start every time.
        for (int i = 0, icount = objs.Length; i < icount; ++i)
        {
            objs[i].enabled = true;
            objs[i].Reset();
            objs[i].Play(true);
        }

        mLastComboCount = 0;
    }

    /// <summary>
    /// Shows the combo counter at the centre once the combo reaches 2; a count of 0 or 1 shows
    /// nothing.
    /// </summary>
    void ShowCombo()
    {
        if (mComboCount < 2)
        {
            return;
        }

        GH_GameObjectAllocater comboAllocater = null;

        GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.ComboNotice, ref comboAllocater);

        GameObject combo = null;

        comboAllocater.GetFree(ref combo);

        combo.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);

        combo.SetActive(true);

        combo.GetComponent<GH_ComboNotice>().Show(mComboCount);
    }

    /// <summary>
    /// Closes a combo once the board is at rest. If a tile trigger was flagged since the last step,
    /// that counts as one more combo step (except in clear time) and is shown. For a combo of 2 or
    /// more, every combo target up to the reached length gets one: e.g. a combo of 4 adds to
    /// combo2, combo3 and combo4. The count is always reset to 0.
    /// </summary>
    protected void UpdateCombo()
    {
        if (GH_DropTile.mTriggerFlag)
        {
            GH_DropTile.mTriggerFlag = false;

            if (!mClearTime)
            {
                mComboCount++;
            }

            mLastComboCount = mComboCount;

            ShowCombo();
        }
        else
        {
            mLastComboCount = mComboCount;

            // With no new trigger, GH_ComboNotice is told to show the combo result.
            GH_ComboNotice.mShowResult = true;
        }

        if (mComboCount > 1)
        {
            // Combo target effects start from the screen centre.
            Vector3 pos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);

            if (mComboCount < 3)
            {
                AddTargetValue(emDropTargetType.dtst_combo2, 1, pos);
            }
            else if (mComboCount < 4)
            {
                AddTargetValue(emDropTargetType.dtst_combo2, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo3, 1, pos);
            }
            else if (mComboCount < 5)
            {
                AddTargetValue(emDropTargetType.dtst_combo2, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo3, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo4, 1, pos);
            }
            else if (mComboCount >= 5)
            {
                AddTargetValue(emDropTargetType.dtst_combo2, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo3, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo4, 1, pos);

                AddTargetValue(emDropTargetType.dtst_combo5, 1, pos);
            }

        }

        mComboCount = 0;
    }

    /// <summary>
    /// Settles the board after a pass. The box fills empty tiles and returns the tiles that moved;
    /// those are marked again, the combo grows and the multiplier becomes 2^combo. When nothing
    /// moved, the board is at rest: the combo closes, a due row is added, the finish or bonus
    /// sequence advances, a new piece is prepared after a player drop, and the danger state and tip
    /// are refreshed. The line-light sets and top markers are refreshed either way.
    /// </summary>
    public void UpdateEmptyTiles(int testCode)
    {
        // Marks the board busy until it comes to rest further below.
        mIsTriggering = true;

        mListLastDropTiles = mBox.UpdateEmptyTiles();

        bool state = true;

        // Shows the score gathered in the pass at the first trigger position, then resets it for
        // the next pass.
        if (mLastScore > 0)
        {
            GameObject obj = null;

            GH_NoticeTextLuancher.instance.LuanchScore(mFirstTriggerPos, "" + mLastScore, ref obj, mLastTriggerColor, false, 15.0f);

            mLastScore = 0;

            mTriggerFlag = false;
        }

        if (mListLastDropTiles.Count > 0)
        {
            for (int i = 0, isize = mListLastDropTiles.Count; i < isize; ++i)
            {
                mListLastDropTiles[i].DoMark(MarkSerialNumber);
            }

            if (!mClearTime)
            {
                mComboCount++;
            }

            // E.g. a combo of 1 gives a multiplier of 2 and a combo of 3 gives 8; Pow returns a
            // float, which is cast back to int.
            multiScore = (int)Mathf.Pow(2, mComboCount);

            ShowCombo();

            // Cleared so that UpdateCombo does not count this step a second time.
            GH_DropTile.mTriggerFlag = false;
        }
        else
        {
            multiScore = 1;

            UpdateCombo();

            // A row is due when mNextAddRow is 0 or below. No row is added in clear time or while
            // finishing, but the counter is reloaded in every case.
            if (mNextAddRow <= 0)
            {
                if (!mClearTime && !mEndClear)
                {
                    GH_PanelStep.instance.SetStep(0);

                    // When AddRowBottom returns false, the level fails with mLastRet set to -2.
                    if (!mBox.AddRowBottom(out state))
                    {
                            GH_PanelPopup.mLastRet = -2;
                            instance.OnLevelFinished(false, 0, emPopupType.pt_faild,true);
                    }
                    else
                    {
                        mBox.DoUpdateMoveable();

                        // Each added row counts one toward a round target.
                        AddTargetValue(emDropTargetType.dtst_round, 1, GH_PanelStep.instance.transform.position);
                    }
                }

            mNextAddRow = mCurrentLevel.mNewRowDelta;

            }



            // Targets are done. If skill tiles remain, level complete is shown without the final
            // bonus and Update fires them after 2 seconds; the next settle returns here with none
            // left and, because mShowLevelComplete is set, shows the final bonus. If none remained
            // from the start, level complete is shown with the bonus and pending skill items are
            // cancelled.
            if (mEndClear)
            {


                List<GH_DropTile> lstBoltAll = null;

                lstBoltAll = GH_DropTilesBox.Instance().GetAllTileSkill();

                if (lstBoltAll.Count > 0)
                {
                    ShowLevelComplete(false);
                        
                    mCompleteFireAll = true;

                    mShowLevelComplete = true;

                    mTimeDelta = 0.0f;
                }
                else
                {
                    if (!mShowLevelComplete)
                    {
                        ShowLevelComplete(true);

                        GH_PanelSkillItem.instance.CancelAll();
                    }
                    else
                    {
                        instance.ShowFinalBonus();
                    }

                    mEndClear = false;
                }
            }
            else if (mClearTime)
            {
                if (GH_DropBonuceTime.instatce.step > 0)
                {
                    GH_DropBonuceTime.instatce.enableAutoFillEmpty = true;
                }
                else
                {
                    List<GH_DropTile> lstBoltAll = null;

                    lstBoltAll = GH_DropTilesBox.Instance().GetAllTileSkill();

                    if (lstBoltAll.Count > 0)
                    {
                        mFinshedFireAll = true;

                        mTimeDelta = 0.0f;
                    }
                    else
                    {
                        instance.OnLevelFinished(true, 0);
                    }
                }
            }



            // Only after a player drop: the guide is told a step passed and the next piece is
            // prepared, using the guide's forced type and column while a guide step is active.
            if (mManualDrop)
            {
                    GH_NewbieGuide.instance.OnEnvent(GH_NG_Event.emNG_Event.NEW_STEP);

 

                GH_NewbieGuide mgNewbieObj = GH_NewbieGuide.instance;

                if (mgNewbieObj.mActive != null && mgNewbieObj.mActive.mFirstDrop != emDropObjecType.dot_default)
                {
                    SetNext(mgNewbieObj.mActive.mFirstDrop);
                }
                else
                {
                    RandomNext();
                }

                if(mgNewbieObj.mActive != null && mgNewbieObj.mActive.mForceDropPos)
                {
                    mEnableMoveDrop = false;
                    SetDropPosX(mgNewbieObj.mActive.mDropPosX);
                }

                mManualDrop = false;
            }

            mIsTriggering = false;

            // Danger is checked only when a row is two drops away or nearer; e.g. with nextAddRow
            // at 3, the board always counts as not in danger.
            if (nextAddRow <= 2 && mBox.IsDangerous())
            {     
                OnDangerous();
            }
            else
            {
                OnSafe();
            }

            GH_DropObject.mIsNotify = false;

            // ShowNext does nothing in clear time, after the level ends or after a failure.
            ShowNext(true);

            mTriggerTimes = 0;

        }
       
        // The line-light sets are reset on every settle, so a later clear can light the same rows
        // and columns again.
        mClearIMIndexX.Clear();

        mClearIMIndexY.Clear();

        UpdateTopMonState();
    }
    /// <summary>
    /// True from a drop or the start of a settle until the board comes to rest. DoDrop and
    /// UpdateEmptyTiles set it, and it is cleared before the next-piece refresh.
    /// </summary>
    public static bool mIsTriggering = false; 
    /// <summary>
    /// Calls DoSkillTrigger on the object of every queued skill tile, then empties the queue
    /// without running DoSkill for any of them.
    /// </summary>
    public void DoAllSkillEffect()
    {
        for (int i = 0, icount = GH_DropTile.mTilesSkill.Count; i < icount; ++i)
        {
            GH_DropTile.mTilesSkill[i].mTile.dropObject.DoSkillTrigger();
        }

        GH_DropTile.mTilesSkill.Clear();
    }

    /// <summary>
    /// Drains the skill queue in a fixed order. All bombs run, then all bomb_star row-and-column
    /// clears, and this repeats while any bomb or bomb_star is queued, since those triggers can
    /// queue new skills. Stars run last. Any entry still queued after that causes the error log.
    /// </summary>
    public void DoAllSkill()
    {
        bool runagain = true;

        while (runagain)
        {
            DoAllBomb();

            DoAllRowClear();

            runagain = false;

            for (int i = 0, icount = GH_DropTile.mTilesSkill.Count; i < icount; ++i)
            {
                if (GH_DropTile.mTilesSkill[i].mSkillType == emSkillType.st_bomb || GH_DropTile.mTilesSkill[i].mSkillType == emSkillType.st_bomb_star)
                {
                    runagain = true;

                    break;
                }
            }
        }


        DoAllStar();

        if (GH_DropTile.mTilesSkill.Count > 0)
        {
            Debug.LogError("skill not fired!");
        }
    }

    /// <summary>
    /// Snapshot of the queued bomb skills. It is rebuilt from GH_DropTile.mTilesSkill after every
    /// skill, because a skill can add entries to the queue or remove them.
    /// </summary>
    protected List<GH_DropSkillInfo> mTilesSkillBomb = new List<GH_DropSkillInfo>();

    protected List<GH_DropSkillInfo> mTilesSkillStar = new List<GH_DropSkillInfo>();

    protected List<GH_DropSkillInfo> mTilesSkillRowClear = new List<GH_DropSkillInfo>();

    /// <summary>
    /// Runs the first queued bomb and rescans, until no bomb is queued. DoSkill removes the entry
    /// it runs, and bombs queued by the blast are picked up by the rescan.
    /// </summary>
    public void DoAllBomb()
    {
        UpdateBombTemp();

        while (mTilesSkillBomb.Count > 0)
        {
            DoSkill(mTilesSkillBomb[0]);

            UpdateBombTemp();
        }

    }

    /// <summary>
    /// Same loop for bomb_star entries, which DoSkill runs as a row and column clear.
    /// </summary>
    public void DoAllRowClear()
    {
        UpdateRowClearTemp();

        while (mTilesSkillRowClear.Count > 0)
        {
            DoSkill(mTilesSkillRowClear[0]);

            UpdateRowClearTemp();
        }
    }

    /// <summary>
    /// Same loop for star entries; DoAllSkill runs it only after bombs and clears settle.
    /// </summary>
    public void DoAllStar()
    {
        UpdateStarTemp();

        while (mTilesSkillStar.Count > 0)
        {
            DoSkill(mTilesSkillStar[0]);

            UpdateStarTemp();
        }
    }


    /// <summary>
    /// Copies the st_bomb entries in queue order; st_bomb_star entries go to the row-clear list
    /// instead.
    /// </summary>
    protected void UpdateBombTemp()
    {
        mTilesSkillBomb.Clear();

        for (int i = 0, icount = GH_DropTile.mTilesSkill.Count; i < icount; ++i)
        {
            if (GH_DropTile.mTilesSkill[i].mSkillType == emSkillType.st_bomb)
            {
                mTilesSkillBomb.Add(GH_DropTile.mTilesSkill[i]);
            }
        }
    }

    protected void UpdateStarTemp()
    {
        mTilesSkillStar.Clear();

        for (int i = 0, icount = GH_DropTile.mTilesSkill.Count; i < icount; ++i)
        {
            if (GH_DropTile.mTilesSkill[i].mSkillType == emSkillType.st_star)
            {
                mTilesSkillStar.Add(GH_DropTile.mTilesSkill[i]);
            }
        }
    }

    /// <summary>
    /// The row-clear list holds st_bomb_star entries, not a type of its own.
    /// </summary>
    protected void UpdateRowClearTemp()
    {
        mTilesSkillRowClear.Clear();

        for (int i = 0, icount = GH_DropTile.mTilesSkill.Count; i < icount; ++i)
        {
            if (GH_DropTile.mTilesSkill[i].mSkillType == emSkillType.st_bomb_star)
            {
                mTilesSkillRowClear.Add(GH_DropTile.mTilesSkill[i]);
            }
        }
    }

    /// <summary>
    /// Runs one skill by type and returns true when it triggered at least one tile. st_clearlayer
    /// triggers nothing here, so it logs the empty-skill message and returns false; an unknown type
    /// returns false without the log.
    /// </summary>
    public bool DoSkill(GH_DropSkillInfo skillInfo)
    {
        // The entry is removed before its effect runs, so the rescans in DoAllBomb and the others
        // no longer see it.
        if (GH_DropTile.mTilesSkill.Contains(skillInfo))
        {
            GH_DropTile.mTilesSkill.Remove(skillInfo);
        }

        int triggerCount = 0;

        switch (skillInfo.mSkillType)
        {
            case emSkillType.st_bomb:
                triggerCount = DoBomb(skillInfo.mTile);
                break;

            case emSkillType.st_star:
                triggerCount = DoStar(skillInfo.mType, skillInfo.mTile);
                break;

            case emSkillType.st_bomb_star:
                triggerCount = DoRowClearIM(skillInfo.mTile);
                break;

            case emSkillType.st_rowonly:
                triggerCount = DoRowOnlyIM(skillInfo.mTile);
                break;

            case emSkillType.st_colonly:
                triggerCount = DoColClearIM(skillInfo.mTile);
                break;

            case emSkillType.st_clearlayer:
                break;

            default:
                return false;
        }

        if (triggerCount == 0)
        {
            Debug.Log("empty skill...");
        }

        return triggerCount > 0;
    }

    /// <summary>
    /// Shows the final bonus object, replays its tweeners from the start and has GH_Main call
    /// PlayBonus after half a second.
    /// </summary>
    public void ShowFinalBonus()
    {
        GameObject mk_FinalBonus = null;
        mk_FinalBonus = GH_GameObject_Ref.instance.mFinalBonus;

        GH_Tweener[] mk_Tweener = null;

        mk_FinalBonus.SetActive(true);

        mk_Tweener = mk_FinalBonus.GetComponents<GH_Tweener>();

        for (int i = 0, icount = mk_Tweener.Length; i < icount; ++i)
        {
            mk_Tweener[i].enabled = true;
            mk_Tweener[i].Reset();
            mk_Tweener[i].Play(true);
        }

        GH_Main.instance.Invoke("PlayBonus",0.5f);
    }

    /// <summary>
    /// Hides the lower-right panel, flashes the screen and plays the level-complete object; the
    /// flag tells GH_LevelComplete whether the final bonus follows. Objects showing fear are
    /// calmed, and the next-row indicator is hidden.
    /// </summary>
    public void ShowLevelComplete(bool showFinalBonus)
    {
        GH_PanelSkillItem.instance.PlayBumpEffect(false);
        GH_PanelLowerRight._instance.gameObject.SetActive(false);
        GH_UIManager.Show("_ScreenBlinkEffect", emUIArea.ui_root);

        GameObject mk_LevelComplete = null;
        mk_LevelComplete = GH_GameObject_Ref.instance.mLevelComplete;

        GH_Tweener[] mk_Tweener = null;

        mk_LevelComplete.SetActive(true);

        GH_LevelComplete objLevelComplete = mk_LevelComplete.GetComponent<GH_LevelComplete>();

        objLevelComplete.mShowFinalBonus = showFinalBonus;

        mk_Tweener = mk_LevelComplete.GetComponents<GH_Tweener>();

        for (int i = 0, icount = mk_Tweener.Length; i < icount; ++i)
        {
            mk_Tweener[i].enabled = true;
            mk_Tweener[i].Reset();
            mk_Tweener[i].Play(true);
        }

        List<GH_DropTile> lst = mBox.GetAllTileUnEmpty();
        for (int i = 0, icount = lst.Count; i < icount; i++)
        {
            // GetAllTileUnEmpty returns only non-empty tiles, so dropObject is used here without a
            // check.
            if (lst[i].dropObject.IsDangerous())
            {
                lst[i].dropObject.DisableFearFace();

            }
        }

        GH_AudioControl.instance.Play("levelcomplete-bubble_revival_fx");
        GH_NextRow.instance.Show(false);
    }


    /// <summary>
    /// Row (y) and column (x) indexes already lit in this settle. The Luanch methods add to these
    /// lists and UpdateEmptyTiles clears them, so a line gets one light effect even when several
    /// skills clear it.
    /// </summary>
    protected List<int> mClearIMIndexX = new List<int>();

    protected List<int> mClearIMIndexY = new List<int>();

    /// <summary>
    /// Plays the row light once per row index. The light is placed at pos with z set to zDepth, and
    /// the index is recorded even when the pool had no free object, so a skipped light is not
    /// retried in the same settle.
    /// </summary>
    public void LuanchRowOnly(Vector3 pos,Vector3 colPos, string aniName, int indexY, float zDepth = 0.0f)
    {
        GameObject newObj = null;

        tk2dSpriteAnimator obj = null;

        if (!mClearIMIndexY.Contains(indexY))
        {
            if (mRowLightAllocater.GetFree(ref newObj))
            {
                newObj.SetActive(true);
                pos.z = zDepth;
                newObj.transform.localPosition = pos;
                obj = newObj.GetComponent<tk2dSpriteAnimator>();
                obj.DefaultClipId = obj.GetClipIdByName(aniName);
                obj.AnimationCompleted += GH_RowClearParticleEffect.AnimationCompleteDelegate;
                obj.Play(aniName);
                obj.GetComponent<tk2dSprite>().enabled = true;
                newObj.GetComponent<GH_RowClearParticleEffect>().Play();

            }

            mClearIMIndexY.Add(indexY);

        }
    }


    /// <summary>
    /// Column counterpart of LuanchRowOnly: it places the light at colPos and deduplicates by
    /// column index.
    /// </summary>
    public void LuanchColOnly(Vector3 pos,Vector3 colPos, string aniName, int indexX, float zDepth = 0.0f)
    {
        GameObject newObj = null;

        tk2dSpriteAnimator obj = null;

        if (!mClearIMIndexX.Contains(indexX))
        {
            if (mColumnLightAllocater.GetFree(ref newObj))
            {
                newObj.SetActive(true);
                colPos.z = zDepth;

                newObj.transform.localPosition = colPos;
                obj = newObj.GetComponent<tk2dSpriteAnimator>();
                obj.DefaultClipId = obj.GetClipIdByName(aniName);
                obj.AnimationCompleted += GH_RowClearParticleEffect.AnimationCompleteDelegate;
                obj.Play(aniName);
                obj.GetComponent<tk2dSprite>().enabled = true;
                newObj.GetComponent<GH_RowClearParticleEffect>().Play();

            }

            mClearIMIndexX.Add(indexX);
        }
    }

    /// <summary>
    /// Lights both the row through pos and the column through colPos, each only if that line is not
    /// lit yet. A tile whose row is already lit but whose column is not gets only the column light.
    /// </summary>
    public void LuanchRowLight(Vector3 pos,Vector3 colPos, string aniName, int indexX, int indexY, float zDepth = 0.0f)
    {
        GameObject newObj = null;

        tk2dSpriteAnimator obj = null;

        if (mClearIMIndexY.Contains(indexY) == false)
        {
            if (mRowLightAllocater.GetFree(ref newObj))
            {
                newObj.SetActive(true);
                pos.z = zDepth;

                newObj.transform.localPosition = pos;
                obj = newObj.GetComponent<tk2dSpriteAnimator>();
                obj.DefaultClipId = obj.GetClipIdByName(aniName);
                obj.AnimationCompleted += GH_RowClearParticleEffect.AnimationCompleteDelegate;
                obj.Play(aniName);
                obj.GetComponent<tk2dSprite>().enabled = true;
                newObj.GetComponent<GH_RowClearParticleEffect>().Play();
            }
            mClearIMIndexY.Add(indexY);


        }

        if (mClearIMIndexX.Contains(indexX) == false)
        {
            if (mColumnLightAllocater.GetFree(ref newObj))
            {
                newObj.SetActive(true);
                colPos.z = zDepth;

                newObj.transform.localPosition = colPos;
                obj = newObj.GetComponent<tk2dSpriteAnimator>();
                obj.DefaultClipId = obj.GetClipIdByName(aniName);
                obj.AnimationCompleted += GH_RowClearParticleEffect.AnimationCompleteDelegate;
                obj.Play(aniName);
                obj.GetComponent<tk2dSprite>().enabled = true;
                newObj.GetComponent<GH_RowClearParticleEffect>().Play();
            }
            mClearIMIndexX.Add(indexX);
        }
    }

    /// <summary>
    /// Plays the bomb explosion at pos with z replaced by zDepth; if the pool has nothing free,
    /// nothing plays.
    /// </summary>
    public void LuanchExplode(Vector3 pos,float zDepth = 0.0f)
    {
        GameObject newObject = null;

        tk2dSpriteAnimator obj = null;

        if (mBombExplodeAllocater.GetFree(ref newObject))
        {
            newObject.SetActive(true);
            pos.z = zDepth;
            newObject.transform.localPosition = pos;
            obj = newObject.GetComponent<tk2dSpriteAnimator>();

            obj.AnimationCompleted += GH_BombParticleEffect.AnimationCompleteDelegate;

            obj.Play("anim13_");

            obj.renderer.enabled = true;

            newObject.GetComponent<GH_BombParticleEffect>().Play();
        }

    }

    public void LuanchBlink(Vector3 pos, float zDepth = 0.0f,float offsetY = 0.0f)
    {
        GameObject newObj = null;

        tk2dSpriteAnimator obj = null;
    }

    /// <summary>
    /// Takes a pooled dead object and lets GH_DeadObj play it at pos with the given id; if the pool
    /// has nothing free, nothing happens.
    /// </summary>
    public void LuanchDeadObj(Vector3 pos,int id)
    {
        GameObject newObject = null;

        GH_DeadObj deadObj = null;

        if (mDeadObjAllocater.GetFree(ref newObject))
        {

            newObject.SetActive(true);

            deadObj = newObject.GetComponent<GH_DeadObj>();

            deadObj.Play(pos,id);

        }

    }

    /// <summary>
    /// Plays a named clip from the general pool. pos.z is always replaced by zDepth, and
    /// useWorldPos sets the world position instead of the local one; e.g. RandomNext passes the
    /// preview's world position this way.
    /// </summary>
    public void LuanchAnimation(Vector3 pos, string aniName, float zDepth = 0.0f,bool useWorldPos = false)
    {
        GameObject newObject = null;

        tk2dSpriteAnimator obj = null;

        if (mAllocater.GetFree(ref newObject))
        {
            newObject.SetActive(true);
            pos.z = zDepth;

            if (!useWorldPos)
            {
                newObject.transform.localPosition = pos;
            }
            else
            {
                newObject.transform.position = pos;
            }
            

            obj = newObject.GetComponent<tk2dSpriteAnimator>();

            obj.DefaultClipId = obj.GetClipIdByName(aniName);

            obj.AnimationCompleted += GH_StaticFunction.AnimationCompleteDelegate;

            obj.Play(aniName);

        }

    }


    /// <summary>
    /// Reads the score table. The first 4 lines are headers. CRLF line endings are read as LF, and
    /// empty lines are skipped. Each data row overwrites the same static fields, so the
    /// last row wins. A row with fewer than 22 columns throws from the index access.
    /// </summary>
    public bool LoadScoreConfig(string path, string fileName)
    {
        System.GC.Collect();

        string contents = GH_Application.LoadTXTFile(path, fileName);

        // An empty load result counts as failure and leaves the current values unchanged.
        if (contents.Equals(string.Empty))
        {
            return false;
        }

        string[] dataPerLines = contents.Split("\r\n".ToCharArray());

        string[] dataPerTile = null;

        for (int lineIndex = 4, lineCount = dataPerLines.Length; lineIndex < lineCount; ++lineIndex)
        {
            if (dataPerLines[lineIndex].Equals(string.Empty))
            {
                continue;
            }

            dataPerTile = dataPerLines[lineIndex].Split("\t".ToCharArray());

            GH_DropScoreInfo.mTriggerScore = int.Parse(dataPerTile[0]);

            GH_DropScoreInfo.mSpecialTriggerScore = int.Parse(dataPerTile[1]);

            GH_DropScoreInfo.mSpaceFillScore = int.Parse(dataPerTile[2]);

            GH_DropScoreInfo.mSpaceScore = int.Parse(dataPerTile[3]);

            GH_DropScoreInfo.mSpaceEXScore = int.Parse(dataPerTile[4]);

            GH_DropScoreInfo.mMaxLife = int.Parse(dataPerTile[6]);

            // Column 21 is read out of order with the rest; columns 5, 7 and 17 to 20 are not
            // read.
            GH_DropScoreInfo.mTimeStepScore = int.Parse(dataPerTile[21]);

            GH_DropScoreInfo.mStarDaibi1 = int.Parse(dataPerTile[8]);

            GH_DropScoreInfo.mStarDaibi2 = int.Parse(dataPerTile[10]);

            GH_DropScoreInfo.mStarDaibi3 = int.Parse(dataPerTile[12]);

            GH_DropScoreInfo.mAGStarDaibi1 = int.Parse(dataPerTile[14]);

            GH_DropScoreInfo.mAGStarDaibi2 = int.Parse(dataPerTile[15]);

            GH_DropScoreInfo.mAGStarDaibi3 = int.Parse(dataPerTile[16]);

            GH_DropScoreInfo.mStarLife1 = int.Parse(dataPerTile[9]);

            GH_DropScoreInfo.mStarLife2 = int.Parse(dataPerTile[11]);

            GH_DropScoreInfo.mStarLife3 = int.Parse(dataPerTile[13]);

        }

        return true;
    }

    /// <summary>
    /// Parsing of the level table is handed to mLevelConfig; LoadLevelDataByID looks levels up in
    /// it.
    /// </summary>
    public bool LoadLevelConfig(string path, string fileName)
    {
        return mLevelConfig.Load(path, fileName);
    }

    public GH_GameDropLevelInfo currentLevel
    {
        get
        {
            return mCurrentLevel;
        }
    }

    /// <summary>
    /// Level loaded last. A different id resets mLevelFailedCount, so failures count per level.
    /// </summary>
    protected int mLastLevelId = 0;

    /// <summary>
    /// Step or time failures on the current level; once it exceeds 1, OnLevelFinished may offer to
    /// continue.
    /// </summary>
    protected int mLevelFailedCount = 0;
    //加载过关数据时调用！
    public bool LoadLevelDataByID(int id)
    {

        // Builds the open target list from the level's parallel id and count arrays, skipping -1
        // slots. mIndex numbers the kept targets in order: e.g. ids {5, -1, 9} give two pairs with
        // indexes 0 and 1. Then the row counter is loaded and the tile data file is read.
        if (mLevelConfig.GetLevelByID(id, ref mCurrentLevel))
        {

            if (mLastLevelId != mCurrentLevel.mLevelID)
            {
                mLevelFailedCount = 0;
            }

            mLastLevelId = mCurrentLevel.mLevelID;

            mTargetPairs.Clear();

            mTargetPairsFinished.Clear();


            GH_GameDropLevelTarget levelTarget = mCurrentLevel.mTarget;
             
            int targetId = 0;

            GH_TargetValuePair targetPair = null;

            int currentIndex = 0;

            for (int i = 0, icount = levelTarget.mTargetID.Length; i < icount; ++i)
            {
                targetId = levelTarget.mTargetID[i];

                if (targetId != -1)
                {
                    targetPair = new GH_TargetValuePair();

                    targetPair.mMax = levelTarget.mTargetCount[i];

                    targetPair.mTargetType = (emDropTargetType)levelTarget.mTargetID[i];

                    targetPair.mIndex = currentIndex;

                    mTargetPairs.Add(targetPair);

                    currentIndex++;
                }
            }

            


            mNextAddRow = mCurrentLevel.mNewRowDelta;

            bool isLoadedPracticelevel = true;

            // For levels beyond mCurrentNewbieLevel, a data file with _x appended is tried first
            // and the plain file is the fallback; earlier levels read the plain file only. The
            // method returns true whenever the id is found.
            if (GH_Application.mCurrentNewbieLevel < id)
            {
                isLoadedPracticelevel = this.Load(GH_URL.ConfigFilePath + "gdrop\\level_data\\", mCurrentLevel.mLevelDataPath+"_x");
                
                if (isLoadedPracticelevel==false)
                {
                    this.Load(GH_URL.ConfigFilePath + "gdrop\\level_data\\", mCurrentLevel.mLevelDataPath);
                }
            }
            else
            {
                this.Load(GH_URL.ConfigFilePath + "gdrop\\level_data\\", mCurrentLevel.mLevelDataPath);
            }
            return true;
           
        }

        // An unknown id is logged and returns false, leaving both target lists unchanged.
        Debug.LogError(id);

        return false;
    }

    /// <summary>
    /// Reads the system table, laid out like the score table: four header lines, tab-separated
    /// columns, and the last data row wins. Column 0 is the server address: "-" turns networking
    /// off and takes the id, key and platform values from columns 1 to 4, while any other value
    /// turns it on, and local_server_simulate also enables simulation. Columns 5 and 6 are true
    /// unless exactly "0"; column 7 is the mobile server URL.
    /// </summary>
    public bool LoadSystemInfo(string path, string fileName)
    {
        System.GC.Collect();

        string contents = GH_Application.LoadTXTFile(path, fileName);

        if (contents.Equals(string.Empty))
        {
            return false;
        }

        string[] dataPerLines = contents.Split("\r\n".ToCharArray());

        string[] dataPerTile = null;

        for (int lineIndex = 4, lineCount = dataPerLines.Length; lineIndex < lineCount; ++lineIndex)
        {
            if (dataPerLines[lineIndex].Equals(string.Empty))
            {
                continue;
            }

            dataPerTile = dataPerLines[lineIndex].Split("\t".ToCharArray());

            GH_Application.mServerIP = dataPerTile[0];

            if (dataPerTile[5].Equals("0"))
            {
                GH_Application.mEnablePlatform = false;
            }
            else
            {
                GH_Application.mEnablePlatform = true;
            }

            if (dataPerTile[6].Equals("0"))
            {
                GH_Application.mEnableMobileNet = false;
            }
            else
            {
                GH_Application.mEnableMobileNet = true;
            }
            GH_Application.mMobileServerURL = dataPerTile[7];

            if (GH_Application.mServerIP.Equals("-"))
            {
                GH_Application.mEnableNet = false;

                GH_Application.mOpenID = dataPerTile[1];
                GH_Application.mOpenKey = dataPerTile[2];
                GH_Application.mPF = dataPerTile[3];
                GH_Application.mPFKey = dataPerTile[4];
            }
            else
            {
                GH_Application.mEnableNet = true;

                if (GH_Application.mServerIP.Equals("local_server_simulate"))
                {
                    GH_Application.mEnableServerSimulate = true;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Reads a level data file that has no header. The lists are cleared first, so a missing or
    /// empty file leaves them empty and returns false. The first 24 non-empty lines are split by
    /// tab, and their first ten columns go eight lines each into the tile, object and
    /// special-object lists, in that order. Each kept line needs at least ten columns.
    /// </summary>
    public bool Load(string path, string fileName)
    {
        System.GC.Collect();

        mTileInitData.Clear();

        mObjectInitData.Clear();

        mSpecialObjectInitData.Clear();

        string contents = GH_Application.LoadTXTFile(path, fileName);

        if (contents.Equals(string.Empty))
        {
            return false;
        }

        // Splitting on both CR and LF turns every CRLF into an extra empty entry, which the empty
        // check below skips.
        string[] dataPerLines = contents.Split("\r\n".ToCharArray());

        string[] dataPerTile = null;

        string[] dataCurrentObject = null;

        int line = 0;

        for (int lineIndex = 0, lineCount = dataPerLines.Length; lineIndex < lineCount; ++lineIndex)
        {
            if (dataPerLines[lineIndex].Equals(string.Empty))
            {
                continue;
            }

            dataPerTile = dataPerLines[lineIndex].Split("\t".ToCharArray());

            dataCurrentObject = new string[10];

            for (int j = 0; j < 10; ++j)
            {
                dataCurrentObject[j] = dataPerTile[j];
            }

            // line counts only non-empty lines, so blank lines do not shift the three groups.
            if (line < 8)
            {
                mTileInitData.Add(dataCurrentObject);
            }
            else if (line < 16)
            {
                mObjectInitData.Add(dataCurrentObject);
            }

            else if (line < 24)
            {
                mSpecialObjectInitData.Add(dataCurrentObject);
            }

            line++;

        }

        return true;
    }

    /// <summary>
    /// Hides the waiting piece and the tip and drops both references. SetNext takes a new piece
    /// from the pool afterwards, but mDropTip stays null until ReInit sets it again.
    /// </summary>
    public void ClearNext()
    {
        if (mNextDrop != null)
        {
            mNextDrop.SetActive(false);
        }

        mNextDrop = null;

        if (mDropTip != null)
        {
            mDropTip.SetActive(false);
        }

        mDropTip = null;
    }

    /// <summary>
    /// Shows or hides the piece and the tip together. It is skipped when either is missing, in
    /// clear time, after the level ends or after a failure. Showing also resets the hover count and
    /// forces the tip onto the current column.
    /// </summary>
    public void ShowNext(bool show = true)
    {
        if (mNextDrop == null || mDropTip == null || mClearTime || mLevelEnd || mOnFailedFlag)
        {
            return;
        }

        GH_DropObject.mHoverCount = 0;

        mNextDrop.SetActive(show);

        mDropTip.SetActive(show);

        if (show)
        {
            UpdateTipDropPos(true);
        }
    }

    /// <summary>
    /// Prepares the next piece of the given type. It first checks the end conditions: a full box
    /// fails the level, and when steps are used up (or else when time is up) the level fails unless
    /// all targets are finished. Then it takes a pooled object if none is held, resets its protect
    /// layer, skill light and scale, gives it a new id and sets the type on it and on the tip; show
    /// sets the visibility of both.
    /// </summary>
    public void SetNext(emDropObjecType dropobjType, bool show = true)
    {
        if (mClearTime || mLevelEnd)
        {
            return;
        }

        if (mBox.IsFull())
        {
            OnLevelFinished(false, 0, emPopupType.pt_full,true);

            return;
        }

        // Step exhaustion is checked before the time flag. With all targets finished, neither one
        // fails the level and setup continues.
        if (GH_DropLevelLimit.instance != null && GH_DropLevelLimit.instance.IsStepNull())
        {
            if (!instance.IsTargetFinished())
            {
                GH_PanelPopup.mLastRet = -1;

                instance.OnLevelFinished(false, 0, emPopupType.pt_step, true);

                return;
            }
            
        }
        else if(mTimeUp)
        {
            if (!instance.IsTargetFinished())
            {
                GH_PanelPopup.mLastRet = -1;

                instance.OnLevelFinished(false, 0, emPopupType.pt_time, true);

                return;
            }
        }


        mDropTip.SetActive(show);

       
        // -1 makes the following UpdateTipDropPos recompute the column and redraw the tip.
        mLastTipIndex = -1;

        if (mNextDrop == null)
        {
            mDropObjectAllocater.GetFree(ref mNextDrop);

            // Top row height: BOX_HEIGHT - 1 rows above the box offset, plus 8. E.g. height 8,
            // tile height 60 and offset y -200 give 7 * 60 - 200 + 8 = 228.
            mNextPos.y = (GH_DropTilesBox.BOX_HEIGHT - 1) * GH_DropTilesBox.TILE_SIZE.y + GH_DropTilesBox.BOX_OFFSET.y + 8.0f;

            mNextDrop.transform.localPosition = mNextPos;
        }

        mNextDrop.SetActive(show);

        mNextDrop.transform.localScale = Vector3.one;

        GH_DropObject dropObject = null;

        dropObject = mNextDrop.GetComponent<GH_DropObject>();

        dropObject.protectLayer = 0;

        // Post-increment: the first piece after OnDestory gets id 0.
        dropObject.mID = mDropObjectCount++;

        mNextSkillType = emSkillType.st_default;

        mNextType = dropobjType;

        dropObject.mSkillLight.gameObject.SetActive(false);

        GH_ObjDefine rDefine = GH_DropObject.GetObjDefine(mNextType);

        dropObject.SetInfo(mNextType, emSkillType.st_default);
        
        mDropTip.GetComponent<GH_DropObject>().SetInfo(mNextType, emSkillType.st_default,0,false);
        
        mLastTriggerCount = 0;
        
        mDropFlag = false;

        mCurrentDropObjectType = dropobjType;

        // Forced, so the tip and mark effect follow the new type even when the input did not move.
        UpdateTipDropPos(true);

    }


    public int multiScore
    {
        get
        {
            return mMultiScore;
        }
        set
        {
            mMultiScore = value;
        }
    }


    /// <summary>
    /// Moves the chosen column left, wrapping from 0 to BOX_WIDTH - 1. UpdateTipDropPos reads it
    /// when GH_Application.MIState is set.
    /// </summary>
    public void OnMiLeft()
    {
        mCurrentTileIndex--;

        if (mCurrentTileIndex < 0)
        {
            mCurrentTileIndex = GH_DropTilesBox.BOX_WIDTH - 1;
        }
    }

    /// <summary>
    /// Moves the chosen column right, wrapping from BOX_WIDTH - 1 back to 0.
    /// </summary>
    public void OnMiRight()
    {
        mCurrentTileIndex++;

        if (mCurrentTileIndex >= GH_DropTilesBox.BOX_WIDTH)
        {
            mCurrentTileIndex = 0; 
        }
    }

    /// <summary>
    /// Drops into mLastTipIndex, which UpdateTipDropPos has already set from mCurrentTileIndex; the
    /// result is discarded.
    /// </summary>
    public void OnMiConfirm()
    {
            DoDrop();
    }

    /// <summary>
    /// Places the waiting piece at a given x and snaps the tip to the nearest column. x is shifted
    /// by the box's left offset and rounded by adding half a tile before the truncating division:
    /// e.g. offset x -240, tile width 60, xPos -100 gives 140 and (140 + 30) / 60 = 2.83, so column
    /// 2. Indexes outside the box are clamped, and the tip goes to the column's top point.
    /// </summary>
    public void SetDropPosX(float xPos)
    {
        if (mNextDrop != null)
        {
            mNextPos.x = xPos;

            mNextDrop.transform.localPosition = mNextPos;

            xPos += -GH_DropTilesBox.BOX_OFFSET.x;

            int index = (int)((xPos + GH_DropTilesBox.TILE_SIZE.x * 0.5f) / GH_DropTilesBox.TILE_SIZE.x);

            if (index < 0)
            {
                index = 0;
            }

            if (index >= GH_DropTilesBox.BOX_WIDTH)
            {
                index = GH_DropTilesBox.BOX_WIDTH - 1;
            }

            if (index != mLastTipIndex)
            {
                mLastTipIndex = index;

                mDropTip.transform.localPosition = mBox.GetColumnTopPoint(mLastTipIndex);

                GH_DropTile.DoMarkTempEffect(mBox.GetColumnTopEmptyTile(mLastTipIndex), mNextType);
            }

        }
    }


    /// <summary>
    /// Moves the waiting piece with the input and keeps the tip on its landing cell. With MIState
    /// set, the input x comes from the chosen column; otherwise it is the mouse position converted
    /// to world x and shifted so that the view's centre is 0. The piece's x is clamped to
    /// [BOX_OFFSET.x, -BOX_OFFSET.x], which assumes a box centred on 0. Unless forced, nothing is
    /// done while x is unchanged.
    /// </summary>
    public void UpdateTipDropPos(bool force = false)
    {

        if (!mEnableMoveDrop)
        {
            return;
        }

        Vector3 pos = Vector3.zero;

        if (GH_Application.MIState)
        {
            pos.x = mCurrentTileIndex * GH_DropTilesBox.TILE_SIZE.x + GH_DropTilesBox.BOX_OFFSET.x;
        }
        else
        {
            pos = Input.mousePosition;
            pos.x = GH_Camera.instance.ScreenXToWorldX(pos.x);
            pos.x -= GH_Camera.instance.GetViewWorldWidth() * 0.5f;


        }

        if (mNextPos.x != pos.x || force)
        {

            if (mNextDrop != null)
            {
                float mouseOffsetX = pos.x;

                if (mouseOffsetX < GH_DropTilesBox.BOX_OFFSET.x)
                {
                    mouseOffsetX = GH_DropTilesBox.BOX_OFFSET.x;
                }

                if (mouseOffsetX > -GH_DropTilesBox.BOX_OFFSET.x)
                {
                    mouseOffsetX = -GH_DropTilesBox.BOX_OFFSET.x;
                }

                mNextPos.x = mouseOffsetX;

                mNextPos.z = -5.0f;

                mNextDrop.transform.localPosition = mNextPos;

                mouseOffsetX += -GH_DropTilesBox.BOX_OFFSET.x;

                // Adding half a tile before truncating rounds to the nearest column: e.g. offset
                // -240, tile width 60 and x -215 give 25 and (25 + 30) / 60 = 0.92, so column 0.
                int index = (int)((mouseOffsetX + GH_DropTilesBox.TILE_SIZE.x * 0.5f) / GH_DropTilesBox.TILE_SIZE.x);

                if (index < 0)
                {
                    index = 0;
                }

                if (index >= GH_DropTilesBox.BOX_WIDTH)
                {
                    index = GH_DropTilesBox.BOX_WIDTH - 1;
                }

                if (index != mLastTipIndex || force)
                {
                    mLastTipIndex = index;

                    int indexY = mBox.GetColumnTopIndexY(mLastTipIndex);

                    // A landing row of 7 or higher hides the tip and records that it did, so the
                    // tip reappears over a column with room while the piece is visible.
                    if (indexY >= 7)
                    {
                        if (mDropTip.activeSelf)
                        {
                            mDropTip.SetActive(false);

                            mTipHideFlag = true;
                        }
                    }
                    else
                    {
                        if (mTipHideFlag && mNextDrop.activeSelf)
                        {
                            mDropTip.SetActive(true);

                            mTipHideFlag = false;
                        }

                        // The tip goes to the landing cell: column times tile width plus offset x,
                        // and landing row times tile height plus offset y.
                        Vector3 kPos = new Vector3(mLastTipIndex * GH_DropTilesBox.TILE_SIZE.x + GH_DropTilesBox.BOX_OFFSET.x,
                            indexY * GH_DropTilesBox.TILE_SIZE.y + GH_DropTilesBox.BOX_OFFSET.y, 0.0f);

                        mDropTip.transform.localPosition = kPos;
                    }

                    if (mDropTip.activeSelf || force)
                    {
                        GH_DropTile.DoMarkTempEffect(mBox.GetColumnTopEmptyTile(mLastTipIndex), mNextType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Redraws the landing mark for the aimed column and the current type without moving anything;
    /// mLastTipIndex should already be a column, not -1.
    /// </summary>
    public void DoMarkEffect()
    {
        GH_DropTile.DoMarkTempEffect(mBox.GetColumnTopEmptyTile(mLastTipIndex), mNextType);
    }


    /// <summary>
    /// Runs a star skill for one object type. The box supplies the matching objects for the current
    /// serial, and one projectile per object is launched from half a tile above the skill tile,
    /// each registered in mSkillRunState under mSkillNumber. It returns the object count, so a star
    /// with no matches reports 0; mSkillNumber advances even then.
    /// </summary>
    private int DoStar(emDropObjecType type, GH_DropTile dropTile)
    {
        int triggerCount = 0;

        List<GH_DropObject> lst = mBox.GetDropObject(type, true, false,instance.SerialNumber);

        GH_DropElectricityLine.mType = type;

        GameObject newObj = null;

        GH_DropSkillStar skillStar = null;

        for (int i = 0, icount = lst.Count; i < icount; ++i)
        {
            OnSkillState(mSkillNumber, true);

            mDropStarAllocater.GetFree(ref newObj);
            newObj.SetActive(true);

            Vector3 tempPos = mBox.GetTilePoint(dropTile.mIndex);

            tempPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;

            newObj.transform.localPosition = tempPos;

            skillStar = newObj.GetComponent<GH_DropSkillStar>();

            lst[i].mStarSelectFlag = true;

            skillStar.DoLuanch(lst[i], mSkillNumber);
        }

        triggerCount = lst.Count;

        mSkillNumber++;

        GH_AudioControl.instance.Play("bubble_power_pop_iron");

        return triggerCount;
    }

    public bool IsOperateAble()
    {
        return mNextDrop != null && mNextDrop.activeSelf;
    }


    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so it yields 0, 1 or 2: anim17_
    /// plays for 0, about one time in three, and anim16_ otherwise, half a tile above pos.
    /// </summary>
    private void RandomTriggerEffect(Vector3 pos)
    {
        int mk_Random = 0;

        mk_Random = Random.Range(0, 3);

        Vector3 mk_PosOffset = new Vector3(0.0f, GH_DropTilesBox.TILE_SIZE.y * 0.5f, 0.0f);

        if (mk_Random == 0)
        {
            LuanchAnimation(pos + mk_PosOffset, "anim17_");
        }
        else
        {
            LuanchAnimation(pos + mk_PosOffset, "anim16_");
        }
    }



    /// <summary>
    /// Triggers the first rowCount normal tiles met in each column, with rowCount clamped to
    /// 0..BOX_HEIGHT. From each column's start tile it walks through neighbour 1 and counts only
    /// normal tiles, so other tile types do not use up the count: e.g. with rowCount 2 and a rock
    /// as the first tile, the second and third tiles are triggered. The walk stops at the first
    /// normal tile past the count.
    /// </summary>
    public void DoRowClearBottom(int rowCount)
    {
        if (rowCount > GH_DropTilesBox.BOX_HEIGHT)
        {
            rowCount = GH_DropTilesBox.BOX_HEIGHT;
        }

        if (rowCount < 0)
        {
            rowCount = 0;
        }

        GH_DropTile tile = null;

        tile = GH_DropTilesBox.Instance().lowerLeft;

        GH_DropTile tileTemp = null;

        tileTemp = tile;

        int rowsLeft = 0;

        for (int i = 0; i < GH_DropTilesBox.BOX_WIDTH; ++i)
        {
            rowsLeft = rowCount;

            for (int j = 0; j < GH_DropTilesBox.BOX_HEIGHT; ++j)
            {
                if (tileTemp != null)
                {
                    if (tileTemp.TileType == emTileType.tt_normal)
                    {
                        rowsLeft--;

                        if (rowsLeft >= 0)
                        {
                            tileTemp.DoTrigger(mSerialNumber, true, emSkillType.st_default, true, 0.0f, true);
                        }
                        else
                        {
                            break;
                        }
                    }

                    tileTemp = tileTemp.mNearby[1];
                }
            }

            tileTemp = tile;

            // Each column's start is found again from the lower-left tile by stepping i+1 times
            // through neighbour 3.
            for (int j = 0; j < i+1; ++j)
            {
                tileTemp = tileTemp.mNearby[3];
            }
        }


    }

    /// <summary>
    /// Clears every protect layer in the box, when a box is set, and always returns 1.
    /// </summary>
    public int DoClearAllLayer()
    {
        if (mBox != null)
        {
            mBox.ClearAllProtectLayer();
        }

        return 1;
    }

    /// <summary>
    /// Triggers the skill tile itself as bomb_star, lights its row once, then triggers along
    /// neighbours 7 and 3 out to the edges. Every trigger uses a 0.5 second delay, and the number
    /// of triggered tiles is returned.
    /// </summary>
    public int DoRowOnlyIM(GH_DropTile dropTile)
    {
        int triggerCount = 0;

        float delay = 0.5f;

        if (dropTile != null)
        {
            triggerCount += TriggerCenterIM(dropTile, delay);

            Vector3 rowPos = mBox.GetTilePoint(dropTile.mIndex);

            Vector3 colPos = rowPos;

            // The light sits above the tile by half the gap between 100 and the tile height, plus
            // 5: e.g. tile height 60 gives (100 - 60) * 0.5 + 5 = 25. x is 0, so the row light is
            // centred.
            rowPos.y += (100.0f - GH_DropTilesBox.TILE_SIZE.y) * 0.5f + 5.0f;
            rowPos.x = 0.0f;
            colPos.y = 0.0f;

            // Adding 0.1 before the int cast keeps a float index such as 2.9999 from truncating to
            // 2.
            LuanchRowOnly(rowPos, colPos, "anim27_", (int)(dropTile.mIndex.y + 0.1f), -5.0f);

            GH_AudioControl.instance.Play("bubble_power_pop_rainbow");
        }

        triggerCount += TriggerAlong(dropTile.mNearby[7], 7, delay);

        triggerCount += TriggerAlong(dropTile.mNearby[3], 3, delay);

        return triggerCount;
    }

    /// <summary>
    /// Column counterpart of DoRowOnlyIM: it lights the column once and walks along neighbours 5
    /// and 1.
    /// </summary>
    public int DoColClearIM(GH_DropTile dropTile)
    {
        int triggerCount = 0;

        float delay = 0.5f;

        if (dropTile != null)
        {
            triggerCount += TriggerCenterIM(dropTile, delay);

            Vector3 rowPos = mBox.GetTilePoint(dropTile.mIndex);

            Vector3 colPos = rowPos;

            rowPos.y += (100.0f - GH_DropTilesBox.TILE_SIZE.y) * 0.5f + 5.0f;
            rowPos.x = 0.0f;
            colPos.y = 0.0f;

            LuanchColOnly(rowPos, colPos, "anim27_", (int)(dropTile.mIndex.x + 0.1f), -5.0f);

            GH_AudioControl.instance.Play("bubble_power_pop_rainbow");
        }

        triggerCount += TriggerAlong(dropTile.mNearby[5], 5, delay);

        triggerCount += TriggerAlong(dropTile.mNearby[1], 1, delay);

        return triggerCount;
    }

    /// <summary>
    /// Runs for st_bomb_star. It triggers the centre, lights both its row and column, and walks all
    /// four directions 7, 3, 5 and 1 to the edges.
    /// </summary>
    public int DoRowClearIM(GH_DropTile dropTile)
    {
        int triggerCount = 0;

        float delay = 0.5f;

        if (dropTile != null)
        {
            triggerCount += TriggerCenterIM(dropTile, delay);

            Vector3 rowPos = mBox.GetTilePoint(dropTile.mIndex);

            Vector3 colPos = rowPos;

            rowPos.y += (100.0f - GH_DropTilesBox.TILE_SIZE.y) * 0.5f + 5.0f;
            rowPos.x = 0.0f;
            colPos.y = 0.0f;

            LuanchRowLight(rowPos, colPos, "anim27_", (int)(dropTile.mIndex.x + 0.1f), (int)(dropTile.mIndex.y + 0.1f), -5.0f);

            GH_AudioControl.instance.Play("bubble_power_pop_rainbow");
        }

        triggerCount += TriggerAlong(dropTile.mNearby[7], 7, delay);

        triggerCount += TriggerAlong(dropTile.mNearby[3], 3, delay);

        triggerCount += TriggerAlong(dropTile.mNearby[5], 5, delay);

        triggerCount += TriggerAlong(dropTile.mNearby[1], 1, delay);

        return triggerCount;
    }

    /// <summary>
    /// Triggers the skill tile as bomb_star when its tile type can be triggered; the visual effect
    /// plays only if the tile holds an object.
    /// </summary>
    private int TriggerCenterIM(GH_DropTile dropTile, float delay)
    {
        if (!IsTriggerAble(dropTile.TileType))
        {
            return 0;
        }

        if (!dropTile.IsEmpty())
        {
            RandomTriggerEffect(dropTile.dropObject.transform.localPosition);

            instance.LuanchBlink(mBox.GetTilePoint(dropTile.mIndex), -10.0f, GH_DropTilesBox.TILE_SIZE.y * 0.5f);
        }

        return dropTile.DoTrigger(mSerialNumber, true, emSkillType.st_bomb_star, true, delay, false);
    }

    /// <summary>
    /// Walks in one direction until the neighbour is null, triggering each tile whose type can be
    /// triggered. Other tile types are passed over; they do not stop the walk.
    /// </summary>
    private int TriggerAlong(GH_DropTile tile, int direction, float delay)
    {
        int triggerCount = 0;

        while (tile != null)
        {
            if (IsTriggerAble(tile.TileType))
            {
                if (!tile.IsEmpty())
                {
                    RandomTriggerEffect(tile.dropObject.transform.localPosition);

                    instance.LuanchBlink(mBox.GetTilePoint(tile.mIndex), -10.0f, GH_DropTilesBox.TILE_SIZE.y * 0.5f);
                }

                triggerCount += tile.DoTrigger(mSerialNumber, true, emSkillType.st_default, true, delay, false);
            }

            tile = tile.mNearby[direction];
        }

        return triggerCount;
    }

    /// <summary>
    /// Plays an explosion half a tile above the tile, then triggers the tile and its eight
    /// neighbours in the listed order with a 0.25 second delay. Missing neighbours and
    /// untriggerable types are skipped, but the centre tile is triggered whatever its type.
    /// </summary>
    private int DoBomb(GH_DropTile dropTile)
    {
        int triggerCount = 0;

        float delay = 0.25f;

        Vector3 pos = mBox.GetTilePoint(dropTile.mIndex);

        pos.z = -5.5f;

        pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;

        LuanchExplode(pos, -1.0f);

        triggerCount += dropTile.DoTrigger(mSerialNumber, true, emSkillType.st_default, true, delay, false);

        if (!dropTile.IsEmpty())
        {
            instance.LuanchBlink(mBox.GetTilePoint(dropTile.mIndex), -10.0f, GH_DropTilesBox.TILE_SIZE.y * 0.5f);
        }

        // All eight neighbour directions; this order is the order in which they trigger.
        int[] around = new int[] { 7, 3, 0, 1, 2, 6, 5, 4 };

        GH_DropTile tile = null;

        for (int i = 0; i < around.Length; ++i)
        {
            tile = dropTile.mNearby[around[i]];

            if (tile != null && IsTriggerAble(tile.TileType))
            {
                if (!tile.IsEmpty())
                {
                    instance.LuanchBlink(mBox.GetTilePoint(tile.mIndex), -10.0f, GH_DropTilesBox.TILE_SIZE.y * 0.5f);
                }

                triggerCount += tile.DoTrigger(mSerialNumber, true, emSkillType.st_default, true, delay, false);
            }
        }

        GH_AudioControl.instance.Play("bubble_power_pop_bomb");

        return triggerCount;
    }

    /// <summary>
    /// Skills affect only normal, rock and weed tiles.
    /// </summary>
    private bool IsTriggerAble(emTileType type)
    {
        return type == emTileType.tt_normal || type == emTileType.tt_rock || GH_DropTile.IsWeed(type);
    }

    /// <summary>
    /// True when a target tied to this tile type has been finished and no target of the same family
    /// is still open; a family is the plain, any-skill, bomb, star and star-bomb targets of one
    /// object. E.g. for dot_tile_0, a finished fanqie target with an open bomb_fanqie target gives
    /// false. Types other than the four tiles give false.
    /// </summary>
    public bool IsObjTargetFinished(emDropObjecType objType)
    {
        bool objTargetFinished = false;


        switch (objType)
        {
            case emDropObjecType.dot_tile_0:
                emDropTargetType targetTypeTemp;

                for (int i = 0, icount = mTargetPairsFinished.Count; i < icount; ++i)
                {
                    targetTypeTemp = mTargetPairsFinished[i].mTargetType;

                    if (targetTypeTemp == emDropTargetType.dtst_anyskill_fanqie || targetTypeTemp == emDropTargetType.dtst_bomb_fanqie || targetTypeTemp == emDropTargetType.dtst_fanqie || targetTypeTemp == emDropTargetType.dtst_starbomb_fanqie || targetTypeTemp == emDropTargetType.dtst_star_fanqie)
                    {
                        objTargetFinished = true;

                        break;
                    }
                }

                if (objTargetFinished)
                {
                    for (int i = 0, icount = mTargetPairs.Count; i < icount; ++i)
                    {
                        targetTypeTemp = mTargetPairs[i].mTargetType;

                        if (targetTypeTemp == emDropTargetType.dtst_anyskill_fanqie || targetTypeTemp == emDropTargetType.dtst_bomb_fanqie || targetTypeTemp == emDropTargetType.dtst_fanqie || targetTypeTemp == emDropTargetType.dtst_starbomb_fanqie || targetTypeTemp == emDropTargetType.dtst_star_fanqie)
                        {
                            objTargetFinished = false;

                            break;
                        }
                    }
                }

                break;

            case emDropObjecType.dot_tile_1:

                for (int i = 0, icount = mTargetPairsFinished.Count; i < icount; ++i)
                {
                    targetTypeTemp = mTargetPairsFinished[i].mTargetType;

                    if (targetTypeTemp == emDropTargetType.dtst_anyskill_tudou || targetTypeTemp == emDropTargetType.dtst_bomb_tudou || targetTypeTemp == emDropTargetType.dtst_tudou || targetTypeTemp == emDropTargetType.dtst_starbomb_tudou || targetTypeTemp == emDropTargetType.dtst_star_tudou)
                    {
                        objTargetFinished = true;

                        break;
                    }
                }

                if (objTargetFinished)
                {
                    for (int i = 0, icount = mTargetPairs.Count; i < icount; ++i)
                    {
                        targetTypeTemp = mTargetPairs[i].mTargetType;

                        if (targetTypeTemp == emDropTargetType.dtst_anyskill_tudou || targetTypeTemp == emDropTargetType.dtst_bomb_tudou || targetTypeTemp == emDropTargetType.dtst_tudou || targetTypeTemp == emDropTargetType.dtst_starbomb_tudou || targetTypeTemp == emDropTargetType.dtst_star_tudou)
                        {
                            objTargetFinished = false;

                            break;
                        }
                    }

                }

                break;

            case emDropObjecType.dot_tile_2:
                for (int i = 0, icount = mTargetPairsFinished.Count; i < icount; ++i)
                {
                    targetTypeTemp = mTargetPairsFinished[i].mTargetType;

                    if (targetTypeTemp == emDropTargetType.dtst_anyskill_qingjiao || targetTypeTemp == emDropTargetType.dtst_bomb_qingjiao || targetTypeTemp == emDropTargetType.dtst_qingjiao || targetTypeTemp == emDropTargetType.dtst_starbomb_qingjiao || targetTypeTemp == emDropTargetType.dtst_star_qingjiao)
                    {
                        objTargetFinished = true;

                        break;
                    }
                }

                if (objTargetFinished)
                {
                    for (int i = 0, icount = mTargetPairs.Count; i < icount; ++i)
                    {
                        targetTypeTemp = mTargetPairs[i].mTargetType;

                        if (targetTypeTemp == emDropTargetType.dtst_anyskill_qingjiao || targetTypeTemp == emDropTargetType.dtst_bomb_qingjiao || targetTypeTemp == emDropTargetType.dtst_qingjiao || targetTypeTemp == emDropTargetType.dtst_starbomb_qingjiao || targetTypeTemp == emDropTargetType.dtst_star_qingjiao)
                        {
                            objTargetFinished = false;

                            break;
                        }
                    }

                }

                break;

            case emDropObjecType.dot_tile_3:
                for (int i = 0, icount = mTargetPairsFinished.Count; i < icount; ++i)
                {
                    targetTypeTemp = mTargetPairsFinished[i].mTargetType;

                    if (targetTypeTemp == emDropTargetType.dtst_anyskill_suan || targetTypeTemp == emDropTargetType.dtst_bomb_suan || targetTypeTemp == emDropTargetType.dtst_suan || targetTypeTemp == emDropTargetType.dtst_starbomb_suan || targetTypeTemp == emDropTargetType.dtst_star_suan)
                    {
                        objTargetFinished = true;

                        break;
                    }
                }

                if (objTargetFinished)
                {
                    for (int i = 0, icount = mTargetPairs.Count; i < icount; ++i)
                    {
                        targetTypeTemp = mTargetPairs[i].mTargetType;

                        if (targetTypeTemp == emDropTargetType.dtst_anyskill_suan
                            || targetTypeTemp == emDropTargetType.dtst_bomb_suan
                            || targetTypeTemp == emDropTargetType.dtst_suan
                            || targetTypeTemp == emDropTargetType.dtst_starbomb_suan
                            || targetTypeTemp == emDropTargetType.dtst_star_suan)
                        {
                            objTargetFinished = false;

                            break;
                        }
                    }

                }
                break;

            default:
                return false;
        }

        return objTargetFinished;
    }

    /// <summary>
    /// Decides whether an event of type src counts toward target dst. dtst_anyskill accepts every
    /// bomb, star and star-bomb source, and each per-object any-skill target accepts those three
    /// for its object. The bomb, star, starbomb and anystype groups test enum ranges, so they
    /// depend on the enum's declaration order. Any other target counts only its own type.
    /// </summary>
    protected bool IsTarget(emDropTargetType src, emDropTargetType dst)
    {
        switch (dst)
        {
            case emDropTargetType.dtst_anyskill:
                if (src == emDropTargetType.dtst_bomb_fanqie || src == emDropTargetType.dtst_bomb_qingjiao || src == emDropTargetType.dtst_bomb_suan || src == emDropTargetType.dtst_bomb_tudou || src == emDropTargetType.dtst_star_fanqie || src == emDropTargetType.dtst_star_qingjiao || src == emDropTargetType.dtst_star_suan || src == emDropTargetType.dtst_star_tudou || src == emDropTargetType.dtst_starbomb_fanqie || src == emDropTargetType.dtst_starbomb_qingjiao || src == emDropTargetType.dtst_starbomb_suan || src == emDropTargetType.dtst_starbomb_tudou)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_anystype:
                // Every enum value from dtst_tudou to dtst_suan inclusive counts toward this
                // group.
                if (emDropTargetType.dtst_tudou <= src && src <= emDropTargetType.dtst_suan)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_bomb:
                if (emDropTargetType.dtst_bomb_fanqie <= src && src <= emDropTargetType.dtst_bomb_suan)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_star:
                if (emDropTargetType.dtst_star_fanqie <= src && src <= emDropTargetType.dtst_star_suan)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_starbomb:
                if (emDropTargetType.dtst_starbomb_fanqie <= src && src <= emDropTargetType.dtst_starbomb_suan)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_anyskill_fanqie:
                if (src == emDropTargetType.dtst_bomb_fanqie || src == emDropTargetType.dtst_star_fanqie || src == emDropTargetType.dtst_starbomb_fanqie)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_anyskill_tudou:
                if (src == emDropTargetType.dtst_bomb_tudou || src == emDropTargetType.dtst_star_tudou || src == emDropTargetType.dtst_starbomb_tudou)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_anyskill_qingjiao:
                if (src == emDropTargetType.dtst_bomb_qingjiao || src == emDropTargetType.dtst_star_qingjiao || src == emDropTargetType.dtst_starbomb_qingjiao)
                {
                    return true;
                }
                break;

            case emDropTargetType.dtst_anyskill_suan:
                if (src == emDropTargetType.dtst_bomb_suan || src == emDropTargetType.dtst_star_suan || src == emDropTargetType.dtst_starbomb_suan)
                {
                    return true;
                }
                break;

            default:
                if (src == dst)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Adds val to every open target that targetType counts toward, with a flying number from pos
    /// to that target's slot in the score panel. A pair whose AddValue reports completion moves to
    /// the finished list. Once no open target is left, the level is marked ended, the finish
    /// sequence is armed for the next settle, the piece is hidden, the clock stops and the step and
    /// time stats are saved. Returns false only if the level had already ended.
    /// </summary>
    public bool AddTargetValue(emDropTargetType targetType, int val, Vector3 pos)
    {
        if (mLevelEnd)
        {
            return false;
        }

        Vector2 dstPos = Vector2.zero;

        int val2Add = val;

        GH_TargetValuePair tempPair = null;

        Color c = Color.white;

#region 贝塞尔曲线飘过去加数字

        for (int i = 0; i < mTargetPairs.Count; )
        {
            tempPair = mTargetPairs[i];

            // AddValue takes val2Add by reference, so it is reset to val for each pair.
            val2Add = val;

            if (IsTarget(targetType, tempPair.mTargetType))
            {
                GH_PanelScore.instance.GetItemPos(tempPair.mIndex, ref dstPos);

                // The value passed scales with distance at 0.002 per unit, with a random change of
                // up to 25 percent either way: e.g. 500 units gives between 0.75 and 1.25.
                float offset = Vector2.Distance(pos, dstPos) * 0.002f;

                if (mTargetPairs[i].AddValue(ref val2Add))
                {
                    GH_BezierSpriteEffect.LuanchRandom(tempPair.mIndex, val,
                    pos, dstPos,
                    offset + Random.Range(-0.25f, 0.25f) * offset,
                    c, "", 1.0f);

                    mTargetPairsFinished.Add(mTargetPairs[i]);

                    // The index is not advanced after a removal, because the next pair has moved
                    // into slot i.
                    mTargetPairs.RemoveAt(i);
                }
                else
                {
                    GH_BezierSpriteEffect.LuanchRandom(tempPair.mIndex, val,
                       pos, dstPos,
                       offset + Random.Range(-0.25f, 0.25f) * offset,
                       c,"",1.0f);

                    ++i;
                }

            }
            else
            {
                ++i;
            }
            
        }
#endregion

        if (mTargetPairs.Count == 0)
        {
            mLevelEnd = true;

            mEndClear = true;

            ShowNext(false);

            GH_DropLevelLimit.instance.enableTime = false;

            mLevelCount.mScoreTargetFinished = GH_DropScore.instance.score;
            
            mLevelCount.mStepCostSuccess = GH_DropLevelLimit.instance.costStep;

            mLevelCount.mStepLeftSuccess = GH_DropLevelLimit.instance.currentStep;

            mLevelCount.mTimeCostSuccess = (int)GH_DropLevelLimit.instance.costTime;

            mLevelCount.mTimeLeftSuccess = (int)GH_DropLevelLimit.instance.currentTime;
         
        }

        GH_PanelScore.instance.GetItemPos(0, ref dstPos);

        return true;

    }

    public bool IsTargetFinished()
    {
        return mTargetPairs.Count == 0;
    }

    /// <summary>
    /// Resets per-level state so the singleton can serve the next level: flags, counters, serials,
    /// the star run counters and the shared tile skill and mark lists; it also releases the waiting
    /// piece and the tip. The pools, the box and the level data are left for ReInit and
    /// LoadLevelDataByID to set.
    /// </summary>
    public void OnDestory()
    {
#region 重置当前加载场景的下次过关前一定需要重置的变量
        // Going through the setter with false also clears mOnFailedFlag.
        onFinishedFlag = false;

        mLevelEnd = false;

        multiScore = 1;

        mEnd = true;

        mComboCount = 0;

        mLastTriggerCount = 0;

        mLastScore = 0;

        mTriggerFlag = false;

        mTimeUp = false;

        mCurrentDropObjectType = emDropObjecType.dot_default;

        mNextType = emDropObjecType.dot_empty;

        mNextSkillType = emSkillType.st_default;

        mLastTipIndex = -1;

        mSkillNumber = 0;

        mSerialNumber = 0;

        mSkillRunState.Clear();

        mManualDrop = false;


        mMultiScore = 1;

        mTriggerTimes = 0;

        mClearTime = false;

        mEnableUpdate = false;

        mResultCountdown = false;

        mEndClear = false;

        mShowLevelComplete = false;

        mDropFlag = false;

        mEnd = false;

        mCurrentTileIndex = 0;

        if(mListLastDropTiles != null)
            mListLastDropTiles.Clear();

        GH_DropTile.mTilesSkill.Clear();

        GH_DropTile.mTilesMarked.Clear();

        ClearNext();
#endregion
        mDropObjectCount = 0;

        mUseItem = false;

        // A guide step left open at the end (its column forced) must not lock the next level's aim.
        mEnableMoveDrop = true;

        mNextTypePre = emDropObjecType.dot_default;
    }

    /// <summary>
    /// Same value as nextType: the type of the piece waiting to drop.
    /// </summary>
    public emDropObjecType currentType
    {
        get
        {
            return mNextType;
        }
    }

    /// <summary>
    /// Setting false also clears mOnFailedFlag, while setting true leaves it alone; that is why the
    /// fail path in OnLevelFinished sets mOnFailedFlag itself.
    /// </summary>
    public static bool onFinishedFlag
    {
        get 
        {
            return mOnFinishedFlag; 
        }
        set
        {
            mOnFinishedFlag = value;

            if (!mOnFinishedFlag)
            {
                mOnFailedFlag = false;
            }
        }
    }

    public bool levelEnd
    {
        get
        {
            return mLevelEnd;
        }
    }

    public int nextAddRow
    {
        get
        {
            return mNextAddRow;
        }
    }

    /// <summary>
    /// Ends the level once; later calls only stop the bump effect. Both outcomes are reported to
    /// analytics by level id. A win arms the clear phase: empty normal tiles are gathered column by
    /// column from each top tile, and Update scores them from 0.5 seconds on. A loss logs and saves
    /// the stats and, unless suppressed or the type is pt_count, shows the failure popup, then
    /// raises that type's limit count.
    /// </summary>
    public void OnLevelFinished(bool state,int score,emPopupType eType = emPopupType.pt_count,bool failedPanel = true)
    {
        GH_PanelSkillItem.instance.PlayBumpEffect(false);

        if (onFinishedFlag)
        {
            return;
        }

        if (!state)
        {
            GH_AudioControl.instance.Play("failed");

            // Only step and time failures count toward the continue offer.
            if(eType == emPopupType.pt_step||eType == emPopupType.pt_time)
            {
                mLevelFailedCount++;
            }
        }

        if (!state)
        {
            Umeng.GA.FailLevel("level_" + mCurrentLevel.mLevelID);
        }
        else
        {
            Umeng.GA.FinishLevel("level_" + mCurrentLevel.mLevelID);
        }

        GH_DoStageUIInOut.instance.ShowMainCursor();


        if (state)
        {
            GH_AudioControl.instance.Play("bubble_result");

            GH_DropTile.mClearIndex = 0;

            mEnableClear = true;

            // The negative start gives half a second before the first tile is scored.
            mTimeDelta = -0.5f;

            // Stops the piece following the input during the clear.
            mEnableUpdate = false;

            mClearTiles.Clear();

            GH_DropTile tile = null;

            for (int i = 0; i < GH_DropTilesBox.BOX_WIDTH; ++i)
            {
                tile = mBox.GetColumnTopTile(i);

                for (int j = 0; j < GH_DropTilesBox.BOX_HEIGHT; ++j)
                {
                    if (tile != null && tile.TileType == emTileType.tt_normal && tile.IsEmpty())
                    {
                        mClearTiles.Add(tile);
                    }

                    tile = tile.mNearby[5];
                }
            }

            onFinishedFlag = true;

        }
        else
        {
            int result = 0;

            if (eType == emPopupType.pt_overtile)
            {
                // The log result is -1 for pt_overtile and 0 for any other failure.
                result = -1;
            }

            Net_Post.OnSendLevelLog(result, mLevelCount.mLevelID, 0, 0, 0, 0);

            mLevelCount.mTotalScore = GH_DropScore.instance.score;
            mLevelCount.mLevelResult = 0;
            mLevelCount.mTime = System.DateTime.Now.ToString();

            GH_LevelCountManager.Instance().AddLevelCount(mLevelCount);
            GH_LevelCountManager.Instance().Save("LevelCount\\", mLevelCount.mLevelID);

            {
                if (failedPanel && eType != emPopupType.pt_count)
                {
                    int remain = -1;

                    // Step and full-board failures pass -1 as the remaining count; other types
                    // read the player's count stored under the popup type's name.
                    if (eType != emPopupType.pt_step && eType != emPopupType.pt_full)
                    {
                        remain = GH_LocalPlayer.Instance().GetLimitCount(eType.ToString());
                    }
                    
                    bool showContinue = false;

                    // Continue is offered from the second step or time failure on the same level,
                    // if the app has not shown it already and the server player's flag allows it.
                    if (mLevelFailedCount > 1 && !GH_Application.mShowLevelContinue && GH_ServerPlayer.Instance().levelContinueFlag > 0)
                    {
                        showContinue = true;
                    }

                    GH_GameObject_Ref.instance.mPanelPopup.GetComponent<GH_PanelPopup>().ShowStyle(eType,true,showContinue);


                    GH_LocalPlayer.Instance().AddLimitCount(eType.ToString());
                }
            }

          
            // Failed is set directly, because the setter below only clears it on false; after
            // this, both flags stay set.
            mOnFailedFlag = true;

            onFinishedFlag = true;
        }
    }

    public GH_GameDropLevelConfig GetDropLevelConfig()
    {
        return  mLevelConfig;
    }

    /// <summary>
    /// Returns the current serial and then advances it, so every read hands out a new id: two reads
    /// give 5, then 6. Use SerialNumber to read without advancing.
    /// </summary>
    public int MarkSerialNumber
    {
        get
        {
            return mSerialNumber++;
        }
    }

    /// <summary>
    /// Reads the serial without advancing it; DoStar uses this to pick the objects for the current
    /// pass.
    /// </summary>
    public int SerialNumber
    {
        get
        {
            return mSerialNumber;
        }
    }

    public emDropObjecType nextType
    {
        get
        {
            return mNextType;
        }
    }
}
