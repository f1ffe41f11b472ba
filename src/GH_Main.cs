// Driver of the level scene "main": builds the level, ticks the stage, resets it at the end.
using UnityEngine;

/// <summary>
/// Also the host of the coroutines that post to the HTTP clients while a level is loaded. The level
/// itself was chosen and loaded by GH_Application.RunLevel before this scene.
/// </summary>
public class GH_Main : MonoBehaviour {
	/// <summary>
	/// Parent of every pooled object of the level; the scripts place most of them in its local
	/// space, as they do the tip of GH_DropTemplate_Ref and the marks and doors of GH_GameObject_Ref.
	/// </summary>
	public GameObject mDropRoot;

	/// <summary>
	/// The remote's area over the board (GH_MiControlInput): left and right aim, confirm drops.
	/// </summary>
	public GH_MiControlArea mMiArea;

	public static GH_Main instance = null;

	void Awake () {
		instance = this;
		// The cached panels belonged to the last scene and were destroyed with it.
		GH_UIManager.Clear();
	}

	void Start () {
		GH_GameDropLevelInfo level = GH_GameStageDropDriver.instance.currentLevel;
		GH_DropTemplate_Ref templates = GH_DropTemplate_Ref.instance;

		// The pools outlive the scene: their old objects are forgotten and each gets this scene's
		// template and parent.
		GH_GameObjectManager.Instance().ClearAll();
		AddAllocater(GH_AllocaterName.DropObject, templates.mDropObject, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.DropStar, templates.mDropStar, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.DropTileObject, templates.mDropTileObject, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.DropSceneMoveable, templates.mDropSceneMoveable, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.DropBulletObject, templates.mDropBulletObject, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.UpDownBubble, templates.mUpDownBubble, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.RowLight, templates.mRowLight, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.ColumnLight, templates.mColumnLight, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.BombExplode, templates.mBombExplode, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.Tk2dSpriteAnimation, templates.mTk2dSpriteAnimation, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.NoticeSprite, templates.mNoticeSprite, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.NoticeScore, templates.mNoticeScore, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.ComboNotice, templates.mComboNotice, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.DeadObj, templates.mDeadObj, new GH_GOM_Func_Common());
		AddAllocater(GH_AllocaterName.BezierSprite, templates.mBezierSprite, new GH_GOM_Func_BezierSprite());

		GH_GameStageDropDriver.mLevelCount = new GH_LevelCount();
		GH_GameStageDropDriver.mLevelCount.mLevelID = level.mLevelID;

		GH_DropTilesBox.Instance().Build(level.mLevelID);

		// A level with steps counts steps; any other counts time.
		if (level.mLevelStep > 0)
		{
			GH_DropLevelLimit.instance.ActiveStepLimit(level.mLevelStep);
		}
		else
		{
			GH_DropLevelLimit.instance.ActiveTimeLimit(level.mLevelTime);
		}

		GH_PanelScore.instance.ReBuild();
		GH_DropScore.instance.UpdateStarPosition();
		GH_PanelStep.instance.SetMax(level.mNewRowDelta);
		GH_PanelLowerRight._instance.OnEnterLevel();
		// The item counts came with the login reply.
		GH_PanelSkillItem.instance.UpdateItemCount();

		// The guide runs only until the player has finished it for this level.
		if (!GH_NewbieGuide.instance.IsFinshed(level.mLevelID))
		{
			GH_NewbieGuide.instance.ActiveLevelElements(level.mLevelID);
		}

		GH_GameStageDropDriver.instance.ReInit();

		mMiArea.mOnDownLeft = OnMiLeft;
		mMiArea.mOnPressedLeft = OnMiLeft;
		mMiArea.mOnDownRight = OnMiRight;
		mMiArea.mOnPressedRight = OnMiRight;
		mMiArea.mOnConfirm = GH_GameStageDropDriver.instance.OnMiConfirm;
	}

	/// <summary>
	/// A key of the remote moves the aim from the pointer to the column it picks, from then on.
	/// </summary>
	void OnMiLeft () {
		GH_Application.MIState = true;
		GH_GameStageDropDriver.instance.OnMiLeft();
	}

	void OnMiRight () {
		GH_Application.MIState = true;
		GH_GameStageDropDriver.instance.OnMiRight();
	}

	void FixedUpdate () {
		// Writes the saved values that GH_PlayerPrefs.Save flagged.
		GH_PlayerPrefs.FixedUpdate();
	}

	void Update () {
		GH_GameStageDropDriver.instance.Update(Time.deltaTime);
		GH_Application.instance.Update(Time.deltaTime);
	}

	void OnDestroy () {
		// The stage and the bonus are plain singletons, so the next level starts from their reset.
		GH_GameStageDropDriver.instance.OnDestory();
		GH_DropBonuceTime.instatce.OnDestory();
	}

	/// <summary>
	/// Invoked by the stage once the final bonus banner is up.
	/// </summary>
	public void PlayBonus () {
		GH_AudioControl.instance.Play("final_trigger");
	}

	/// <summary>
	/// A pool registered by an earlier visit keeps its allocater (the scripts hold on to it); only
	/// its template and parent change.
	/// </summary>
	void AddAllocater(string name, GameObject template, GH_GOM_Func func)
	{
		GH_GameObjectAllocater allocater = new GH_GameObjectAllocater(name);
		allocater.func = func;
		GH_GameObjectManager.Instance().AddAllocater(allocater);
		GH_GameObjectManager.Instance().Update(name, template, mDropRoot);
	}
}
