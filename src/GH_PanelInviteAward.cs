// Invite award panel ("_PanelInviteAward"): invited friends, and token rewards by friends' level and by friend count.
using UnityEngine;

public class GH_PanelInviteAward : MonoBehaviour
{
	public EasyFontTextMesh		mCurrentFriendNumText;
	public EasyFontTextMesh		mLeftFriendNumText;
	public EasyFontTextMesh[]	mFriendLevelItemText;
	public EasyFontTextMesh[]	mFriendNumItemText;
	public tk2dUIProgressBar	mProgressBar;
	public GameObject			mFriendContent;
	public GameObject			mFriendItem;
	public tk2dUIScrollableArea	mFriendScroll;

	protected GameObject[] mFriendItemArray = new GameObject[0];

	public void SetCurrentFriendNumText(int count)
	{
		mCurrentFriendNumText.Text = count.ToString();
	}

	public void SetLeftFriendNumText(int count)
	{
		mLeftFriendNumText.Text = count.ToString();
	}

	/// <summary>
	/// Reward for each invited friend who reaches the level.
	/// </summary>
	public void SetFriendLevelItemByIndex(int index, int daibi, int levelRequire)
	{
		mFriendLevelItemText[index].Text = "好友达到" + levelRequire + "关：" + daibi + "金豆";
	}

	/// <summary>
	/// Reward for inviting that many friends.
	/// </summary>
	public void SetFriendNumItemByIndex(int index, int daibi, int friendNumRequire)
	{
		mFriendNumItemText[index].Text = "邀请" + friendNumRequire + "位好友：" + daibi + "金豆";
	}

	/// <summary>
	/// The bar has 15 slots, as the left count does.
	/// </summary>
	public void SetProgressBar(int count)
	{
		mProgressBar.Value = count / 15.0f;
	}

	/// <summary>
	/// One row per invited friend, cloned from the template 50 apart. A row is shown once
	/// AddFriendContent fills it; the player's own row stays hidden.
	/// </summary>
	public void InitFriendContent(int count)
	{
		for (int i = 0, imax = mFriendItemArray.Length; i < imax; ++i)
		{
			Destroy(mFriendItemArray[i]);
		}
		mFriendItemArray = new GameObject[count];
		for (int index = 0; index < count; ++index)
		{
			GameObject item = Instantiate(mFriendItem) as GameObject;
			item.transform.parent = mFriendContent.transform;
			item.transform.localPosition = new Vector3(0, -index * 50.0f, 0);
			item.SetActive(false);
			mFriendItemArray[index] = item;
		}
	}

	public void AddFriendContent(int index, int friendId, ResourceLoader head, string name, int levelCount)
	{
		GameObject item = mFriendItemArray[index];
		item.SetActive(true);
		GH_PanelRankItemDefine define = item.GetComponent<GH_PanelRankItemDefine>();
		define.SetPlayerId(friendId);
		define.SetNameText(name);
		define.SetRankItemText(levelCount + "关");
		define.SetHead(head);
	}

	/// <summary>
	/// The shown rows are laid out again 50 apart, closing the gap of the player's own row.
	/// </summary>
	public void CalculateFriendScrollContentLength()
	{
		int k = 0;
		for (int i = 0, imax = mFriendItemArray.Length; i < imax; ++i)
		{
			if (mFriendItemArray[i].activeSelf)
			{
				mFriendItemArray[i].transform.localPosition = new Vector3(0, -k * 50.0f, 0);
				++k;
			}
		}
		mFriendScroll.ContentLength = k * 50.0f;
	}

	/// <summary>
	/// Claims the reward of the row clicked, by its index: sub-protocol 2 for a reward by friends' level, 3 for one by
	/// friend count. The reply gives the tokens now held.
	/// </summary>
	void OnClickClaim(tk2dUIItem row)
	{
		EasyFontTextMesh text = row.GetComponent<EasyFontTextMesh>();
		int index = System.Array.IndexOf(mFriendLevelItemText, text);
		Net_Post.OnApplyInviteInfo(index >= 0 ? 2 : 3, 0, index >= 0 ? index : System.Array.IndexOf(mFriendNumItemText, text));
	}

	void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
