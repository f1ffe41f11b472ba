/*
 * Runs the end-of-level bonus as two timed phases driven by Update. In the first phase, every 0.05
 * s, the empty tile at the top of each column is queued and then refilled one at a time, adding a
 * fill score for each. When the queue runs out, OnFillEnd starts the second phase. In that phase,
 * every 0.35 s, one leftover step is spent and a bullet is fired at a random non-empty tile. Both
 * phases share the timer mTimeDelta. The enableAutoFillEmpty setter opens a round only while
 * mEnableNextRound is set, and OnDestory sets it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_DropBonuceTime
{
    /// <summary>
    /// Stops both phases and sets mEnableNextRound again, so the next enableAutoFillEmpty
    /// assignment starts a fresh bonus.
    /// </summary>
    public void OnDestory()
    {
        this.mEnableAutoFillEmpty = false;
        this.mEnableAutoTurnSkill = false;
        this.mEnableNextRound = true;
    }
    public void Update(float timeDelta)
    {
        if (this.mEnableAutoFillEmpty)
        {
            this.mTimeDelta += timeDelta;
            // The timer starts below zero when a phase begins, so the first tick is delayed. For
            // example, -0.75 needs 0.8 s of frames before it reaches 0.05.
            if (this.mTimeDelta >= 0.05f)
            {
                this.mTimeDelta -= 0.05f;
                // Columns are scanned again on each tick until a scan finds no empty top tile, so
                // tiles that empty later are still queued.
                if(!this.mFinishedSetAllEmpty)
                {
                    if(!this.FillAllEmpty())
                    {
                        this.mFinishedSetAllEmpty = true;
                    }
                }
				// Only one queued tile is refilled per tick, with a new random type, giving a
				// staggered refill.
				if (this.mTilesEmpty.Count > 0)
				{
					GH_DropTile tile = null;
					GH_DropTilesBox box = GH_DropTilesBox.Instance();
					tile = this.mTilesEmpty[0];
					int score = GH_DropScoreInfo.mSpaceFillScore;
					GH_DropScore.instance.AddScore(score);
					Vector3 localPos = GH_DropTilesBox.Instance().GetTilePoint(tile.mIndex);
					// Lifts the effect by half a tile, from the tile's anchor point to its visual
					// centre.
					localPos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
					GH_GameStageDropDriver.instance.LuanchAnimation(localPos, "anim12_", 0, false);
					GH_AudioControl.instance.Play("final_trigger");
					box.InitDrop(tile, box.RandomType(), 0, true, false);
					
					this.mTilesEmpty.RemoveAt(0);
					GameObject scoreGameObject = null;
					GH_NoticeTextLuancher.instance.LuanchScore(localPos, score.ToString(), ref scoreGameObject, tile.GetTileColor(), false, 15f);
				}
				else
				{
					// The queue is empty, so control passes to the turn-skill phase through
					// OnFillEnd.
					this.mEnableAutoFillEmpty = false;
					this.OnFillEnd();
				}
            }
        }

        if (this.mEnableAutoTurnSkill)
        {
            this.mTimeDelta += timeDelta;
            // mTimeDelta is the same field the fill phase used, so that phase's leftover time
            // carries into this one.
            if (this.mTimeDelta >= 0.35f)
            {
                this.mTimeDelta -= 0.35f;

                --this.mStep;

                // Clamps at zero so the remaining-time display and the bonus multiplier never go
                // negative.
                if(this.mStep <= 0)
                {
                    this.mStep = 0;
                }
                if (GH_DropLevelLimit.instance.enableStep)
                {
                    GH_DropLevelLimit.instance.ReduceStep(1, false);
                }
                else
                {
                    GH_DropLevelLimit.instance.showWarning = false;
                    // In timed levels each step stands for 5 seconds of remaining time. For
                    // example, 3 steps left shows 15 s.
                    GH_DropLevelLimit.instance.SetTime(this.mStep * 5f);
                }
                // Exits once RandomTurnSkill returns true.
                while (true)
                {
                    if(this.RandomTurnSkill())
                    {
                        break;
                    }
                }
                if(this.mStep <= 0)
                {
                    this.mEnableAutoTurnSkill = false;

                }
                else if(this.mAllTurnFlag)
                {
                   
                    this.mEnableAutoTurnSkill = false;
                    this.mEnableNextRound = false;
                    int score = GH_DropScoreInfo.mTimeStepScore * this.mStep;
                    GH_DropScore.instance.AddScore(score);
                    GameObject scoreGameObject = null;
                    Vector3 localPos = GH_PanelScore.instance.mScroePosition.position;
                    GH_NoticeTextLuancher.instance.LuanchScore(localPos, score.ToString(), ref scoreGameObject, Color.yellow, true, 15f);
                    this.mStep = 0;
                    GH_DropLevelLimit.instance.SetStep(this.mStep);
                }
            }
        }
    }
	
	/// <summary>
	/// Returns true if any column's top empty tile was found. Each found tile is added to
	/// mTilesEmpty only once, even across repeated scans.
	/// </summary>
	public bool FillAllEmpty()
	{
		GH_DropTilesBox box = GH_DropTilesBox.Instance();
		GH_DropTile tile = null;
		bool result = false;
		for (int index = 0; index < GH_DropTilesBox.BOX_WIDTH; ++index)
		{
			tile = box.GetColumnTopEmptyTile(index);
			if (tile != null && tile.TileType == GH_DropTileState.Empty)
			{
				if(!this.mTilesEmpty.Contains(tile))
				{
					this.mTilesEmpty.Add(tile);
				}
				result = true;
			}
		}
		return result;
		
	}
    /// <summary>
    /// Refreshes mTilesUnEmpty on every call. If no tile is left, it sets mAllTurnFlag, which
    /// Update reads to end the phase early.
    /// </summary>
    public bool RandomTurnSkill()
    {
        GH_DropTilesBox box = GH_DropTilesBox.Instance();
		GH_DropTile tile = null;
		this.mTilesUnEmpty = box.GetAllTileUnEmpty();

		if(this.mTilesUnEmpty.Count == 0)
		{
			this.mAllTurnFlag = true;
			return true;
		}
        tile = this.mTilesUnEmpty[Random.Range(0, this.mTilesUnEmpty.Count)];
        Vector3 toPos = tile.tileBG.transform.position;
        GH_BulletLauncher.Launch(GH_DropLevelLimit.instance.numPosition, toPos, 2000f, tile);
        return true;
    }
    /// <summary>
    /// Triggers the tile of every bullet in GH_BulletObject.mListSceneTileObject, plays the trigger
    /// effect and turns off its highlight. DoAllSkill runs once after all of them are queued.
    /// </summary>
    public void FireAllBulletMarked()
    {

        for (int i = 0, imax = GH_BulletObject.mListSceneTileObject.Count; i < imax; i++)
        {
            GH_BulletObject.mListSceneTileObject[i].mTile.DoTrigger(GH_GameStageDropDriver.instance.SerialNumber, true, emSkillType.st_default, true, 0f, false);
            Vector3 postion = GH_BulletObject.mListSceneTileObject[i].transform.localPosition;
            postion.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
            GH_GameStageDropDriver.instance.LuanchAnimation(postion, "tile_trigger", -10f, false);

            GH_BulletObject.mListSceneTileObject[i].ShowTileLight(false, -1);
        }
		GH_GameStageDropDriver.instance.DoAllSkill();

    }
    /// <summary>
    /// Triggers every skill tile on the board with serial 0. It returns true if any DoTrigger call
    /// returned non-zero, then resolves all skills once.
    /// </summary>
    public static bool FireAllSkill()
    {
        bool result = false;
        GH_DropTilesBox box = GH_DropTilesBox.Instance();
        List<GH_DropTile> tiles = null;
        tiles = box.GetAllTileSkill();
        for (int index = 0, max = tiles.Count; index < max; ++index)
        {
            if(tiles[index].DoTrigger(0, true, emSkillType.st_default, true, 0f, false) != 0)
            {
                result = true;
            }
        }
		GH_GameStageDropDriver.instance.DoAllSkill();
        return result;
    }
    private void OnFillEnd()
    {

      this.enableAutoTurnSkill = true;
    }
	/// <summary>
	/// Pushes the timer back by 0.3 s and stores the current score as the level's final reward
	/// score.
	/// </summary>
	public void OnTurnSkillEnd()
	{
		this.mTimeDelta = -0.3f;
		
		GH_GameStageDropDriver.mLevelCount.mScoreFinalReward = GH_DropScore.instance.score;
		
	}
	#region property
	/// <summary>
	/// Lazily created shared instance.
	/// </summary>
	public static GH_DropBonuceTime instatce
	{
		get
		{
			if(GH_DropBonuceTime._instance == null)
			{
				GH_DropBonuceTime._instance = new GH_DropBonuceTime();
                
			}
            return GH_DropBonuceTime._instance;
		}
	}

	public bool enableAutoFillEmpty
	{
		get { return this.mEnableAutoFillEmpty; }
		set
        {
            // Only the first assignment after OnDestory has any effect. It clears mEnableNextRound
            // even when the value is false.
            if (!this.mEnableNextRound)
                return;
            this.mEnableNextRound = false;
			this.mEnableAutoFillEmpty = value;
		    if (mEnableAutoFillEmpty)
		    {
                if (GH_DropLevelLimit.instance.enableStep)
                {
                    this.mStep = GH_DropLevelLimit.instance.currentStep;
                }
                else
                {
                    // Converts remaining seconds to steps, rounding up. For example, 12 s gives
                    // 2.4, which becomes 3 steps, and 10 s gives exactly 2.
                    float steps = GH_DropLevelLimit.instance.currentTime /5.0f ;
                    if (steps % 1 > 0)
                        steps += 1.0f;
                    this.mStep = (int)steps;
                }

                // With no steps left, the fill phase is cancelled at once and the driver is called
                // with UpdateEmptyTiles(6) instead.
                if (mStep <= 0)
                {
                    this.mEnableAutoFillEmpty = false;
                    GH_GameStageDropDriver.instance.UpdateEmptyTiles(6);
                
                }
				this.mFinishedSetAllEmpty = false;
				this.mTimeDelta = -0.75f;
                
		    }
        }
	}
	public bool enableAutoTurnSkill
	{
		get { return this.mEnableAutoTurnSkill; }
		// Always clears mAllTurnFlag. The start delay of -0.5 s is applied only when the phase
		// switches from off to on.
		set { 
			mAllTurnFlag = false;
			if (value &&  !this.mEnableAutoTurnSkill)
			{
				this.mTimeDelta = -0.5f; 
			}
			this.mEnableAutoTurnSkill = value; 
		}
	}
    public int step
    {
        get { return this.mStep; }
    }
	#endregion

    protected static GH_DropBonuceTime _instance = null;
    protected List<GH_DropTile> mTilesEmpty = new List<GH_DropTile>();
    protected List<GH_DropTile> mTilesUnEmpty = new List<GH_DropTile>();
    protected float mTimeDelta;
    protected bool mEnableAutoFillEmpty;
    protected bool mEnableAutoTurnSkill;
    protected bool mFinishedSetAllEmpty;
    protected bool mEnableNextRound = true;
    protected int mStep;
	protected bool mAllTurnFlag = false;

}
