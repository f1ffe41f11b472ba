/*
 * Fills the monthly sign-in panel. SetContent counts the set bits of a sign-in bitmask and shows
 * that count. It places a head marker over the next slot to sign, or over the last signed slot
 * once stateCount reaches the current day. It shows only maxday slots and loads the local player's
 * own portrait. The sign-in button posts to a simulated or real server, depending on an
 * application flag.
 */
using UnityEngine;

public class GH_PanelSignin : MonoBehaviour
{
	public tk2dSprite[] mSgininMark;
	public EasyFontTextMesh mTextSigninCount;
	public GH_ButtonState mSigninToday;
	public GameObject mSignHead;
	public GameObject mSigninMark;
	public MapPortrait mMine;

	protected bool mInit = false;
	protected int mSigninState;
	protected int mTotalSigninCount;

	// Use this for initialization
	void Start()
	{
	
	}

	public void SetContent(int state, int stateCount, int currentday, int maxday)
	{
		if (currentday <= 0 || currentday > 31) {
			return;
		}
		if (stateCount < 0 || stateCount > 31) {
			return;
		}
		int signedCount = 0;
		int count = 0;
		for (int i = 0; i < stateCount; i++) {
			// Bit i of state marks slot i as signed; with state 0b1011 and a stateCount of 4,
			// signedCount is 3.
			if ((state & (1 << i)) > 0) {
				signedCount++;
			} else {
				count++;
			}
		}

		// When stateCount equals currentday, the sign-in button is disabled and the mark is shown.
		if (stateCount == currentday) {
			mSigninToday.SetEnable(false);
			mSigninMark.SetActive(true);
		} else {
			mSigninToday.SetEnable(true);
			mSigninMark.SetActive(false);
		}
		mTotalSigninCount = signedCount;
		mTextSigninCount.Text = mTotalSigninCount + "";

		Vector3 mTempPos;
		if (stateCount == currentday) {
			mTempPos = mSgininMark[mTotalSigninCount - 1].transform.parent.localPosition;
			mTempPos.y += 20;
			mTempPos.z = -1;
			mSignHead.transform.localPosition = mTempPos;
		} else {
			mTempPos = mSgininMark[mTotalSigninCount].transform.parent.localPosition;
			mTempPos.y += 20;
			mTempPos.z = -1;
			mSignHead.transform.localPosition = mTempPos;
		}
		
		// mSgininMark needs 31 entries, because this loop indexes up to 30.
		for (int i = 0; i < 31; i++) {
			if (i >= maxday) {
				mSgininMark[i].transform.parent.gameObject.SetActive(false);
			} else {
				mSgininMark[i].transform.parent.gameObject.SetActive(true);
			}
		}

		FriendInfo info = null;
		GH_LocalPlayer pMe = GH_LocalPlayer.Instance();
		int uin = pMe.GetProperty(emPP.pp_id);
		if (pMe.GetFriend(uin, ref info)) {
			SetMineInfo(MapPortrait.GetLanZuanType(info.bIsVip, info.bIsVipYear, info.bIsVipLuxury), info.btVipLevel,
			            uin.ToString(), info.strHeadIconUrl, info.strName);
		}
	}

	private void OnClickClose()
	{
		GH_UIManager.Hide("_PanelSign");
	}

	private void OnClickSignin()
	{
		if (GH_Application.mEnableServerSimulate) {
			Mobile_Post.OnSignin(2);
		} else {
			Net_Post.OnSignin(2);
		}
	}
	
	public void SetMineInfo(int lzType, int lzLvl, string playerName, string url, string name)
	{
		mMine.SetPortrait(lzType, lzLvl, playerName, url, name);
	}
}
