/*
 * Animates a displayed whole number toward a target at a set rate per second. FixedUpdate steps
 * it, writes it to the text mesh and the optional radial mask, fires onChanged, and fires onTarget
 * once when the target is reached. SetNum starts the animation from the current value. SetNumIM
 * jumps straight to the value without firing onTarget. GetProgressValue turns a count into a mask
 * fill using the three star thresholds, each of which owns a fixed share of the dial.
 */
using UnityEngine;

public class GH_AutoCloseNumber : MonoBehaviour {
	public delegate void OnChanged(int current);
	public delegate void OnTarget();
	
	public OnChanged onChanged = null;
	public OnTarget onTarget = null;
	public EasyFontTextMesh mText = null;
	public GH_RadialMask mRadiaMask = null;
	public float mStarScore1 = 0;
	public float mStarScore2 = 0;
	public float mStarScore3 = 0;

	public GH_ButtonTipsText mScoreTip1 = null;
	public GH_ButtonTipsText mScoreTip2 = null;
	public GH_ButtonTipsText mScoreTip3 = null;
	
	protected int mCurrentNum = 0;
	protected int mTargetNum = 0;
	protected float mNumPerSec = 10.0f;
	
	protected bool mEnable = false;
	protected float mDeltaValue = 0.0f;
	
	protected float mStarValue1 = 0.29f;
	protected float mStarValue2 = 0.25f;
	protected float mStarValue3 = 0.28f;
	protected float mLeftValue = 0.18f;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate()
	{
		if(!mEnable) return;
		
		// Fractional progress builds up here, and only its whole part is applied, with the
		// remainder carried over. At 10 per second and a fixed step of 0.02 s, each step adds 0.2,
		// so the sixth step reaches 1.2 and moves the number by 1, leaving 0.2. The test is
		// strictly greater than 1, so an exact 1.0 waits one more step.
		mDeltaValue += Time.fixedDeltaTime * mNumPerSec;
		
		int val = 0;
		
		if(mTargetNum > mCurrentNum)
		{
			if(mDeltaValue > 1.0f)
			{
				val = (int)mDeltaValue;
				mCurrentNum += val;
				mDeltaValue -= val;
				// An overshoot is clamped to the target and the animation stops. onTarget fires
				// before onChanged reports the final value.
				if(mCurrentNum >= mTargetNum)
				{
					mCurrentNum = mTargetNum;
					mEnable = false;
					if(onTarget != null)
					{
						onTarget();
					}
				}
				
				if(onChanged != null)
				{
					onChanged(mCurrentNum);
				}
				
				if(mRadiaMask != null)
				{
					mRadiaMask.value = GetProgressValue(mCurrentNum);
				}
				
				mText.Text = "" + mCurrentNum;
			}
		}
		// This is a separate if rather than an else. After the upward branch reaches the target,
		// the two values are equal, so this branch does not run in the same step.
		if(mTargetNum < mCurrentNum)
		{
			if(mDeltaValue > 1.0f)
			{
				val = (int)mDeltaValue;
				mCurrentNum -= val;				
				mDeltaValue -= val;
				if(mCurrentNum <= mTargetNum)
				{
					mCurrentNum = mTargetNum;					
					mEnable = false;
					if(onTarget != null)
					{
						onTarget();
					}
				}
				
				if(onChanged != null)
				{
					onChanged(mCurrentNum);
				}
				
				if(mRadiaMask != null)
				{
					mRadiaMask.value = GetProgressValue(mCurrentNum);
				}
				
				mText.Text = "" + mCurrentNum;
			}
		}
	}
	
	public void SetNum(int num, float numPerSec)
	{
		mTargetNum = num;
		// Only the target, rate and accumulator are reset. mCurrentNum is kept, so counting
		// resumes from whatever is currently shown.
		mDeltaValue = 0;
		mEnable = true;
		mNumPerSec = numPerSec;
	}
	
	/// <summary>
	/// mEnable is left as it was. Because current and target are now equal, FixedUpdate changes
	/// nothing afterward.
	/// </summary>
	public void SetNumIM(int num)
	{
		mTargetNum = num;
		mCurrentNum = num;
		mText.Text = "" + mCurrentNum;
		if(mRadiaMask != null)
		{
			mRadiaMask.value = GetProgressValue(mCurrentNum);
		}
		if(onChanged != null)
		{
			onChanged(mCurrentNum);
		}
	}
	public float starScore1 
	{
		get
		{
			return mStarScore1;
		}
		set
		{
			mStarScore1 = value;
			mScoreTip1.mText = "" + mStarScore1;
			// The tip background is 10 units per character plus 20. For example, "1500" gives 60.
			mScoreTip1.mBGWidth = mScoreTip1.mText.Length * 10 + 20;
		}
	}
	
	public float starScore2
	{
		get
		{
			return mStarScore2;
		}
		set
		{
			mStarScore2 = value;
			mScoreTip2.mText = "" + mStarScore2;
			mScoreTip2.mBGWidth = mScoreTip2.mText.Length * 10 + 20;
		}
	}
	
	public float starScore3
	{
		get
		{
			return mStarScore3;
		}
		set
		{
			mStarScore3 = value;
			mScoreTip3.mText = "" + mStarScore3;
			mScoreTip3.mBGWidth = mScoreTip3.mText.Length * 10 + 20;
		}
	}
	
	/// <summary>
	/// The fill is piecewise linear. Up to star 1 it fills 0.29, up to star 2 another 0.25, and up
	/// to star 3 another 0.28. The last 0.18 spreads over the next tenth of star 3. With thresholds
	/// 100/200/300, a value of 150 gives 0.29 + 0.25 × 0.5 = 0.415, and 330 gives 0.82 + 0.18 =
	/// 1.0. Larger values go above 1.
	/// </summary>
	protected float GetProgressValue(float val)
	{		
		float v = 0;
		if(val <= mStarScore1 && mStarScore1 >= 0)
		{
			v = mStarValue1 * (val / mStarScore1);
		}
		else if(val <= mStarScore2 && mStarScore2 >= 0)
		{
			v = mStarValue2 * ((val - mStarScore1) / (mStarScore2 - mStarScore1)) + mStarValue1;
		}
		else if(val <= mStarScore3 && mStarScore3 >= 0)
		{
			v = mStarValue3 * ((val - mStarScore2) / (mStarScore3 - mStarScore2)) + mStarValue1 + mStarValue2;
		}
		else
		{
			v = mLeftValue * ((val - mStarScore3) / (mStarScore3 * 0.1f)) + mStarValue1 + mStarValue2 + mStarValue3;
		}
		return v;
	}
}
