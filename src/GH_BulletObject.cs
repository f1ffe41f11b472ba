/*
 * Moves a pooled bullet along a straight line at constant speed, one frame at a time, at a fixed
 * depth. On arrival it hides itself, makes its target tile the focus tile, fires one of two skill
 * items at random, adds the time-step score and floats that score at the end point. DoLaunch sets
 * the path and starts the movement. mRunCount is shared by all bullets and counts launches.
 */
using UnityEngine;

public class GH_BulletObject : MonoBehaviour {
	public static int mSkillID = -1;
	public GH_DropTile mTargetTile = null;
	
	
	protected Vector3 mStart = new Vector3();
	protected Vector3 mEnd = new Vector3();
	protected bool mEnable = false;
	protected float mCurrentOffset = 0.0f;
	protected float mTotalLength = 0.0f;
	protected float mSpeed = 0.0f;
	protected float mValueTemp = 0.0f;
	protected Transform mTransTemp = null;
	// Use this for initialization
	void Awake () {
		mTransTemp = transform;
	}
	
	public static System.Collections.Generic.List<GH_DropSceneTileObject> mListSceneTileObject = new System.Collections.Generic.List<GH_DropSceneTileObject>();
	public static int mRunCount = 0;
	// Update is called once per frame
	void Update () {
	
		
		if(mEnable)
		{
			// Progress is the distance covered divided by the path length, clamped to 1. At speed
			// 500 over a length of 250, the bullet arrives after 0.5 s.
			mCurrentOffset += mSpeed * Time.deltaTime;
			mValueTemp = mCurrentOffset / mTotalLength;
			if(mValueTemp >= 1.0f)
			{
				mValueTemp = 1.0f;
				mEnable = false;
				
				// OnTarget deactivates the object, but the final position is still written just
				// below, so a reused bullet starts from the end point until DoLaunch moves it.
				OnTarget();
			}
			
			mTransTemp.position = Vector3.Lerp(mStart, mEnd, mValueTemp);
		}
	}
	
	public void DoLaunch( float speed, Vector3 v3PosStart, Vector3 v3PosEnd, float z)
	{
		mRunCount ++;
		mSpeed = speed;
		mCurrentOffset = 0;
		mEnable = true;
		mValueTemp = 0;
		mStart = v3PosStart;
		mEnd = v3PosEnd;
		// Both ends are forced to the given depth, so the distance and the interpolation only vary
		// in x and y.
		mStart.z = z;
		mEnd.z = z;
		mTotalLength = Vector3.Distance(mStart, mEnd);
		transform.position = mStart;
		// Rotation uses the caller's original vectors and turns local +x to point along the travel
		// direction.
		transform.localRotation = Quaternion.FromToRotation(Vector3.right, v3PosEnd - v3PosStart);
	}
	
	private void OnTarget()
	{
		this.gameObject.SetActive(false);
		
		GH_DropSceneTileObject.mFocusTile = mTargetTile;
		// Integer Random.Range excludes its maximum, so this gives 0 or 1 with equal odds. Each
		// value picks one of the two item ids.
		int bomb = UnityEngine.Random.Range(0,2);
		if(bomb == 0)
		{
			GH_DropSkillClick.FireSkillItem(8003, true, true);
		}
		else
		{
			GH_DropSkillClick.FireSkillItem(8001, true, true);
		}
		
	
		int addScore = GH_DropScoreInfo.mTimeStepScore;		
		GH_DropScore.instance.AddScore(addScore);
		GameObject objFocus = null;
		Vector3 v = mEnd;
		GH_NoticeTextLuancher.instance.LuanchScore(new Vector2(v.x,v.y),"" + addScore, ref objFocus, Color.yellow, true);
	}
	
	private void OnTargetTest()
	{
		// The last bullet to arrive, when the shared count drops to zero or below, ends the bonus
		// turn skill.
		mRunCount --;
		if(mRunCount <= 0)
		{
			GH_DropBonuceTime.instatce.OnTurnSkillEnd();
		}
		mTargetTile.dropObject.mFirstDrop = true;		
		// Applies the skill held in the static mSkillID to the tile, then lights the tile and
		// records it in the shared list.
		mTargetTile.DoTurnSkill((emSkillType)mSkillID, -1, true, true, true);
		GH_DropSceneTileObject script = mTargetTile.tileBG.GetComponent<GH_DropSceneTileObject>();
		script.ShowTileLight(true, -1);
		mListSceneTileObject.Add(script);
		Vector3 vtilepos = GH_DropTilesBox.Instance().GetTilePoint(mTargetTile.mIndex);
		// The score text is placed half a tile above the tile point.
		vtilepos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
		
		int addScore = GH_DropScoreInfo.mTimeStepScore;		
		GH_DropScore.instance.AddScore(addScore);
		GameObject objFocus = null;
		GH_NoticeTextLuancher.instance.LuanchScore(new Vector2(vtilepos.x,vtilepos.y),"" + addScore, ref objFocus, mTargetTile.GetTileColor());
		
		
		this.gameObject.SetActive(false);
		
		// The tile rotation only happens on the Windows player and in the Windows editor.
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if( mTargetTile.dropObject != null)
				mTargetTile.dropObject.DoRotate(10.0f);
		}
		
	}
}
