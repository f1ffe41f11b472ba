/*
 * Fills one ranking or friend row: rank, shortened name, score text, VIP badge and head image. The
 * head arrives as a loader; FixedUpdate polls it until its texture exists, then applies it once.
 * OnFriendSelect passes the row's player ID to the gift panel, subject to that panel's current
 * mode.
 */
using UnityEngine;

public class GH_PanelRankItemDefine : MonoBehaviour
{
    public EasyFontTextMesh mRankText;
    public EasyFontTextMesh mNameText;
    public EasyFontTextMesh mRankItemText;
    public tk2dSpriteFromTexture mTexture;
    public tk2dSprite mVipSrpite;

    protected ResourceLoader mHead;
    protected bool mHeadFlag = false;

    int playerId;

	void Start ()
    {
	}

    void FixedUpdate()
    {
        // mHeadFlag is cleared after one apply, so the texture is copied once per SetHead call.
        if (mTexture != null && mHead != null && mHead._tex2d != null && mHeadFlag == true)
        {
            mTexture.texture = mHead._tex2d;
            mTexture.ForceBuild();
            mHeadFlag = false;
        }
    }
	
    public void SetVipInfo(bool isVip, bool isVipYear, bool isVipLuxury, byte vipLevel)
    {
        // The name is "lz_" plus a tier code and the level. Luxury yearly at level 3 gives
        // "lz_hhnf3"; neither luxury nor yearly at level 5 gives "lz_pt5".
        string spriteName = "lz_";
        if (!isVip)
        {
            mVipSrpite.gameObject.SetActive(false);
        }
        else
        {
            mVipSrpite.gameObject.SetActive(true);
            if (isVipLuxury)
            {
                if (isVipYear)
                {
                    spriteName += "hhnf" + vipLevel.ToString();
                }
                else
                {
                    spriteName += "hh" + vipLevel.ToString();
                }
            }
            else
            {
                if (isVipYear)
                {
                    spriteName += "nf" + vipLevel.ToString();
                }
                else
                {
                    spriteName += "pt" + vipLevel.ToString();
                }
            }
            mVipSrpite.SetSprite(spriteName);
        }
    }

	public void SetRankText( string text )
    {
        if (mRankText != null)
        {
            mRankText.Text = text;
        }
    }

    public void SetNameText(string text)
    {
        // Names over 8 characters keep the first 6 plus "..", so a 10-character name shows as 8
        // characters; a name of exactly 8 stays whole.
        if (text.Length > 8)
        {
            text = text.Substring(0, 6) + "..";
        }

        mNameText.Text = text;
    }

    public void SetRankItemText(string text)
    {
        mRankItemText.Text = text;
    }

    public void SetHead(ResourceLoader head)
    {
        // A null loader is ignored, leaving any previous head in place.
        if (head == null)
        {
            return;
        }

        mHead = head;
        mHeadFlag = true;
    }

    public void ClearStatus()
    {
    }

    public void SetPlayerId(int id)
    {
        playerId = id;
    }

    public void OnFriendSelect()
    {
        GH_PanelGameGift gift = GH_PanelGameGift.mInstance;

        // Mode 0 skips players already in the apply map, and mode 1 stops once the send list
        // reaches SendCount. Any other mode adds the player without a check.
        if (GH_PanelGameGift.mCurrentStatus == 0)
        { // 申请好友
            if (gift.mMapApplyStatus.ContainsKey(this.playerId))
            {
                return;
            }
        }
        else if (GH_PanelGameGift.mCurrentStatus == 1)
        { // 赠送
            if (gift.mApplySendList.Count >= gift.SendCount)
            {
                return;
            }
        }

        gift.AddApplyOrSendFriend(this.playerId);
    }
}
