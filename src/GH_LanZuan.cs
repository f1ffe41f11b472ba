// Blue-diamond panel ("_PanelLanZuan"): the VIP gift packs, their claim states and the open/renew button.
using UnityEngine;

public class GH_LanZuan : MonoBehaviour
{
	public EasyFontTextMesh		mHaoHuaText;
	public EasyFontTextMesh		mNianFeiText;
	public EasyFontTextMesh		mXinShouText;
	public EasyFontTextMesh		mChengZhangText;
	public EasyFontTextMesh[]	mMeiRiText = new EasyFontTextMesh[7];
	public GameObject[]			mLvlBG = new GameObject[7];
	public GH_ButtonState		mButton_ApplyAll;
	public GH_ButtonState		mButton_VipNew;
	public GH_ButtonState		mButton_ChengZhang;
	public tk2dSprite			mKaiTongButton;

	protected string GetLiBaoText(int buyToken, int buyItemCount)
	{
		return buyToken + "金豆 + " + buyItemCount + "个道具";
	}

	/// <summary>
	/// Luxury members' daily pack; dimmed for others.
	/// </summary>
	public void SetHaoHuaLiBaoInfo(int isVipLuxury, int buyToken, int buyItemCount)
	{
		mHaoHuaText.Text = GetLiBaoText(buyToken, buyItemCount);
		mHaoHuaText.SetColor(isVipLuxury > 0 ? Color.white : Color.grey);
	}

	/// <summary>
	/// Yearly members' daily pack; dimmed for others.
	/// </summary>
	public void SetNianFeiLiBaoInfo(int isVipYear, int buyToken, int buyItemCount)
	{
		mNianFeiText.Text = GetLiBaoText(buyToken, buyItemCount);
		mNianFeiText.SetColor(isVipYear > 0 ? Color.white : Color.grey);
	}

	/// <summary>
	/// The one-off newbie pack; its button is off once claimed (buyFlag above 0).
	/// </summary>
	public void SetXinShouLiBaoInfo(int buyToken, int buyItemCount, int buyFlag)
	{
		mXinShouText.Text = GetLiBaoText(buyToken, buyItemCount);
		mButton_VipNew.SetEnable(buyFlag <= 0);
	}

	/// <summary>
	/// The growth pack of the given stage; its button is off once claimed (awardFlag above 0).
	/// </summary>
	public void SetChengZhangLiBaoInfo(int stage, int buyToken, int buyItemCount, int awardFlag)
	{
		mChengZhangText.Text = GetLiBaoText(buyToken, buyItemCount);
		mButton_ChengZhang.SetEnable(awardFlag <= 0);
	}

	/// <summary>
	/// The daily pack of blue-diamond level index + 1.
	/// </summary>
	public void SetMeiRiLiBaoInfo(int index, int buyToken, int buyItemCount)
	{
		mMeiRiText[index].Text = GetLiBaoText(buyToken, buyItemCount);
	}

	/// <summary>
	/// Marks the daily pack row of the player's blue-diamond level (1 to 7).
	/// </summary>
	public void ShowLvlBG(int vipLv)
	{
		for (int i = 0, imax = mLvlBG.Length; i < imax; ++i)
		{
			mLvlBG[i].SetActive(i == vipLv - 1);
		}
	}

	public void SetApplyAllButtonState(bool enable)
	{
		mButton_ApplyAll.SetEnable(enable);
	}

	public void SetVipIconStatus(int isVip)
	{
		//0未开通、1开通
		if (isVip > 0)
		{
			mKaiTongButton.SetSprite("lz_xufei");
		}
		else
		{
			mKaiTongButton.SetSprite("lz_kaitong");
		}
	}

	/// <summary>
	/// Claims today's packs; the reply's operate type 1.
	/// </summary>
	void OnClickApplyAll()
	{
		Net_Post.OnRequestVipInfo(2, 1);
	}

	/// <summary>
	/// Claims the newbie pack; the reply's operate type 2.
	/// </summary>
	void OnClickVipNew()
	{
		Net_Post.OnRequestVipInfo(2, 2);
	}

	/// <summary>
	/// Claims the growth pack; the reply's operate type 3.
	/// </summary>
	void OnClickChengZhang()
	{
		Net_Post.OnRequestVipInfo(2, 3);
	}

	void OnClickKaiTong()
	{
		PF_Window.OpenWd_vipBox();
	}

	void OnClickClose()
	{
		GH_UIManager.Hide("_PanelLanZuan");
	}
}
