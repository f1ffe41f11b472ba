/*
 * Builds and fills a scrollable friend ranking list and shows the local player's own rank.
 * BuildRankContent must run first: it sizes mRankItemArray to the friend count, reuses the
 * template row as slot 0 and clones the rest. After that, AddContentItem fills one slot by index
 * with name, score text, rank, head image and VIP badge. Awake stores the instance in mInstance.
 */
using UnityEngine;


public class GH_PanelGameRank : MonoBehaviour
{
    public static GH_PanelGameRank mInstance;
    public GameObject mRankScrollContent;
    public GameObject mScrollObj;
    public EasyFontTextMesh mSelfRank;
    public GameObject mRankItem;
    public GameObject[] mRankItemArray;

    private bool mIsBuildContent = false;
    void Awake()
    {
        mInstance = this;
    }

	void Start ()
    {
        
	}

    public void CloseButtonClick()
    {
        GH_UIManager.Hide("_PanelFriendRank");
    }

    public void BuildRankContent()
    {
        // Rows are created only once per panel instance, so later calls leave the existing rows
        // and content length as they are.
        if (!mIsBuildContent)
        {
            GH_LocalPlayer localPlayer = GH_LocalPlayer.Instance();

            mRankItemArray = new GameObject[localPlayer.mMapFriendInfo.Count];
            int scrollLength = localPlayer.mMapFriendInfo.Count - 1;
            mRankItemArray[0] = mRankItem;

            for (int index = 1; index <= scrollLength; ++index)
            {
                GameObject item = Instantiate(mRankItem) as GameObject;
                item.SetActive(true);
                item.transform.parent = mRankScrollContent.transform;
                // Clones stack 50 units apart going down: with 4 friends, indices 1 to 3 land at y
                // 25, -25 and -75.
                item.transform.localPosition = new Vector3(-12.0f, 75 - index * 50, 0);
                mRankItemArray[index] = item;
            }

            mIsBuildContent = true;
            // Content length is 50 per extra row, as the rows are spaced.
            mRankScrollContent.transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = scrollLength * 50.0f;
        }
    }

    public void AddContentItem(FriendInfo info, int rank, string item, ResourceLoader head, int index)
    {
        // Precondition: BuildRankContent has run, and index is below the friend count it used to
        // size the array.
        GameObject target = mRankItemArray[index];
        target.SetActive(true);

        GH_PanelRankItemDefine target_Define = target.GetComponent<GH_PanelRankItemDefine>();
        target_Define.SetNameText(info.strName);
        target_Define.SetRankItemText(item);
        target_Define.SetRankText(rank.ToString());
        target_Define.SetHead(head);

        target_Define.SetVipInfo(info.bIsVip, info.bIsVipYear, info.bIsVipLuxury, info.btVipLevel);
    }

    public void CalculateScrollContentLength()
    {
        tk2dUIScrollableArea cs = mScrollObj.GetComponent<tk2dUIScrollableArea>();
        // Lets the scrollable area measure its own content, unlike the fixed length that
        // BuildRankContent sets.
        cs.MeasureContentLength();
    }

    public void InviteFriendClick()
    {
        if (GH_Application.mEnablePlatform)
        {
            PF_Window.OpenWd_InviteFriend();
        }
    }

    public void SetSelfRank(int rank)
    {
        mSelfRank.Text = "我的排名: " + rank.ToString();
    }
}
