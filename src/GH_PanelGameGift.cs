// Friend gift panel ("_PanelGameGift"): ask friends for lives or send them lives, and the gift messages received.
using System.Collections.Generic;
using UnityEngine;

public class GH_PanelGameGift : MonoBehaviour
{
	/// <summary>
	/// mCurrentStatus is 0 while asking friends for lives and 1 while sending them. isInit is set
	/// once the friend rows are built, and cleared by a new panel.
	/// </summary>
	public static GH_PanelGameGift mInstance = null;
	public static int mCurrentStatus = 0;
	public static bool isInit = false;

	public GameObject			mGiftSelectObj;
	public GameObject			mFriendContent;
	public GameObject			mFriendItem;
	public tk2dUIScrollableArea	mFriendScroll;
	public GameObject			mMessageContent;
	public GameObject			mMessageItem;
	public tk2dUIScrollableArea	mMessageScroll;

	public List<int> mApplySendList = new List<int>();
	public Dictionary<int, int> mMapApplyStatus = new Dictionary<int, int>();
	public List<GameObject> mMessageObj = new List<GameObject>();
	protected GameObject[] mFriendItemArray = new GameObject[0];

	public int mNewMessageCount = 0;
	public int RemoveIndex = -1;
	public int ReceiveCount = 0;
	public int SendCount = 0;
	public int applyCount = 0;

	void Awake()
	{
		mInstance = this;
		isInit = false;
	}

	/// <summary>
	/// One row per friend, cloned from the template 50 apart.
	/// </summary>
	public void InitFriendContent(int count)
	{
		mFriendItemArray = new GameObject[count > 0 ? count : 0];
		for (int index = 0; index < count; ++index)
		{
			GameObject item = Instantiate(mFriendItem) as GameObject;
			item.transform.parent = mFriendContent.transform;
			item.transform.localPosition = new Vector3(0, -index * 50.0f, 0);
			item.SetActive(true);
			mFriendItemArray[index] = item;
		}
		isInit = true;
	}

	public void SetFriendItem(int index, int playerId, ResourceLoader head, string name)
	{
		GH_PanelRankItemDefine define = mFriendItemArray[index].GetComponent<GH_PanelRankItemDefine>();
		define.SetPlayerId(playerId);
		define.SetNameText(name);
		define.SetHead(head);
	}

	public void CalculateFriendScrollContentLength()
	{
		mFriendScroll.ContentLength = mFriendItemArray.Length * 50.0f;
	}

	public void AddApplyOrSendFriend(int playerId)
	{
		if (!mApplySendList.Contains(playerId))
		{
			mApplySendList.Add(playerId);
		}
	}

	public void ClearFriendDataStatus()
	{
		mApplySendList.Clear();
		for (int i = 0, imax = mFriendItemArray.Length; i < imax; ++i)
		{
			mFriendItemArray[i].GetComponent<GH_PanelRankItemDefine>().ClearStatus();
		}
	}

	/// <summary>
	/// Closes the friend-choosing part after a send or request.
	/// </summary>
	public void ClearGiftContentStatus()
	{
		mGiftSelectObj.SetActive(false);
	}

	public void ClearGiftMessage()
	{
		for (int i = 0, imax = mMessageObj.Count; i < imax; ++i)
		{
			Destroy(mMessageObj[i]);
		}
		mMessageObj.Clear();
		RemoveIndex = -1;
	}

	/// <summary>
	/// type is the message's emMessageType: a friend's request or a friend's gift. The date is not
	/// shown.
	/// </summary>
	public void AddGiftMessage(string name, int playerId, int date, int type, ResourceLoader head, int messageId)
	{
		GameObject item = Instantiate(mMessageItem) as GameObject;
		item.transform.parent = mMessageContent.transform;
		item.SetActive(true);
		item.GetComponent<GH_MessageDefine>().SetInfo(mMessageObj.Count, playerId, type, messageId);
		GH_PanelRankItemDefine define = item.GetComponent<GH_PanelRankItemDefine>();
		define.SetNameText(name);
		define.SetHead(head);
		mMessageObj.Add(item);
	}

	/// <summary>
	/// The shown rows are laid out again 50 apart, closing the gaps of removed ones.
	/// </summary>
	public void CalculateMessageScrollContentLength()
	{
		int k = 0;
		for (int i = 0, imax = mMessageObj.Count; i < imax; ++i)
		{
			if (mMessageObj[i].activeSelf)
			{
				mMessageObj[i].transform.localPosition = new Vector3(0, -k * 50.0f, 0);
				++k;
			}
		}
		mMessageScroll.ContentLength = k * 50.0f;
	}

	/// <summary>
	/// Opens the friend-choosing part to ask for lives; the reply marks the friends already asked.
	/// </summary>
	void OnClickApply()
	{
		mCurrentStatus = 0;
		ClearFriendDataStatus();
		mGiftSelectObj.SetActive(true);
		Net_Post.OnApplyGiftMessage((int)emMessageType.mt_apply);
	}

	/// <summary>
	/// Opens the friend-choosing part to send lives; the gift messages are asked for again.
	/// </summary>
	void OnClickSend()
	{
		mCurrentStatus = 1;
		ClearFriendDataStatus();
		mGiftSelectObj.SetActive(true);
		Net_Post.OnApplyGiftMessage((int)emMessageType.mt_giftSend);
	}

	/// <summary>
	/// Sends the request or the gift, a life (1), to every chosen friend.
	/// </summary>
	void OnClickConfirm()
	{
		if (mApplySendList.Count == 0)
		{
			return;
		}
		if (mCurrentStatus == 0)
		{
			Net_Post.OnSendOrRequestGift((int)emMessageType.mt_apply, 1, true);
		}
		else
		{
			Net_Post.OnSendOrRequestGift((int)emMessageType.mt_giftSend, 1, true);
		}
	}

	void OnClickSelectClose()
	{
		ClearFriendDataStatus();
		ClearGiftContentStatus();
	}

	/// <summary>
	/// The panel is only hidden, so the friend rows stay built for the next open.
	/// </summary>
	void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
