/*
 * Keeps one row of selectable items in a focus-driven menu and moves a single focus between them.
 * Directional input arrives through the OnDown and OnPressed methods. Each calls a caller-supplied
 * delegate when one is set, and otherwise steps focus with PreItem or NextItem, which wrap past
 * either end and skip items whose mEnableFlag is false. mActiveItem and mItemIndex hold the
 * focused item and its slot. OnActive resets them to the first enabled item and OnDeactive clears
 * them, and each change calls OnMiDefocus on the old item before OnMiFocus on the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GH_MiControlArea : MonoBehaviour
{
	public delegate void InputDelegate();
	
	public InputDelegate mOnDownLeft;
	public InputDelegate mOnDownRight;
	public InputDelegate mOnPressedLeft;
	public InputDelegate mOnPressedRight;
	public InputDelegate mOnConfirm;
	
	/// <summary>
	/// When true, the area counts as non-empty while enabled even with no enabled items. Activating
	/// it hides the manager's cursor and deactivating it shows the cursor again.
	/// </summary>
	public bool mCustomInput = false;
	
	public bool mEnableFlag = true;
	
	public GameObject mAreaRect;
	public GH_MiControlItem mActiveItem = null;
	/// <summary>
	/// -1 means nothing is focused; the step methods move from this value, so NextItem from -1
	/// starts scanning at slot 0.
	/// </summary>
	public int mItemIndex = -1;
	
	public List<GH_MiControlItem> mListControlItems = new List<GH_MiControlItem>();
	
	public void Show(bool flag)
	{
		if(mAreaRect != null)
		{
			mAreaRect.SetActive(flag);	
		}
	}
	
	public void OnPressedRight()
	{
		if(mOnPressedRight != null) mOnPressedRight();
		else NextItem();
	}
	public void OnPressedLeft()
	{
		if(mOnPressedLeft != null) mOnPressedLeft();
		else PreItem();
	}
	public void OnDownRight()
	{
		if(mOnDownRight != null) mOnDownRight();
		else NextItem();
	}
	public void OnDownLeft()
	{
		if(mOnDownLeft != null) mOnDownLeft();
		else PreItem();
	}
	public void OnConfirm()
	{
		if(mOnConfirm != null)
		{
			mOnConfirm();
			return;
		}
		// Without a delegate, confirming calls OnMiClick on the focused item, then forwards the
		// tk2dUIItem click message if that component is present.
		if(mActiveItem == null) return;
		
		tk2dUIItem item = null;
		item = mActiveItem.GetComponent<tk2dUIItem>();
		
		GH_MiControlItem miItem = null;
		miItem = mActiveItem.GetComponent<GH_MiControlItem>();
		miItem.OnMiClick();
		
		if(item != null) item.DoSendMessage(item.SendMessageOnClickMethodName);
		
	}
	
	/// <summary>
	/// 使area下所有item enable/disable
	/// </summary>
	public void EnableAllItem(bool able)
	{
		for(int i = 0, n = mListControlItems.Count; i < n; i ++)
		{
			mListControlItems[i].mEnableFlag = able;
		}
	}
	
	/// <summary>
	/// 是否为空区，即所有item都not enabled，则返回true
	/// </summary>
	public bool IsEmptyArea()
	{
		if(mCustomInput && mEnableFlag) return false;
		
		for(int i = 0, n = mListControlItems.Count; i < n; i ++)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				return false;
			}
		}
		return true;
	}
	
	public GH_MiControlItem PreItem()
	{
		if(mListControlItems == null || mListControlItems.Count == 0) return null;
		
		mItemIndex --;
		
		if(mItemIndex < 0) mItemIndex = mListControlItems.Count - 1;
		
		// Example: three items with only slot 1 enabled and focus on 1; the index moves to 0, this
		// loop finds slot 0 disabled, and the loop below scans 2 and then 1, refocusing slot 1.
		for(int i = mItemIndex; i >= 0; i --)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				if(mActiveItem != null) mActiveItem.OnMiDefocus();
				mActiveItem = mListControlItems[i];
				mActiveItem.OnMiFocus();
				mItemIndex = i;
				return mActiveItem;
			}
		}
		
		for(int i = mListControlItems.Count - 1; i > mItemIndex; i --)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				if(mActiveItem != null) mActiveItem.OnMiDefocus();
				mActiveItem = mListControlItems[i];
				mActiveItem.OnMiFocus();
				mItemIndex = i;
				return mActiveItem;
			}
		}
		// Reached when no item is enabled; the old item keeps focus, but mItemIndex keeps the
		// stepped value.
		return null;
	}
	public GH_MiControlItem NextItem()
	{
		if(mListControlItems == null || mListControlItems.Count == 0) return null;
		
		mItemIndex ++;
		
		if(mItemIndex >= mListControlItems.Count) mItemIndex = 0;
		
		for(int i = mItemIndex; i < mListControlItems.Count; i ++)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				if(mActiveItem != null) mActiveItem.OnMiDefocus();
				mActiveItem = mListControlItems[i];
				mActiveItem.OnMiFocus();
				mItemIndex = i;
				return mActiveItem;
			}
		}

		for(int i = 0; i < mItemIndex; i ++)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				if(mActiveItem != null) mActiveItem.OnMiDefocus();
				mActiveItem = mListControlItems[i];
				mActiveItem.OnMiFocus();
				mItemIndex = i;
				return mActiveItem;
			}
		}
		return null;
	}
	
	public void OnActive()
	{
		if(mListControlItems == null) return;
		
		if(mActiveItem != null) mActiveItem.OnMiDefocus();
		mActiveItem = null;
		mItemIndex = -1;
		
		for(int i = 0, n = mListControlItems.Count; i < n; i ++)
		{
			if(mListControlItems[i].mEnableFlag)
			{
				if(mActiveItem != null) mActiveItem.OnMiDefocus();
				
				mActiveItem = mListControlItems[i];
				mActiveItem.OnMiFocus();
				mItemIndex = i;
				break;
			}
		}
		
		Show(true);
		
		if (mCustomInput)
		{
			GH_MiControlManager._instance.mCursor.gameObject.SetActive(false);
		}
	}
	public void OnDeactive()
	{
		if(mActiveItem != null) mActiveItem.OnMiDefocus();
		mActiveItem = null;
		mItemIndex = -1;
		
		Show(false);
		
		if (mCustomInput)
		{
			GH_MiControlManager._instance.mCursor.gameObject.SetActive(true);
		}
	}
}
