using UnityEngine;

//类说明：登陆奖励列表界面的条目
public class GH_LoginRewardItem : MonoBehaviour
{
	public GH_PanelLoginReward mPanel;			//登陆奖励列表
	public tk2dSprite mBG;						//背景
	public tk2dSprite mItemFlag;				//奖励标签
	public tk2dSprite mItemIcon;				//奖励图片
	public EasyFontTextMesh timesNum;			//连续登陆天数
	public tk2dTextMesh mLabel;					
	public int mType = -1;						//登陆奖励类型
	/// <summary>
	/// Text colour used when an item is claimable, or when colour change is off.
	/// </summary>
	protected Color mColor = new Color (101.0f/255.0f, 38.0f/255.0f, 6.0f/255.0f, 1.0f);		//文字背景色调	
	
	void Start ()
	{	
	}	
	
	//根据GH_PanelLoginReward.mItems的数据更新当前条目信息
	public void SetInfo (GH_LoginItemInfo info, bool changColor)
	{
		// Items are greyed only when changColor is true and the item cannot be claimed.
		if (changColor)
		{
			//==========可以领取==========
			if (info.mEnable)
			{
				//图标、文字颜色变化
				mBG.color = Color.white;
				mItemIcon.color = Color.white;
				timesNum.SetColor (mColor);
				mLabel.SetColor (mColor);			
			}
			//==============不能领取========
			else
			{
				//图标、文字颜色变化
				mBG.color = Color.gray;
				mItemIcon.color = Color.gray;
				timesNum.SetColor (Color.gray);
				mLabel.SetColor (Color.gray);
			}			
		}
		//==========不反色=============
		else
		{
			//图标、文字颜色变化
			mBG.color = Color.white;
			mItemIcon.color = Color.white;
			timesNum.SetColor (mColor);
			mLabel.SetColor (mColor);				
		}		

		//设置标签信息
		collider.enabled = info.mEnable;
		mItemFlag.gameObject.SetActive (info.mShowFlag);
		mItemIcon.gameObject.SetActive (info.mShowIcon);
		
		//设置图片信息
		switch(info.mItemID)
		{
		// Any other item id keeps the current sprite.
		case 1: 
			mItemIcon.SetSprite("buy_coin2");					
			break;			
		case 2: 
			mItemIcon.SetSprite("icon_token");					
			break;
		case 3:
			mItemIcon.SetSprite("icon_life");					
			break;
		}
		
		//设置登陆天数
		if (info.mCount > 0)
		{
			timesNum.Text = "x " + info.mCount;
		}
	}
	
	//点击当前条目
	void OnClick ()
	{
		// mType stays -1 until it is assigned, which disables the click.
		if (mType < 0 || mPanel == null)
		{
			return;	
		}	
		//调用登陆奖励列表显示界面的类方法
		mPanel.OnClick (mType);
	}		
}

//类说明：登陆天数、是否显示标签等结构
public class GH_LoginItemInfo
{
	public int mItemID;			//道具ID
	public int mCount;			//登陆天数
	public bool mEnable;		//是否可以领取
	public bool mChangeColor;	//是否改变文字颜色
	public bool mShowFlag;		//是否显示“已领取”标签
	public bool mShowIcon = true;	
}

//类说明：登陆奖励显示界面
public class GH_PanelLoginReward : MonoBehaviour 
{
	public EasyFontTextMesh dayNum;		//玩家登陆天数
	public GH_LoginRewardItem[] mItems;	//玩家领取奖励列表

	void Update ()
	{	
	}	
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick (int type)
	{
		// With server simulation on, the request goes through Mobile_Post instead of Net_Post.
		// Both receive 2, and type is not used.
		if (GH_Application.mEnableServerSimulate)
		{
			Mobile_Post.OnLoginReward (2);
		}
		else
		{
			Net_Post.OnLoginReward (2);
		}
	}
	
	/// <summary>
	/// Sets the item info.设置选中的道具信息
	/// </summary>
	public void SetItemInfo (int index, GH_LoginItemInfo info)
	{
		// An index outside mItems is ignored.
		if (index < 0 || index >= mItems.Length)
		{
			return;
		}
		mItems[index].SetInfo (info, info.mChangeColor);
		
	}
	
	/// <summary>
	/// Sets the num.设置玩家登陆天数
	/// </summary>
	/// <param name='num'>Number.</param>
	public void SetNum (int num)
	{
		dayNum.Text = string.Empty + num;
	}	
	
	//关闭登陆奖励界面
	void OnClickClose ()
	{
		GH_UIManager.Hide("_PanelLoginReward");
	}
}
