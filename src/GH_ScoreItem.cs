/*
 * One target counter shown as "now/target" with an icon, a finished flag and a pop animation.
 * AddValue clamps the value to the target. When the target is reached it shows the flag, replays
 * the flag's tweeners and plays a sound. SetValue and SetTarget only switch the flag. Each value
 * change starts a scale pop that Update plays out.
 */
using UnityEngine;

public class GH_ScoreItem : MonoBehaviour {
	public EasyFontTextMesh mText = null;
	public GameObject mFinishedFlag = null;
	public tk2dSprite mSprite = null;
	
	protected int mNowVal = 0;
	protected int mTargetVal = 0;
	protected bool mScale = false;
	protected bool mGrowing = false;
	protected float mCurrentScale = 1.0f;
	protected Vector3 mLocalScale = Vector3.zero;
	protected int mId = -1;
	void Start () {
		// The original text scale is captured once so the pop can scale relative to it.
		mLocalScale = mText.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(mScale)
		{
			if(mGrowing)
			{
				// At 4 per second, the scale goes from 1 to 1.5 in 0.125 s and back in another
				// 0.125 s. z is held at 1.
				mCurrentScale += Time.deltaTime * 4.0f;			
				if(mCurrentScale >= 1.5f)
				{
					mCurrentScale = 1.5f;
					mGrowing = false;
				}
			}
			else
			{
				mCurrentScale -= Time.deltaTime * 4.0f;
				if(mCurrentScale <= 1)
				{
					mCurrentScale = 1.0f;
					mScale = false;
				}
			}
			mText.transform.localScale = new Vector3(mLocalScale.x * mCurrentScale, mLocalScale.y * mCurrentScale, 1);
		}
	}
	
	public void AddValue(int val)
	{
		mNowVal += val;
		// The clamp keeps AddValue from going past the target. SetValue does not clamp.
		if(mNowVal >= mTargetVal)
		{
			mNowVal = mTargetVal;
		}
		
		mText.Text = GetScoreText();
		
		// The test is greater-or-equal, so each AddValue made while already at the target replays
		// the tweeners and the sound again.
		if(mNowVal >= mTargetVal)
		{
			mFinishedFlag.SetActive(true);
			GH_Tweener [] script = null;
			script = mFinishedFlag.GetComponents<GH_Tweener>();
			for(  int i = 0 , iMax = script.Length ; i < iMax ; i ++ )
			{
				script[i].Reset();
				script[i].Play(true);
				script[i].enabled = true;
			}
			GH_AudioControl.instance.Play("Start_SJ");
		}
		else
		{
			mFinishedFlag.gameObject.SetActive(false);
			mText.gameObject.SetActive(true);
		}
		
		DoScale();
	}
	
	public void SetValue( int val )
	{
		mNowVal = val;
		mText.Text = GetScoreText();
		
		if(mNowVal >= mTargetVal)
		{
			// Reaching the target through SetValue shows the flag without tweeners or sound.
			mFinishedFlag.gameObject.SetActive(true);
		}
		else
		{
			mFinishedFlag.gameObject.SetActive(false);
			mText.gameObject.SetActive(true);
		}
		
		DoScale();
	}
	
	public void SetTarget(int val)
	{
		mTargetVal = val;
		mText.Text = GetScoreText();
		
		if(mNowVal >= mTargetVal)
		{
			mFinishedFlag.gameObject.SetActive(true);
		}
		else
		{
			mFinishedFlag.gameObject.SetActive(false);
			mText.gameObject.SetActive(true);
		}
	}
	public void SetIcon(int iconID)
	{
		GH_ObjDefine objDef = null;
		// An unknown id leaves the sprite and mId unchanged. The tip width is 20 per character
		// plus 20.
		if(GH_ObjDefineManager.instance.Get(iconID, ref objDef))
		{	
			mSprite.SetSprite(objDef.mIcon);			
			mId = iconID;
			GH_ButtonTipsText btt = null;
			btt = this.GetComponent<GH_ButtonTipsText>();
			if(btt != null)
			{
				btt.mText = objDef.mNormalRes;
				btt.mBGWidth = objDef.mNormalRes.Length * 20 + 20;
			}
		}
	}
	
	private string GetScoreText()
	{ 
		return mNowVal + "/" + mTargetVal;
	}
	
	public Vector3 pos
	{
		get
		{
			return mSprite.transform.position;
		}
	}

	public int GetIconID
	{
		get
		{
			return mId;
		}
	}
	
	public int NowVal
	{
		get
		{
			return mNowVal;
		}
	}
	
	public int TargetVal
	{
		get
		{
			return mTargetVal;
		}
	}
	
	protected void DoScale()
	{
		mScale = true;
		mGrowing = true;
	}
	
	void OnClick()
	{
		
	}
}
