/*
 * Controls the level map, which holds one GH_LevelItemDefine per level. The public methods count
 * levels from 1, while mItems and mItemsRoot count from 0. Several methods scroll the map so that
 * a chosen level sits near the left anchor, clamped to the map bounds. A marker, mTweener, moves
 * one level per step: MoveToLevel starts the first step, and OnMoveEnd advances mCurrentIndex and
 * either chains the next step or, on arrival, unlocks levels up to it, plays an effect and a
 * sound, and enters the level.
 */
using System.Collections.Generic;
using UnityEngine;

public class GH_DragMap : MonoBehaviour
{
	/// <summary>
	/// Awake assigns the most recently awakened map here for static access.
	/// </summary>
	public static GH_DragMap instance;
	public static bool mFriendRankForMap = false;

	public Camera mCamera;
	public tk2dUIScrollbar mScrollbar;
	public List<GH_LevelItemDefine> mItems;
	public GameObject[] mItemsRoot;
	public GH_TweenPosition mTweener;
	public GameObject mEnterLight;
	public ParticleSystem mActiveLevelEffect;
	public GameObject mMapLeftPoint;
	public GameObject mMapRightPoint;
	public MapPortrait mMineHead;
	public bool mDragFlag;
	protected bool mEnableSlide;
	protected float mDragTime;
	protected float mSlideParam;
	protected bool mSlideFlag;
	protected float mSlideTimeDelta;
	public Vector2 mMapSize = default(Vector2);
	protected int mCurrentIndex = 1;
	protected int mTargetIndex = 1;
	protected Vector2 mLastPos = Vector2.zero;
	protected Vector3 mStartPos = Vector3.zero;
	protected Vector3 mEndPos = Vector3.zero;

	private void Awake()
	{
		instance = this;
	}

	public void ResetMapPos()
	{
		Vector3 pos = transform.position;
		// Target x is the negated sum of the left anchor's absolute x and the first level's local
		// x, clamped between the left anchor and minus (map width minus right anchor x). For
		// example, with anchors at -400 and 400, a level at x 300 and a map width of 3000, x is
		// -700, which lies inside [-2600, -400].
		pos.x = -(Mathf.Abs(mMapLeftPoint.transform.position.x) + mItemsRoot[0].transform.localPosition.x);
		if (pos.x >= mMapLeftPoint.transform.position.x)
		{
			pos.x = mMapLeftPoint.transform.position.x;
		}
		else if (pos.x <= -(mMapSize.x - mMapRightPoint.transform.position.x))
		{
			pos.x = -(mMapSize.x - mMapRightPoint.transform.position.x);
		}
		transform.position = pos;
	}

	public void UpdateLevelStar()
	{
		Dictionary<int, GH_LocalLevelData> levels = GH_LocalPlayer.Instance().mLocalLevel.mMapLocalLevel;
		GH_LocalLevelData level = null;
		foreach (KeyValuePair<int, GH_LocalLevelData> pair in levels)
		{
			level = pair.Value;
			if (level.mID < GH_LocalPlayer.Instance().maxLevelID)
			{
				SetStarCount(level.mID, level.starCount);
			}
		}
	}

	public void FocusLevel(int index)
	{
		for (int i = 0; i < mItems.Count; i++)
		{
			// Only the item at index-1 moves the map, using the same clamping as ResetMapPos.
			if (i == index - 1)
			{
				Vector3 pos = transform.position;
				pos.x = -(Mathf.Abs(mMapLeftPoint.transform.position.x) + mItemsRoot[i].transform.localPosition.x);
				if (pos.x >= mMapLeftPoint.transform.position.x)
				{
					pos.x = mMapLeftPoint.transform.position.x;
				}
				else if (pos.x <= -(mMapSize.x - mMapRightPoint.transform.position.x))
				{
					pos.x = -(mMapSize.x - mMapRightPoint.transform.position.x);
				}
				transform.position = pos;
			}
		}
	}

	public int EnableLevelEnter(int index, bool toCenter = false)
	{
		int lastEnabled = -1;
		mEnterLight.SetActive(true);
		for (int i = 0; i < mItems.Count; i++)
		{
			// Items before index become enterable, and the enter light ends on the last of them.
			// The return value is index-1 capped at the item count minus one, or -1 when index is
			// 0 or less.
			if (i < index)
			{
				mItems[i].EnableEnter(true);
				Vector3 pos = mItems[i].transform.position;
				pos.z -= 0.5f;
				mEnterLight.transform.position = pos;
				if (i == index - 1 && GH_Application.mEnableNet && toCenter)
				{
					pos = transform.position;
					pos.x = -(Mathf.Abs(mMapLeftPoint.transform.position.x) + mItemsRoot[i].transform.localPosition.x);
					if (pos.x >= mMapLeftPoint.transform.position.x)
					{
						pos.x = mMapLeftPoint.transform.position.x;
					}
					else if (pos.x <= -(mMapSize.x - mMapRightPoint.transform.position.x))
					{
						pos.x = -(mMapSize.x - mMapRightPoint.transform.position.x);
					}
					transform.position = pos;
				}
				lastEnabled = i;
			}
			else
			{
				mItems[i].EnableEnter(false);
			}
		}
		return lastEnabled;
	}

	public void EnableLevelEnterAll()
	{
		mEnterLight.SetActive(true);
		for (int i = 0; i < mItems.Count; i++)
		{
			mItems[i].EnableEnter(true);
			Vector3 pos = mItems[i].transform.position;
			pos.z -= 0.5f;
			mEnterLight.transform.position = pos;
		}
	}

	public void SetStarCount(int index, int count)
	{
		mItems[index - 1].SetItemStar(count);
	}

	public void SetToLevel(int index)
	{
		if (index < 1)
		{
			return;
		}
		mCurrentIndex = index;
		mTargetIndex = index;
		Vector3 pos = mItemsRoot[mCurrentIndex - 1].transform.position;
		pos.z = -5f;
		mTweener.transform.position = pos;
	}

	public void MoveToLevel(int index)
	{
		// The call is ignored unless the target moves forward and the marker is not already at the
		// last root, and the target is capped at the root count. Each tween runs from root
		// mCurrentIndex-1 to the next root, offset by 500 in x and -5 in z.
		if (index <= mTargetIndex || mCurrentIndex >= mItemsRoot.Length)
		{
			return;
		}
		mTargetIndex = index;
		if (mTargetIndex > mItemsRoot.Length)
		{
			mTargetIndex = mItemsRoot.Length;
		}
		mTweener.from = mItemsRoot[mCurrentIndex - 1].transform.localPosition + new Vector3(500f, 0f, -5f);
		mTweener.to = mItemsRoot[mCurrentIndex].transform.localPosition + new Vector3(500f, 0f, -5f);
		mTweener.Reset();
		mTweener.enabled = true;
		mTweener.Play(true);
	}

	public void OnMoveEnd()
	{
		mCurrentIndex++;
		Vector3 pos;
		// While the marker is short of the target, the next step is chained. On arrival,
		// DoEnterLevel runs one second later and enters the level only if the loaded scene is
		// enterMap.
		if (mCurrentIndex < mTargetIndex)
		{
			pos = mItemsRoot[mCurrentIndex - 1].transform.localPosition;
			pos.z = 0f;
			mTweener.from = pos + new Vector3(500f, 0f, -5f);
			pos = mItemsRoot[mCurrentIndex].transform.localPosition;
			pos.z = 0f;
			mTweener.to = pos + new Vector3(500f, 0f, -5f);
			mTweener.Reset();
			mTweener.enabled = true;
			mTweener.Play(true);
		}
		else
		{
			EnableLevelEnter(mCurrentIndex, false);
			pos = mItemsRoot[mCurrentIndex - 1].transform.position;
			pos.z -= 5f;
			mActiveLevelEffect.transform.position = pos;
			mActiveLevelEffect.Play();
			GH_AudioControl.instance.Play("bubble_exc_7_vo");
			Invoke("DoEnterLevel", 1f);
		}
	}

	private void DoEnterLevel()
	{
		if (Application.loadedLevelName.Equals("enterMap"))
		{
			EnterLevel(mCurrentIndex);
		}
	}

	public bool AddLevelEnter(int id, int bigLevelID)
	{
		return true;
	}

	public void SetLock(int index, bool lockFlag)
	{
		mItems[index - 1].SetLock(lockFlag);
	}

	public void EnterLevel(int index)
	{
		if (index < 1 || index > mItems.Count)
		{
			return;
		}
		mItems[index - 1].OnClick();
	}

	public void SetMineInfo(int lzType, int lzLvl, string playerName, string url, string name)
	{
		mMineHead.SetPortrait(lzType, lzLvl, playerName, url, name);
	}
}
