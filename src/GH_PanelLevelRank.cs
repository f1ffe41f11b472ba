// Level rank ("_PanelRank") beside the level-start and result panels: friends' scores on the level.
using System.Collections.Generic;
using UnityEngine;

public class GH_PanelLevelRank : MonoBehaviour
{
	public EasyFontTextMesh	mMyRankText;
	public GameObject		mRankContent;
	public GameObject		mRankItem;

	protected List<GameObject> mRankItems = new List<GameObject>();

	/// <summary>
	/// Stays hidden until the rank reply fills it and calls Show. The level is the one the
	/// level-start panel last showed, which is also the one just played.
	/// </summary>
	public void Init()
	{
		ClearContent();
		gameObject.SetActive(false);
		Net_Post.OnApplyLevelRankInfo(GH_PanelPre.mLevelID, (int)emRankType.rt_friend);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void ClearContent()
	{
		for (int i = 0, imax = mRankItems.Count; i < imax; ++i)
		{
			Destroy(mRankItems[i]);
		}
		mRankItems.Clear();
	}

	public void SetMyRankContent(int rank)
	{
		mMyRankText.Text = rank.ToString();
	}

	/// <summary>
	/// Rows come in rank order, so a row's place is its rank; value is shown beside the name (the
	/// score, or the rank for a rank by level). Rows are 50 apart.
	/// </summary>
	public void AddContentItem(FriendInfo info, int value, ResourceLoader head)
	{
		GameObject item = Instantiate(mRankItem) as GameObject;
		item.transform.parent = mRankContent.transform;
		item.transform.localPosition = new Vector3(0, -mRankItems.Count * 50.0f, 0);
		item.SetActive(true);
		mRankItems.Add(item);

		GH_PanelRankItemDefine define = item.GetComponent<GH_PanelRankItemDefine>();
		define.SetRankText(mRankItems.Count.ToString());
		define.SetNameText(info.strName);
		define.SetRankItemText(value.ToString());
		define.SetHead(head);
		define.SetVipInfo(info.bIsVip, info.bIsVipYear, info.bIsVipLuxury, info.btVipLevel);
	}
}
