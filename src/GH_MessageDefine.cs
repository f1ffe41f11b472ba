// One gift message row of the gift panel; its name and head are shown by the row's GH_PanelRankItemDefine.
using UnityEngine;

public class GH_MessageDefine : MonoBehaviour
{
	protected int mIndex;
	protected int mPlayerId;
	protected int mType;
	protected int mMessageId;

	/// <summary>
	/// index is the row's place in GH_PanelGameGift.mMessageObj; type is an emMessageType.
	/// </summary>
	public void SetInfo(int index, int playerId, int type, int messageId)
	{
		mIndex = index;
		mPlayerId = playerId;
		mType = type;
		mMessageId = messageId;
	}

	/// <summary>
	/// The row stays in the list, hidden, so the indexes of the others hold.
	/// </summary>
	public void RemoveMessage()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A friend's request is answered with a life; a friend's gift is received. The reply removes
	/// the row named by RemoveIndex. The item sent is 1, a life.
	/// </summary>
	void OnMessageClick()
	{
		GH_PanelGameGift.mInstance.RemoveIndex = mIndex;
		if (mType == (int)emMessageType.mt_apply)
		{
			Net_Post.OnSendGiftFromMessage(mPlayerId, 1, mMessageId);
		}
		else
		{
			Net_Post.OnReceiveGift(mType, mMessageId, mPlayerId, 1, mType);
		}
	}
}
