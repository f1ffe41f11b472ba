/*
 * Keeps stage-wide scoring settings in static fields shared by all code, plus a per-target counter
 * that adds progress toward a cap.
 */
using UnityEngine;

public class GH_DropScoreInfo
{
	public static int mSpecialTriggerScore;

	public static int mTriggerScore  = 0;
	public static int mSpaceFillScore;
	public static int mSpaceScore;
	public static int mSpaceEXScore;
	public static int mMaxLife;
	public static int mTimeStepScore;

	public static int mStarDaibi1;
	public static int mStarDaibi2;
	public static int mStarDaibi3;

	public static int mAGStarDaibi1;
	public static int mAGStarDaibi2;
	public static int mAGStarDaibi3;

	public static int mStarLife1;
	public static int mStarLife2;
	public static int mStarLife3;
}

public class GH_TargetValuePair
{
	public emDropTargetType mTargetType = emDropTargetType.dtst_count;
	public int mIndex   = -1;
	public int mCurrent;
	public int mMax;

	public GH_TargetValuePair()
	{
		mCurrent = 0;
		mMax     = 0;
	}

	/// <summary>
	/// Adds val to the running total, clamps it to 0..mMax, writes the clamped total back into val
	/// and returns true once the cap is reached; e.g. mCurrent 3, mMax 5, val 4 gives mCurrent 5,
	/// val 5, true.
	/// </summary>
	public bool AddValue(ref int val)
	{
		mCurrent += val;
		if(mCurrent >= mMax){
			mCurrent = mMax;
			val = mCurrent;
			return true;
		}else if(mCurrent <= 0){
			mCurrent = 0;
		}
		val = mCurrent;
		return false;
	}
}
