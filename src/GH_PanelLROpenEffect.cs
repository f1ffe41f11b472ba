/*
 * Animates a small button tray. DoOpen and DoClose slide the button icons out or back with
 * position tweens and fade them with alpha tweens, while Update widens or narrows the background
 * over half a second. mTimeDelta does two jobs: during the width animation it is elapsed time from
 * 0 to 0.5, and once the tray is fully open it becomes a countdown that calls DoClose at zero.
 * mGameFlag, set by OnEnterLevel and OnEnterMainScene, picks the four-button layout or the
 * three-button layout without the first button. It should not change between DoOpen and DoClose,
 * so that both use matching offsets.
 */
using UnityEngine;

//类说明：游戏内右下角小面板动画
public class GH_PanelLROpenEffect : MonoBehaviour
{
	public tk2dSlicedSprite mBG;								//背景
	public GH_TweenPosition mTPChongwan;						//“充”字走入动画系统
	public GH_TweenPosition mTPTuiChu;							//“退”字走入动画系统
	public GH_TweenPosition mTPYinYue;							//“音乐”走入动画系统
	public GH_TweenPosition mTPYinXiao;							//“音效”走入动画系统
	public GH_TweenAlpha mTAChongwan;							//“充”字Alpha动画系统
	public GH_TweenAlpha mTATuiChu;								//“退”字Alpha动画系统
	public GH_TweenAlpha mTAYinYue;								//“音乐”Alpha动画系统
	public GH_TweenAlpha mTAYinXiao;							//“音效”Alpha动画系统
	/// <summary>
	/// Each item's hover events adjust the auto-close countdown through OnHoverOver and OnHoverOut.
	/// </summary>
	public tk2dUIItem[] mItem;									
	protected bool mGameFlag;									//是否进入游戏
	protected bool mOpen = false;								//是否打开
	/// <summary>
	/// True while the background width is animating; Update clears it when the animation reaches
	/// either end.
	/// </summary>
	protected bool mEnableBG = false;							
	protected float mTimeDelta = 0;								//背景动画所用时间
	/// <summary>
	/// Background size: only x changes, y stays 46, and an x of 15 is the collapsed width.
	/// </summary>
	protected Vector2 mV2Temp = new Vector2(15, 46);
	
	void Awake ()
	{
		for(int i=0, imax=mItem.Length; i<imax; i++)
		{
			mItem[i].OnHoverOver += OnHoverOver;
			mItem[i].OnHoverOut += OnHoverOut;
		}
	}
	
	void Update ()
	{
		if (mEnableBG)
		{
			//当前动作为“打开”
			if (mOpen)
			{
				mTimeDelta += Time.deltaTime;
				// Clamped at 0.5 so the width formula below never goes past full width.
				if(mTimeDelta >= 0.5f)
				{
					mTimeDelta = 0.5f;
					mEnableBG = false;
				}
			}
			else
			{
				mTimeDelta -= Time.deltaTime;
				if(mTimeDelta <= 0)
				{
					mTimeDelta = 0f;
					mEnableBG = false;
				}
			}
			
			//如果游戏中，则显示全部选项，背景更宽
			if (mGameFlag)
			{
				// Width grows linearly from 15 to 230; at mTimeDelta 0.25 it is 0.25/0.5*215+15 =
				// 122.5. The shorter layout below reaches 180 instead.
				mV2Temp.x = mTimeDelta / 0.5f * 215 + 15;
			}
			else
			{
				mV2Temp.x = mTimeDelta / 0.5f * 165 + 15;
			}
			mBG.dimensions = mV2Temp;
			// True only on the frame the opening animation ends; here mTimeDelta switches from
			// elapsed time to the auto-close countdown.
			if (mOpen && !mEnableBG)
			{
				//面板打开后3秒自动关闭
				mTimeDelta = 3;					
			}
		}
		else if (mOpen)
		{
			// Countdown phase: the open tray stays open until the time runs out, then closes
			// itself.
			mTimeDelta -= Time.deltaTime;
			if (mTimeDelta <= 0)
			{
				mTimeDelta = 0;
				DoClose ();
			}
		}
	}
	
	//打开属性操作面板
	public void DoOpen ()
	{
		mEnableBG = true;
		// Elapsed time starts at zero and Update counts it up; DoClose starts it at 0.5 and Update
		// counts it down.
		mTimeDelta = 0;
		if (mGameFlag)
		{
			mTPChongwan.gameObject.SetActive (true);
			// Each button slides left by a multiple of 50 and has its own z. DoClose plays the
			// same pairs in reverse, so the offsets in both methods must change together.
			mTPChongwan.from = new Vector3 (0, 0, -1);
			mTPChongwan.to = new Vector3 (-100, 0, -1);
			mTPChongwan.Reset ();
			mTPChongwan.Play (true);
			mTPChongwan.enabled = true;
			
			mTPTuiChu.gameObject.SetActive (true);
			mTPTuiChu.from = new Vector3 (0, 0, -2);
			mTPTuiChu.to = new Vector3 (-50, 0, -2);
			mTPTuiChu.Reset ();
			mTPTuiChu.Play (true);
			mTPTuiChu.enabled = true;
			
			mTPYinXiao.gameObject.SetActive (true);
			mTPYinXiao.from = new Vector3 (0, 0, -3);
			mTPYinXiao.to = new Vector3 (-150, 0, -3);
			mTPYinXiao.Reset ();
			mTPYinXiao.Play (true);
			mTPYinXiao.enabled = true;
			
			mTPYinYue.gameObject.SetActive (true);
			mTPYinYue.from = new Vector3 (0, 0, -4);
			mTPYinYue.to = new Vector3 (-200, 0, -4);
			mTPYinYue.Reset ();
			mTPYinYue.Play (true);
			mTPYinYue.enabled = true;
			
			mTAChongwan.gameObject.SetActive(true);
			mTAChongwan.from = 0;
			mTAChongwan.to = 1;
			mTAChongwan.Reset();
			mTAChongwan.Play(true);
			mTAChongwan.enabled = true;
			// FinishedHide is false for a fade-in here and true for each fade-out in DoClose.
			mTAChongwan.FinishedHide = false;
			
			mTATuiChu.from = 0;
			mTATuiChu.to = 1;
			mTATuiChu.Reset();
			mTATuiChu.Play(true);
			mTATuiChu.enabled = true;
			mTATuiChu.FinishedHide = false;
			
			mTAYinYue.from = 0;
			mTAYinYue.to = 1;
			mTAYinYue.Reset();
			mTAYinYue.Play(true);
			mTAYinYue.enabled = true;
			mTAYinYue.FinishedHide = false;
			
			mTAYinXiao.from = 0;
			mTAYinXiao.to = 1;
			mTAYinXiao.Reset();
			mTAYinXiao.Play(true);
			mTAYinXiao.enabled = true;
			mTAYinXiao.FinishedHide = false;	
		}
		else
		{
			
			// Without the first button, the other three move up one slot: offsets -50, -100 and
			// -150 with z -1 to -3.
			mTPTuiChu.gameObject.SetActive (true);
			mTPTuiChu.from = new Vector3 (0, 0, -1);
			mTPTuiChu.to = new Vector3 (-50, 0, -1);
			mTPTuiChu.Reset ();
			mTPTuiChu.Play (true);
			mTPTuiChu.enabled = true;
			
			mTPYinXiao.gameObject.SetActive (true);
			mTPYinXiao.from = new Vector3 (0, 0, -2);
			mTPYinXiao.to = new Vector3 (-100, 0, -2);
			mTPYinXiao.Reset ();
			mTPYinXiao.Play (true);
			mTPYinXiao.enabled = true;
			
			mTPYinYue.gameObject.SetActive (true);
			mTPYinYue.from = new Vector3 (0, 0, -3);
			mTPYinYue.to = new Vector3 (-150, 0, -3);
			mTPYinYue.Reset ();
			mTPYinYue.Play (true);
			mTPYinYue.enabled = true;
			
			mTATuiChu.from = 0;
			mTATuiChu.to = 1;
			mTATuiChu.Reset();
			mTATuiChu.Play(true);
			mTATuiChu.enabled = true;
			mTATuiChu.FinishedHide = false;
			
			mTAYinYue.from = 0;
			mTAYinYue.to = 1;
			mTAYinYue.Reset();
			mTAYinYue.Play(true);
			mTAYinYue.enabled = true;
			mTAYinYue.FinishedHide = false;
			
			mTAYinXiao.from = 0;
			mTAYinXiao.to = 1;
			mTAYinXiao.Reset();
			mTAYinXiao.Play(true);
			mTAYinXiao.enabled = true;
			mTAYinXiao.FinishedHide = false;			
		}		
		mOpen = true;		
	}
	
	//关闭属性操作面板
	public void DoClose ()
	{
		mEnableBG = true;
		// Starting at 0.5 makes Update narrow the background back to 15 over half a second.
		mTimeDelta = 0.5f;
		if (mGameFlag)
		{
			mTPChongwan.gameObject.SetActive (true);
			mTPChongwan.from = new Vector3 (-100, 0, -1);
			mTPChongwan.to = new Vector3 (0, 0, -1);
			mTPChongwan.Reset ();
			mTPChongwan.Play (true);
			mTPChongwan.enabled = true;
			
			mTPTuiChu.gameObject.SetActive (true);
			mTPTuiChu.from = new Vector3 (-50, 0, -2);
			mTPTuiChu.to = new Vector3 (0, 0, -2);
			mTPTuiChu.Reset ();
			mTPTuiChu.Play (true);
			mTPTuiChu.enabled = true;
			
			mTPYinXiao.gameObject.SetActive (true);
			mTPYinXiao.from = new Vector3 (-150, 0, -3);
			mTPYinXiao.to = new Vector3 (0, 0, -3);
			mTPYinXiao.Reset ();
			mTPYinXiao.Play (true);
			mTPYinXiao.enabled = true;
			
			mTPYinYue.gameObject.SetActive (true);
			mTPYinYue.from = new Vector3 (-200, 0, -4);
			mTPYinYue.to = new Vector3 (0, 0, -4);
			mTPYinYue.Reset ();
			mTPYinYue.Play (true);
			mTPYinYue.enabled = true;			
			
			mTAChongwan.from = 1;
			mTAChongwan.to = 0;
			mTAChongwan.Reset();
			mTAChongwan.Play(true);
			mTAChongwan.enabled = true;
			mTAChongwan.FinishedHide = true;
			
			mTATuiChu.from = 1;
			mTATuiChu.to = 0;
			mTATuiChu.Reset();
			mTATuiChu.Play(true);
			mTATuiChu.enabled = true;
			mTATuiChu.FinishedHide = true;
			
			mTAYinYue.from = 1;
			mTAYinYue.to = 0;
			mTAYinYue.Reset();
			mTAYinYue.Play(true);
			mTAYinYue.enabled = true;
			mTAYinYue.FinishedHide = true;
			
			mTAYinXiao.from = 1;
			mTAYinXiao.to = 0;
			mTAYinXiao.Reset();
			mTAYinXiao.Play(true);
			mTAYinXiao.enabled = true;
			mTAYinXiao.FinishedHide = true;
		}
		else
		{
			
			mTPTuiChu.gameObject.SetActive (true);
			mTPTuiChu.from = new Vector3 (-50, 0, -1);
			mTPTuiChu.to = new Vector3 (0, 0, -1);
			mTPTuiChu.Reset ();
			mTPTuiChu.Play (true);
			mTPTuiChu.enabled = true;
			
			mTPYinXiao.gameObject.SetActive (true);
			mTPYinXiao.from = new Vector3 (-100, 0, -2);
			mTPYinXiao.to = new Vector3 (0, 0, -2);
			mTPYinXiao.Reset ();
			mTPYinXiao.Play (true);
			mTPYinXiao.enabled = true;
			
			mTPYinYue.gameObject.SetActive (true);
			mTPYinYue.from = new Vector3 (-150, 0, -3);
			mTPYinYue.to = new Vector3 (0, 0, -3);
			mTPYinYue.Reset ();
			mTPYinYue.Play (true);
			mTPYinYue.enabled = true;
			
			mTATuiChu.gameObject.SetActive(true);
			mTATuiChu.from = 1;
			mTATuiChu.to = 0;
			mTATuiChu.Reset();
			mTATuiChu.Play(true);
			mTATuiChu.enabled = true;
			mTATuiChu.FinishedHide = true;
			
			mTAYinYue.from = 1;
			mTAYinYue.to = 0;
			mTAYinYue.Reset();
			mTAYinYue.Play(true);
			mTAYinYue.enabled = true;
			mTAYinYue.FinishedHide = true;
			
			mTAYinXiao.from = 1;
			mTAYinXiao.to = 0;
			mTAYinXiao.Reset();
			mTAYinXiao.Play(true);
			mTAYinXiao.enabled = true;
			mTAYinXiao.FinishedHide = true;
		}
		// With mOpen false, Update counts mTimeDelta down while mEnableBG is set.
		mOpen = false;
	}
	
	//隐藏右下角显示界面动画图案
	public void DoHideIM ()
	{
		// The tray collapses at once, with no animation, stopping a width animation still running.
		mOpen = false;
		mEnableBG = false;
		// Icons go back to the origin and are switched off directly without playing their tweens.
		// A later DoOpen starts them from its own from values.
		mTPChongwan.transform.localPosition = Vector3.zero;
		mTPTuiChu.transform.localPosition = Vector3.zero;
		mTPYinYue.transform.localPosition = Vector3.zero;
		mTPYinXiao.transform.localPosition = Vector3.zero;
		mTPChongwan.gameObject.SetActive (false);
		mTPTuiChu.gameObject.SetActive (false);
		mTPYinYue.gameObject.SetActive (false);
		mTPYinXiao.gameObject.SetActive (false);
		mV2Temp.x = 15;
		mBG.dimensions = mV2Temp;
	}		
	
	public void OnEnterLevel ()
	{
		mGameFlag = true;
	}
	
	public void OnEnterMainScene ()
	{
		mGameFlag = false;
	}
	
	void OnClick ()
	{		
	}
	
	void OnHoverOver ()
	{
		if (mOpen && !mEnableBG)
		{
			// While the pointer is over an item on a fully open tray, the countdown is held at 60
			// seconds, and leaving sets it back to 3. During the width animation, hovering changes
			// nothing, because mTimeDelta is then elapsed time.
			mTimeDelta = 60;
		}
	}
	
	void OnHoverOut ()
	{
		if (mOpen && !mEnableBG)
		{
			mTimeDelta = 3;
		}
	}
}
