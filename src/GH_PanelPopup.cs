/*
 * Runs a popup keyed by emPopupType. ShowStyle stores the requested type and visibility in pending
 * fields and calls DoShow, after 1.5 s for the failure and full types. DoShow shows the style for
 * the type and the continue-item counters, then commits the pending type to mType. The buttons act
 * on mType: confirm replays, uses a continue item or requests payment, and close finishes the
 * level and returns to the main scene. GH_PanelItemRoot only carries the item count label.
 */
using UnityEngine;

public class GH_PanelItemRoot : MonoBehaviour
{
    public tk2dTextMesh itemNum;

    void Start()
    {

    }

    void Update()
    {

    }
}

public class GH_PanelPopup : MonoBehaviour
{
    /// <summary>
    /// Records the type at the last confirm and starts as pt_count.
    /// </summary>
    public static emPopupType mLastType = emPopupType.pt_count;

    /// <summary>
    /// mType is the type currently on screen, while mTempType and mTempShow hold a request until
    /// DoShow applies it.
    /// </summary>
    protected emPopupType mType = emPopupType.pt_count;
    protected emPopupType mTempType = emPopupType.pt_count;

    protected bool bItem = false;

    public GameObject[] mStyle;
    public GameObject[] mRMBRoot;

    public GameObject[] mNotEnoughJinDou;
    public GameObject[] mEnoughJinDou;

    public GH_PanelItemRoot[] mItemRoot;

    /// <summary>
    /// Sent as the final argument of the level-finished message when the player closes the popup.
    /// </summary>
    public static int mLastRet = 0;

    protected bool mTempShow = false;

    // 显示类型
    public void ShowStyle(emPopupType type, bool show, bool showPanelContinue)
    {
        mTempType = type;
        mTempShow = show;

        if (type == emPopupType.pt_faild || type == emPopupType.pt_full)
        {
            // Invoke finds DoShow by name, so renaming that method would break the delayed show
            // without any error.
            Invoke("DoShow", 1.5f);
        }
        else
        {
            if (showPanelContinue)
            {
                GH_UIManager.Show("_PanelLevelContinue", emUIArea.mid_center);
                GH_Application.mShowLevelContinue = true;
            }
            DoShow();
        }
    }

    // 隐藏
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // 返回主页
    void OnClickClose()
    {
        GH_GameStageDropDriver.instance.OnLevelFinished(false, 0, emPopupType.pt_count, false);

        GH_Application.BackToMainScene();
        gameObject.SetActive(false);

        // Reset before posting, so the level-finished message carries -1 as the last index.
        GH_AddScoreItem.mLastIndex = -1;
        Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, mLastRet);
    }

    // 请求充值
    void OnClickConfirm()
    {
        // Failure and full types replay at once. They then fall into the default of the next
        // switch, so no purchase follows.
        switch (mType)
        {
            case emPopupType.pt_faild:
            case emPopupType.pt_full:
                OnClickReplay();
                break;
        }

        bool toDaibi = true;
        int shopDefine = -1;
        int count = 1;
        switch (mType)
        {
            case emPopupType.pt_step:
                shopDefine = 11;
                break;
            case emPopupType.pt_overtile:
                shopDefine = 11;
                break;
            case emPopupType.pt_time:
                shopDefine = 11;
                break;
            default:
                toDaibi = false;
                break;
        }

        mLastType = mType;

        if (toDaibi)
        {

            bool hasItem = false;
            int itemCount = 0;
            GH_LocalPlayer localP = GH_LocalPlayer.Instance();
            // A continue item in stock is spent instead of paying. A missing key or a zero count
            // falls back to the payment request for shop define 11.
            if (localP.mMapItemCount.ContainsKey((int)GH_GameDefine.emItemSpecialID.goon))
            {
                itemCount = localP.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon];
                hasItem = itemCount > 0;
            }
            if (hasItem)
            {
                Net_Post.OnItemUse((int)GH_GameDefine.emItemSpecialID.goon);
            }
            else
            {
                Net_Post.ApplyPaymentInfo(0, 0, shopDefine, count);
            }
        }
    }

    // 再玩一次
    void OnClickReplay()
    {
        // Online, the level-enter request is sent and the popup stays up. Offline, the level
        // restarts locally, the popup hides and the mask layer shows.
        if (GH_Application.mEnableNet)
        {
            Net_Post.OnLevelEnter(0, GH_Application.mEnterLevelID);
            GH_GameScore.Clear();
        }
        else
        {
            GH_Application.Replay();
            GH_GameScore.Clear();
            gameObject.SetActive(false);
            GH_GameObject_Ref.instance.mMaskLayer.SetActive(true);
        }
    }

    public void DoShow()
    {
        gameObject.SetActive(mTempShow);

        int itemCount = 0;
        GH_LocalPlayer localP = GH_LocalPlayer.Instance();
        // Counters are handled only for types other than failure and full, and only once the
        // player's item map has a continue entry. A count of zero or less shows a blank label
        // instead of xN.
        if (mTempType != emPopupType.pt_faild && mTempType != emPopupType.pt_full && localP.mMapItemCount.ContainsKey((int)GH_GameDefine.emItemSpecialID.goon))
        {

            itemCount = localP.mMapItemCount[(int)GH_GameDefine.emItemSpecialID.goon];
            bool hasItem = itemCount > 0;
            hasItem = true;
            if (hasItem)
            {
                bItem = true;
                for (int i = 0; i < mItemRoot.Length; i++)
                {
                    mItemRoot[i].gameObject.SetActive(true);
                    if (itemCount > 0)
                    {
                        mItemRoot[i].itemNum.text = "x" + itemCount;
                    }
                    else
                    {
                        mItemRoot[i].itemNum.text = "";
                    }

                }
            }
            else
            {
                bItem = false;
                for (int i = 0; i < mItemRoot.Length; i++)
                    mItemRoot[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < mItemRoot.Length; i++)
                mItemRoot[i].gameObject.SetActive(false);
        }

        // Hiding still updates the item roots above, but it skips the style selection and leaves
        // mType unchanged.
        if (!mTempShow)
        {
            return;
        }

        bool enoughJinDou = false;
        int dbJinDou = 0;

        if (dbJinDou >= 400)
        {
            enoughJinDou = true;
        }

        for (int i = 0, iMax = mStyle.Length; i < iMax; i++)
        {
            if (mStyle[i] != null)
            {
                // Style slots are indexed by the enum value: only the slot whose index equals
                // (int)mTempType is active, and null slots are skipped.
                if (i == (int)mTempType)
                {
                    mStyle[i].SetActive(true);
                }
                else
                {
                    mStyle[i].SetActive(false);
                }
            }
        }

        for (int i = 0, iMax = mNotEnoughJinDou.Length; i < iMax; i++)
        {
            if (mNotEnoughJinDou[i] != null)
            {
                if (i == (int)mTempType && !enoughJinDou)
                {
                    mNotEnoughJinDou[i].GetComponent<GH_PanelProupItem>().Show(bItem);
                }
                else
                {
                    mNotEnoughJinDou[i].SetActive(false);
                }
            }
        }

        for (int i = 0, iMax = mEnoughJinDou.Length; i < iMax; i++)
        {
            if (mEnoughJinDou[i] != null)
            {
                if (i == (int)mTempType && enoughJinDou)
                {
                    mEnoughJinDou[i].SetActive(true);
                    mEnoughJinDou[i].GetComponent<GH_PanelProupItem>().Show(bItem);
                }
                else
                {
                    mEnoughJinDou[i].SetActive(false);
                }
            }
        }

        // Committed only after a visible show, so confirm and close act on what is on screen.
        mType = mTempType;

        // On a time-limited level the countdown is disabled when the popup appears.
        if (GH_DropLevelLimit.instance.timeLevel)
        {
            GH_DropLevelLimit.instance.enableTime = false;
        }
    }
} // GH_PanelPopup
