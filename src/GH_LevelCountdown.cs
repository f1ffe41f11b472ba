/*
 * Counts down from a set total and shows the remaining whole seconds as minutes and seconds in a
 * child text mesh. Awake stores the object in the static instance, and Reset loads a new total.
 * Update runs only while mPause is false and time remains.
 */
using UnityEngine;

//关卡倒计时
public class GH_LevelCountdown : MonoBehaviour 
{
	public static GH_LevelCountdown instance = null;
	protected tk2dTextMesh	mText;
	protected int	mLevelParam;
	protected float mTime = 100;
	protected float mTimeTotal = 100;
	protected float mTimeLast = 0;
	protected int	mTimeINT = 0;		//时间的int值
	public	bool    mPause = true;

	void Awake()
	{
		mText = GetComponentInChildren<tk2dTextMesh>();
		instance=this;
	}

	//Update---------------------------------------------------------------
	void Update () 
	{
		if(mPause)
			return;

		if(mTime <= 0)
			return;
		

		if(mTimeINT != (int)mTime)
		{
			mTimeINT = (int)mTime;
			// The text is rewritten only when the whole second changes; 125.7 seconds shows 2:5,
			// because seconds are not zero-padded.
			mText.Text = (mTimeINT / 60) + ":" + (mTimeINT % 60);
		}

		mTimeLast+= Time.deltaTime;
		// The remaining time is recomputed from the elapsed total each frame instead of being
		// decremented.
		mTime = mTimeTotal - mTimeLast;
	}

	//Reset----------------------------------------------------------------
	public void Reset(float timeTotal, int levelParam)	
	{
		mTimeTotal = timeTotal;
		mTime = mTimeTotal;
		mTimeLast = 0;
		mTimeINT = 0;
		mLevelParam = levelParam;
	}
}
