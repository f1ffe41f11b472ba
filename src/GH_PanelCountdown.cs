/*
 * Counts a level down in minutes and seconds and walks a chain of notice nodes that launch pooled
 * progress markers. AddNode calls must come before Reset, which reads the first node to set the
 * lead time and lengthens the total by it. Nothing runs while mPause is set. Leftover time carries
 * from node to node, so each node's time counts from the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_PanelCountdown : MonoBehaviour {
	public int mLevelParam;
	protected float mTimeLast = 0;
	protected float mTime = 100;
	protected float mTimeTotal = 100;
	protected int mTimeINT = 0;
	protected tk2dTextMesh mText;
	protected float mTimeSplash;
	protected GH_GameObjectAllocater mProgressNodeAllocater;
	protected int mLuanchIndex = 0;//起飞通知节点索引
	protected bool mEnablePrenotice = false;
	protected float mNoticeDelta;
	public bool mPause = true;
	public float mPreNoticeTime = 5;
	protected List<GH_NoticeNode> mNoticeNode = new List<GH_NoticeNode>();

	public static GH_PanelCountdown instance = null;


	// Use this for initialization
	void Awake() {
		mText = gameObject.GetComponentInChildren<tk2dTextMesh>();
		instance = this;
	}

	void Update() {
		if (mPause)
			return;

		mNoticeDelta += Time.deltaTime;

		if (mEnablePrenotice) {
			if (mNoticeNode.Count == 0) {
				mEnablePrenotice = false;
			} else {
				// Node id 0 only spends its time, id -1 ends the notices, and any other id
				// launches a marker. The index wraps to 0 after the last node.
				GH_NoticeNode node = mNoticeNode[mLuanchIndex];
				if (mNoticeDelta >= node.mTime) {
					mNoticeDelta -= node.mTime;

					//该节点已经完毕
					if (node.mID == -1) {
						mEnablePrenotice = false;
					} else {
						//根据是否是节点0来决定是否播特效
						if (node.mID != 0) {
							LuanchNode();
						}

						//递增索引
						if (++mLuanchIndex >= mNoticeNode.Count) {
							mLuanchIndex = 0;
						}
					}
				}
			}
		}

		// Notice nodes keep running after the clock reaches zero; only the clock stops.
		if (mTime <= 0)
			return;

		if (mTimeINT != (int)mTime) {
			mTimeINT = (int)mTime;
			// Seconds are not zero-padded, so 65 shows as 1:5. The text changes only when the
			// whole-second value changes.
			mText.Text = "" + (mTimeINT / 60) + ":" + (mTimeINT % 60);

		}

		mTimeLast += Time.deltaTime;
		mTime = mTimeTotal - mTimeLast;
	}

	public void Reset(float timeTotal) {
		mTimeTotal = timeTotal + GetPreTime();
		mTime = mTimeTotal;
		mTimeLast = 0;
		mTimeINT = 0;
		mLuanchIndex = 0;
		mTimeSplash = 0;

		if (mNoticeNode.Count > 0) {
			// The first node fires mPreNoticeTime early. Time 12 with lead 5 starts delta at 5, so
			// it fires after 7 seconds; time 2 starts delta at 2, so it fires on the first update.
			if (mNoticeNode[0].mTime < mPreNoticeTime) {
				mNoticeDelta = mNoticeNode[0].mTime;
			} else {
				mNoticeDelta = mPreNoticeTime;
			}

			mEnablePrenotice = true;

		} else {
			mEnablePrenotice = false;
		}
	}

	public void ClearNode() {
		mNoticeNode.Clear();
	}

	public void AddNode(int id, float time) {
		mNoticeNode.Add(new GH_NoticeNode(id, time));
	}

	public float GetPreTime() {
		if (mNoticeNode.Count == 0)
			return 0;

		// Example: lead 5 and a first node at 2 give 3 extra seconds, which Reset adds to the
		// total.
		if (mNoticeNode[0].mTime < mPreNoticeTime) {
			return mPreNoticeTime - mNoticeNode[0].mTime;
		}

		return 0;
	}

	public bool LuanchNode() {
		// The allocator is fetched once and cached. False means there is no allocator or no free
		// instance.
		if (null == mProgressNodeAllocater) {
			if (false == GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.ProgressNode, ref mProgressNodeAllocater))
				return false;
		}

		//获取一个空闲实例
		GameObject obj = null;
		if (mProgressNodeAllocater.GetFree(ref obj) == false) {
			return false;
		}

		tk2dSprite spr = null;
		spr = obj.GetComponent<tk2dSprite>();
		Color c = spr.color;
		c.a = 0;
		spr.color = c;

		GH_Tweener[] tweener = obj.GetComponents<GH_Tweener>();
		for (int i = 0, imax = tweener.Length; i < imax; ++i) {
			tweener[i].enabled = true;
			tweener[i].Reset();
			tweener[i].Play();
		}

		obj.SetActive(true);

		return true;
	}

	public float time { get { return mTime; } }
	public float timeTotal { get { return mTimeTotal; } }

}
