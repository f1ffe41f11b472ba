/*
 * Shows a player portrait on the map. SetPortrait queues a head-image download and picks a badge
 * sprite from sort and lvl. FixedUpdate applies the texture once it arrives and then plays the
 * attached tweeners, after a random delay of 1 to 2 seconds when mRandomShow is set. Hovering
 * shows the name tip and, when mMouseRotate is set, starts a fading wobble that AutoRotate drives
 * on each fixed step.
 */
using UnityEngine;

public class MapPortrait : MonoBehaviour
{
	public tk2dSpriteFromTexture mPortrait;
	public tk2dSprite mLZ;
	protected ResourceLoader mHead;
	public GH_ButtonTipsText mNameTips;
	public tk2dUIItem mItem;
	public BoxCollider mCollider;
	public GameObject mTweener;
	public bool mMouseRotate;
	protected bool mEnableRotate;
	protected float mCurrentAngle;
	protected float mRotateTime;
	protected float mTimeDelta;
	protected Transform mTrans;
	protected string mUrl = string.Empty;
	protected bool mLoadFlag = true;
	public bool mRandomShow = true;
	protected string mName = string.Empty;

	private void Awake()
	{
		if (mItem != null)
		{
			mItem.OnHoverOver += OnHover;
			mItem.OnHoverOut += OnHoverOut;
		}
		mTrans = transform;
	}

	/// <summary>
	/// Returns 0 when isVip is false; otherwise it returns 1 to 4 for plain, year, luxury, and year
	/// plus luxury. For example, vip with year only gives 2.
	/// </summary>
	public static int GetLanZuanType(bool isVip, bool isVipYear, bool isVipLuxury)
	{
		int type = 0;
		if (isVip && !isVipYear && !isVipLuxury)
		{
			type = 1;
		}
		else if (isVip && isVipYear && !isVipLuxury)
		{
			type = 2;
		}
		else if (isVip && !isVipYear && isVipLuxury)
		{
			type = 3;
		}
		else if (isVip && isVipYear && isVipLuxury)
		{
			type = 4;
		}
		return type;
	}

	private void FixedUpdate()
	{
		if (mLoadFlag && mHead != null && mHead._tex2d != null)
		{
			mPortrait.texture = mHead._tex2d;
			mPortrait.ForceBuild();
			if (mRandomShow)
			{
				Invoke("DoTweener", Random.Range(1f, 2f));
			}
			else
			{
				DoTweener();
			}
			// Clearing mLoadFlag makes the texture and tween start happen only once per component.
			mLoadFlag = false;
		}
		AutoRotate();
	}

	private void AutoRotate()
	{
		if (!mEnableRotate)
		{
			return;
		}
		// The amplitude drops by 30 degrees per second, and the angle equals the amplitude times
		// sin(elapsed / time * 15π). With a time of 2 this gives 3.75 cycles per second, and a
		// 45-degree start fades out in 1.5 seconds.
		mCurrentAngle -= Time.fixedDeltaTime * 30f;
		if (mCurrentAngle <= 0f)
		{
			mCurrentAngle = 0f;
			mEnableRotate = false;
		}
		float angle = mCurrentAngle * Mathf.Sin(mTimeDelta / mRotateTime * Mathf.PI * 15f);
		mTrans.localEulerAngles = new Vector3(0f, 0f, angle);
		mTimeDelta += Time.fixedDeltaTime;
	}

	public void SetPortrait(int sort, int lvl, string playerName, string headUrl, string name)
	{
		mHead = WWWResourceManager.instance.AddLoadTask(playerName, headUrl);
		WWWResourceManager.instance.DoLoadTask(true);
		ShowLZ(sort, lvl);
		mName = name;
	}

	public void DoTweener()
	{
		if (mTweener == null)
		{
			return;
		}
		if (mRandomShow)
		{
			GH_AudioControl.instance.Play("friend_down");
		}
		GH_Tweener[] tweeners = mTweener.GetComponents<GH_Tweener>();
		for (int i = 0, count = tweeners.Length; i < count; i++)
		{
			tweeners[i].Reset();
			tweeners[i].Play(true);
			tweeners[i].enabled = true;
		}
	}

	private void ShowLZ(int sort, int lvl)
	{
		// Levels 1 to 7 pick a sprite by appending the level to a prefix chosen by sort. Other
		// levels and unknown sort values hide the badge.
		switch (sort)
		{
		case 3:
			if (lvl > 0 && lvl <= 7)
			{
				mLZ.gameObject.SetActive(true);
				mLZ.SetSprite("lz_hh" + lvl);
			}
			else
			{
				mLZ.gameObject.SetActive(false);
			}
			break;
		case 4:
			if (lvl > 0 && lvl <= 7)
			{
				mLZ.gameObject.SetActive(true);
				mLZ.SetSprite("lz_hhnf" + lvl);
			}
			else
			{
				mLZ.gameObject.SetActive(false);
			}
			break;
		case 2:
			if (lvl > 0 && lvl <= 7)
			{
				mLZ.gameObject.SetActive(true);
				mLZ.SetSprite("lz_nf" + lvl);
			}
			else
			{
				mLZ.gameObject.SetActive(false);
			}
			break;
		case 1:
			if (lvl > 0 && lvl <= 7)
			{
				mLZ.gameObject.SetActive(true);
				mLZ.SetSprite("lz_pt" + lvl);
			}
			else
			{
				mLZ.gameObject.SetActive(false);
			}
			break;
		default:
			mLZ.gameObject.SetActive(false);
			break;
		}
	}

	private void OnHover()
	{
		if (mNameTips == null)
		{
			return;
		}
		mNameTips.mText = mName;
		// The tip width is 20 per character plus 10, so a five-character name gives 110.
		mNameTips.mBGWidth = mName.Length * 20f + 10f;
		mNameTips.mBGHeight = 40f;
		mNameTips.OnHover();
		if (mMouseRotate)
		{
			RotateOnce(45f, 2f);
		}
	}

	private void OnHoverOut()
	{
		if (mNameTips == null)
		{
			return;
		}
		mNameTips.OnHoverOut();
	}

	private void OnTarget()
	{
		if (mCollider != null)
		{
			mCollider.enabled = true;
		}
	}

	public void RotateOnce(float angle, float time)
	{
		GH_AudioControl.instance.Play("friend_down");
		// A call during a running wobble only resets the amplitude and keeps the current phase and
		// period; the sound plays either way.
		if (mEnableRotate)
		{
			mCurrentAngle = angle;
			return;
		}
		mEnableRotate = true;
		mCurrentAngle = angle;
		mRotateTime = time;
		mTimeDelta = 0f;
	}
}
