// The map's status bar: the player's lives, tokens and stars, and the stars of each chapter.
using System.Collections.Generic;
using UnityEngine;

public class GH_GamePanelEnter : MonoBehaviour
{
	protected static GH_GamePanelEnter mInstance = null;

	public EasyFontTextMesh	mLifeText;
	public EasyFontTextMesh	mTokenText;
	public EasyFontTextMesh	mStarText;
	public GameObject		mLifeGetEffect;

	void Awake()
	{
		mInstance = this;
	}

	void Start()
	{
		UpdateText();
	}

	public static GH_GamePanelEnter Instance()
	{
		return mInstance;
	}

	/// <summary>
	/// Shown as life over the current max life, which GH_LifeEX lowers when the life box runs out.
	/// </summary>
	public int Life
	{
		set
		{
			mLifeText.Text = value + "/" + GH_DropScoreInfo.mMaxLife;
		}
	}

	public void UpdateText()
	{
		GH_LocalPlayer local = GH_LocalPlayer.Instance();
		Life = local.GetProperty(emPP.pp_life);
		SetTokenText(local.GetProperty(emPP.pp_daibi));
		mStarText.Text = local.GetProperty(emPP.pp_totalstar).ToString();
	}

	public void SetTokenText(int count)
	{
		mTokenText.Text = count.ToString();
	}

	/// <summary>
	/// Replays every tweener on the effect object, as GH_ScoreItem does for its finished flag.
	/// </summary>
	public void ShowLifeGetEffect()
	{
		mLifeGetEffect.SetActive(true);
		GH_Tweener[] tweens = mLifeGetEffect.GetComponents<GH_Tweener>();
		for (int i = 0, imax = tweens.Length; i < imax; ++i)
		{
			tweens[i].Reset();
			tweens[i].Play(true);
			tweens[i].enabled = true;
		}
	}

	/// <summary>
	/// One entry per chapter, in chapter order, up to the chapter that holds the highest level
	/// reached. Each entry sums the best stars of the chapter's levels; levels without local data
	/// count 0.
	/// </summary>
	public List<GH_BigLevelStar> GetListBigLevelStar()
	{
		List<GH_BigLevelStar> list = new List<GH_BigLevelStar>();
		GH_LocalPlayer local = GH_LocalPlayer.Instance();
		GH_GameEnterUILevelConfig config = GH_GameEnterUILevelConfig.Instance();
		for (int id = 1, count = config.GetBigLevelCount(); id <= count; ++id)
		{
			GH_UILevelInfo info = config.GetUILevelInfoById(id);
			if (info.mSmallLevelStart > local.maxLevelID)
			{
				break;
			}
			GH_BigLevelStar bigLevel = new GH_BigLevelStar();
			for (int level = info.mSmallLevelStart; level <= info.mSmallLevelEnd; ++level)
			{
				GH_LocalLevelData data = null;
				if (local.mLocalLevel.GetLocalLevelData(level, ref data))
				{
					bigLevel.mStar += data.starCount;
				}
			}
			list.Add(bigLevel);
		}
		return list;
	}

	/// <summary>
	/// The "+" beside the lives opens the life shop in its from-the-map layout.
	/// </summary>
	void OnClickAddLife()
	{
		GH_PanelBuyLife1.mEnterFromAdd = true;
		Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shoptili);
	}

	/// <summary>
	/// The "+" beside the tokens opens the token shop.
	/// </summary>
	void OnClickAddToken()
	{
		Net_Post.OnPurchaseInfoApply((int)emPagePurchase.purchaseInfoApply.pia_shopjindou);
	}
}
