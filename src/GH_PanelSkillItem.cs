/*
 * Drives the skill-item bar: buttons, count labels and bump highlights for items 8000 to 8005,
 * where the array index is the id minus 8000. PlayAssignBumpEffect gathers show codes from the
 * current level's unfinished targets into mArrShowEffect. AddPlayAssign then maps each code to
 * item ids and turns on their bump effects, passing every gathered code as tips. The codes are
 * cleared when the panel is disabled.
 */
using UnityEngine;

public class GH_PanelSkillItem : MonoBehaviour {
	public EasyFontTextMesh[] mItemCount;
	public GH_DropSkillClick[] mSkillButton;
	public GH_BumpEffect[] mBumpEffect;
    public GH_BumpEffectMsg effectmsg;
    private System.Collections.Generic.Dictionary<int, int> mArrShowEffect = new System.Collections.Generic.Dictionary<int,int>();
	public static GH_PanelSkillItem instance = null;
	
	
	void Awake()
	{
		instance = this;
	}

	public void SetItemEnable(int itemId, bool able)
	{
		// Ids outside 8000 to 8005 are ignored.
		switch(itemId)
		{
		case 8000:
			mSkillButton[0].SetEnable(able);
			break;
		case 8001:
			mSkillButton[1].SetEnable(able);
			break;
		case 8002:
			mSkillButton[2].SetEnable(able);
			break;
		case 8003:
			mSkillButton[3].SetEnable(able);
			break;
		case 8004:
			mSkillButton[4].SetEnable(able);
			break;
		case 8005:
			mSkillButton[5].SetEnable(able);
			break;
		}
	}
	public void EnableAllItem(bool able)
	{
		for(int i = 0, max = mSkillButton.Length; i < max; i ++)
		{
			mSkillButton[i].SetEnable(able);
		}
	}
	
	public void UpdateItemCount()
	{
		GH_LocalPlayer localPlayer = GH_LocalPlayer.Instance();
		// Only ids present in the player's item map are updated. A count of zero shows "+" as the
		// label. Labels for missing ids keep their old text.
		foreach(var kvp in localPlayer.mMapItemCount)
		{
			switch(kvp.Key)
			{
			case 8000:
				if(kvp.Value != 0)
				{
					mItemCount[0].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[0].Text = "+";
				}
				break;
			case 8001:
				if(kvp.Value != 0)
				{
					mItemCount[1].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[1].Text = "+";
				}			
				break;
			case 8002:
				if(kvp.Value != 0)
				{
					mItemCount[2].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[2].Text = "+";
				}	
				break;
			case 8003:
				if(kvp.Value != 0)
				{
					mItemCount[3].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[3].Text = "+";
				}
				break;
			case 8004:
				if(kvp.Value != 0)
				{
					mItemCount[4].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[4].Text = "+";
				}
				break;
			case 8005:
				if(kvp.Value != 0)
				{
					mItemCount[5].Text = "" + kvp.Value;
				}
				else
				{
					mItemCount[5].Text = "+";
				}
				break;
			}
		}
	}
	
	public void PlayBumpEffect(bool flag)
	{
		for(int i = 0, max = mBumpEffect.Length; i < max; i ++)
		{
			mBumpEffect[i].enableEffect = flag;
		}
	}

	public void  PlayAssignBumpEffect()
	{
		GH_GameDropLevelTarget gls = GH_GameStageDropDriver.instance.currentLevel.mTarget;
		if(gls != null)
		{
			int[] ids = gls.mTargetID;
			for(int i = 0; i < ids.Length; ++i)
			{
				GH_ObjDefine localOBJDefine = null;
				// Targets without a definition are skipped, and finished targets add no code.
				// mAssignShow is parsed with Int32.Parse, which throws on text that is not a
				// number.
				if(GH_ObjDefineManager.instance.Get(ids[i], ref localOBJDefine))
				{	
					bool isFinish = GH_PanelScore.instance.GetIsFinish(ids[i]);
					if(!isFinish)
						AddPlayAssignEffect(System.Int32.Parse(localOBJDefine.mAssignShow));
				}
			}
		}
		// This runs even when the level has no target, using any codes already gathered, because
		// the set is not cleared here.
		AddPlayAssign();
	}
	
	public void AddPlayAssignEffect( int ArrShowEffect)
	{
		// The dictionary is used as a set of codes. Adding a code twice leaves a single entry.
		mArrShowEffect[ArrShowEffect] = ArrShowEffect ;
	}
	
	public void ClearPlayAssignEffect( int ArrShowEffect)
	{
		if(mArrShowEffect.ContainsKey(ArrShowEffect))
			mArrShowEffect.Remove(ArrShowEffect);
	}
	
	public void AddPlayAssign()
	{
		System.Collections.Generic.List<int> fruitsArrShow = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> tips = new System.Collections.Generic.List<int>();
		
		foreach(var index  in mArrShowEffect)
		{
			
			// Every gathered code goes into tips, including codes that map to no item.
			tips.Add(index.Key);
			switch(index.Key)
			{
			
                    
			case 1:
				fruitsArrShow.Add(8004);
				fruitsArrShow.Add(8005);
				fruitsArrShow.Add(8000);
				break;
			case 2:
				fruitsArrShow.Add(8000);
				break;
			case 3:
				fruitsArrShow.Add(8001);
				break;
			case 4:
				fruitsArrShow.Add(8004);
				fruitsArrShow.Add(8005);
				break;
			case 5:
				fruitsArrShow.Add(8004);
				fruitsArrShow.Add(8005);
				break;
			case 6:
				// Code 6 highlights only 8000 when any level target is 9031. Otherwise it
				// highlights 8003 and 8000.
				bool isStopTime = false;
				for(int i = 0; i<GH_GameStageDropDriver.instance.currentLevel.mTarget.mTargetID.Length; i++)
				{
					if(GH_GameStageDropDriver.instance.currentLevel.mTarget.mTargetID[i] == 9031)
					{
						isStopTime = true;
						break;
					}
				}
				if(isStopTime)
				{
					fruitsArrShow.Add(8000);
				}
				else
				{
					fruitsArrShow.Add(8003);
					fruitsArrShow.Add(8000);
				}
				break;
			}
		}
		
		// An item id can appear more than once, which turns its effect on and repeats ShowText
		// with the same list. Nothing here turns effects off; PlayBumpEffect(false) does that for
		// all of them.
		for(int i = 0, iMax = fruitsArrShow.Count;i < iMax ; i ++ )
		{
		
			for(int j = 0, max = mBumpEffect.Length; j < max; j ++)
			{
				if(mBumpEffect[j].itemId == fruitsArrShow[i])
				{
					mBumpEffect[j].enableEffect = true;	
					mBumpEffect[j].ShowText(tips);
				}
			}		
		}
		
	}
	
	public void CancelAll()
	{
		for(int i = 0, max = mSkillButton.Length; i < max; i ++)
		{
			// This cancels the skill on every button and resets its cancel state. TurnButtonCancel
			// below only resets the cancel state.
			mSkillButton[i].DoSkillCancel();
			mSkillButton[i].TurnCancel(false);
		}
	}
	
	public void TurnButtonCancel()
	{
		for(int i = 0, max = mSkillButton.Length; i < max; i ++)
		{
			mSkillButton[i].TurnCancel(false);
		}
	}
	
	void OnDisable()
	{
		mArrShowEffect.Clear();
	}
}
