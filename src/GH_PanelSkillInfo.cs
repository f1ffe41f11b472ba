/*
 * A single text line that shows either the instruction for a skill item in use (Show) or a short
 * hover description (ShowTips). While the instruction is visible it takes priority, and ShowTips
 * and HideTips only adjust the request counter. mTipsCount counts outstanding tip requests, so the
 * text hides only once all of them are released.
 */
using UnityEngine;

public class GH_PanelSkillInfo : MonoBehaviour {
	public tk2dTextMesh mText = null;
	public static GH_PanelSkillInfo _instance = null;
	protected int mTipsCount = 0;
	protected bool mSkillInfoVisible = false;
	
	void Awake()
	{
		_instance = this;
	}
	
	public void Show(emItemType type)
	{
		mText.gameObject.SetActive(true);
		string val = string.Empty;
		
		// Item types not listed here leave the text empty.
		switch(type)
		{
		case emItemType.it_singletrigger:
			
			val = "请选择想要消除的水果";			
			break;
		case emItemType.it_colonly:
			
            val = "请选择想要触发整列消除的位置";
			break;
		case emItemType.it_clearlayer:
			
            val = "请点击清除所有篮子";
			break;
		case emItemType.it_rowonly:
	
            val = "请选择想要触发整行消除的位置";	
			break;
		case emItemType.it_next:
	
            val = "请选择接下来要丢的水果的颜色";	
			break;
		case emItemType.it_changetype:
			
            val = "将所选水果变成你想要的颜色";
            break;
		}
		mText.Text = val;
		mSkillInfoVisible = true;
	}
	
	public void Hide()
	{
		mText.gameObject.SetActive(false);
		mSkillInfoVisible = false;
	}
	
	public void ShowTips(emItemType type)
	{
		// The counter is incremented even while the instruction is showing, which keeps it
		// balanced with the matching HideTips.
		mTipsCount ++;
		if(mSkillInfoVisible)
		{
			return;
		}
		
		mText.gameObject.SetActive(true);
		string val = string.Empty;
		switch(type)
		{
		case emItemType.it_singletrigger:
            val = "直接消除一个水果";
			break;
		case emItemType.it_colonly:
            val = "消除指定列的所有水果";  
			break;
		case emItemType.it_clearlayer:
            val = "消除场上所有篮子";			
			break;
		case emItemType.it_rowonly:
            val = "消除指定横排的所有水果";
			break;
		case emItemType.it_next:
            val = "改变要丢水果的颜色";
			break;
		case emItemType.it_changetype:
            val = "改变场上已有水果的颜色";
			break;
		}
		
		mText.Text = val;
	}
	
	public void HideTips()
	{
		mTipsCount --;
		if(mSkillInfoVisible)
		{
			return;
		}
		// With two overlapping ShowTips calls and one HideTips, the count is 1 and the text stays
		// visible.
		if(mTipsCount <= 0)
		{
			mText.gameObject.SetActive(false);
		}
	}
}
