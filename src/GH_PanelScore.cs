/*
 * Shows one score item for each active target of the current level. Items are recycled between a
 * shown list and a free pool. ReBuild returns every item to the pool, then places one item for
 * each target slot that is not -1. The index used by SetValue, AddValue and the getters follows
 * the order of those filled slots. Each accessor returns false for an index outside the shown
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_PanelScore : MonoBehaviour {
	public tk2dSlicedSprite mBG;
	public tk2dTextMesh mLevelText;
	public Transform mScroePosition;
	
	protected System.Collections.Generic.List<GameObject> mScoreItems = new System.Collections.Generic.List<GameObject>();
	protected System.Collections.Generic.List<GameObject> mScoreItemFree = new System.Collections.Generic.List<GameObject>();
	
	public static GH_PanelScore instance = null;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public void ReBuild()
	{
		ClearValue();
		GameObject obj = null;
		
		GH_GameDropLevelTarget target = GH_GameStageDropDriver.instance.currentLevel.mTarget;
		// The panel is cleared before this check, so a level with no target leaves it empty.
		if(target == null) return;
		
		int count = target.GetTargetCount();
		
		int k = 0;
		float offsetY = 50.0f;
		// Spacing is 50 minus 4 per extra item, and the first item starts high enough to center
		// the column on -130. With 3 items, spacing is 42, the start is -46, and items sit at -46,
		// -130 and -214, since each step is twice the spacing.
		offsetY -= (count - 1) * 4;
		
		float offy = -130.0f + (count - 1) * offsetY;
		
		// There are four fixed target slots. k only counts items that were placed, so empty slots
		// leave no gap.
		for(int i = 0; i < 4; i ++)
		{
			if(target.mTargetID[i] == -1)
			{
				continue;				
			}
			
			// The first pooled item is reused if there is one. Otherwise a new item is made from
			// the template. obj is reset to null at the end of every pass.
			if(obj == null && mScoreItemFree.Count > 0)
			{
				obj = mScoreItemFree[0];
			}
			
			if(obj == null)
			{
				obj = (GameObject) GameObject.Instantiate(GH_CutTemplate_Ref.instance.mScoreItem);
			}
			
			GH_ScoreItem script = null;
			script = obj.GetComponent<GH_ScoreItem>();
			script.SetIcon(target.mTargetID[i]);
			script.SetValue(0);
			script.SetTarget(target.mTargetCount[i]);
			
			mScoreItems.Add(obj);
			
			obj.transform.parent = this.transform;
			obj.transform.localPosition = new Vector3(-18.0f, offy - k * offsetY * 2, -1);
			obj.SetActive(true);
			k++;
			
			if(obj != null) 
			{	
				// Removes the pooled item that was just reused. When the pool was empty, a new
				// item was made and the pool is still empty, so nothing is removed.
				if(mScoreItemFree.Count > 0)
					mScoreItemFree.RemoveAt (0);
			}			
			obj = null;
		}
	}
	
	
	public bool SetValue(int index, int val)
	{
		if(index < 0 || index >= mScoreItems.Count) return false;
		GH_ScoreItem script = null;
		script = mScoreItems[index].GetComponent<GH_ScoreItem>();
		
		script.SetValue(val);
		return true;
	}

	public bool AddValue(int index, int val)
	{
		if(index < 0 || index >= mScoreItems.Count) return false;
		GH_ScoreItem script = null;
		script = mScoreItems[index].GetComponent<GH_ScoreItem>();
		
		script.AddValue(val);
		return true;
	}
	
	public bool GetCurrentValue(int index, ref int val)
	{
		if(index < 0 || index >= mScoreItems.Count) return false;
		GH_ScoreItem script = null;
		script = mScoreItems[index].GetComponent<GH_ScoreItem>();
		val = script.NowVal;
		
		return true;
	}
	
	public bool GetTargetValue(int index, ref int val)
	{
		if(index < 0 || index >= mScoreItems.Count) return false;
		GH_ScoreItem script = null;
		script = mScoreItems[index].GetComponent<GH_ScoreItem>();
		val = script.TargetVal;
		
		return true;
	}	

	/// <summary>
	/// World position of the shown item at index, where the flying numbers land.
	/// </summary>
	public bool GetItemPos(int index, ref Vector2 pos)
	{
		if(index < 0 || index >= mScoreItems.Count) return false;
		pos = mScoreItems[index].transform.position;
		
		return true;
	}

	/// <summary>
	/// True if any shown item with this icon has reached exactly its target. AddValue clamps values
	/// to the target, so that is equivalent to being finished.
	/// </summary>
	public bool GetIsFinish ( int iocnId)
	{
		for(int i = 0 ; i < mScoreItems.Count ; i ++ )
		{
			GH_ScoreItem script = null;
			script = mScoreItems[i].GetComponent<GH_ScoreItem>();
			if( script.GetIconID == iocnId && script.NowVal == script.TargetVal)
			{

				return true;
			}
		}
		return false;
	}
	
	public void ClearValue()
	{
		// Items are hidden and pooled but stay parented to this panel, so ReBuild can reuse them.
		for(int i = 0, max = mScoreItems.Count; i < max; ++i )
		{
			mScoreItemFree.Add(mScoreItems[i]);
	
			mScoreItems[i].SetActive(false);
			
		}	
		mScoreItems.Clear();
	}
}
