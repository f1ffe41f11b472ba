/*
 * Drives one level entry button on the map. It shows the level number, a lock overlay and up to
 * three stars. On a click it either asks the server about unlocking, refuses with a notice, or
 * opens the level preview panel. Awake passes the button's press and release through to the scroll
 * area, so dragging over an entry still scrolls the map. OnClick reads that area's isScrolling to
 * drop the click that ends a drag. SetLock, EnableEnter and SetItemStar set the state that OnClick
 * and levelEnable read.
 */
using UnityEngine;

//类说明：选关或者剧情关界面的条目（普通大关，比如第一章第二章那种）
public class GH_LevelItemDefine : MonoBehaviour
{
    public tk2dSprite mSprite;
    public GameObject mLock;
    public EasyFontTextMesh mText;							//关卡标签文字系统
    public tk2dSprite mStar1;
    public tk2dSprite mStar2;
    public tk2dSprite mStar3;
    public int mId;
    public int mBigLevelId;
    public Collider mCollider;
    public tk2dUIItem mUIItem;
    public tk2dUIScrollableArea mDragMap;
    protected bool mLocked = false;
    protected bool mLevelEnable = false;

    void Awake()
    {
        if (mDragMap != null)
        {
            mUIItem.OnDown += mDragMap.BackgroundButtonDown;
            mUIItem.OnRelease += mDragMap.BackgroundButtonRelease;
        }
        // Shows mId as the label, so mId must be set before Awake runs; a later SetItemText
        // overwrites it.
        mText.Text = string.Empty + mId;
    }

    public void OnClick()
    {
        // A click that arrives while the scroll area reports scrolling is dropped, so ending a
        // drag over an entry does not open it.
        if (mDragMap != null && mDragMap.isScrolling)
        {
            return;
        }

        //解锁提示
        if (mLocked)
        { 
            //发送协议通知服务器解锁检查关卡
            Net_Post.OnApplyLevelLockInfo((int)emLockLevelOp.lho_applyInfo, 0);
            // Records which level the unlock panel is about before the server answers; the click
            // stops here without opening the preview.
            GH_PanelUnlockLevel.mLevelID = mId;
            return;
        }

        //===================检查等级是否可以游戏====================
        GH_LocalPlayer player = GH_LocalPlayer.Instance();
        // The level cap applies only when networking is enabled; offline, any level with local
        // data can be opened.
        if (mId > player.maxLevelID && GH_Application.mEnableNet)
        {
            GameObject img = null;
            GH_NoticeTextLuancher.instance.Luanch(Vector2.zero, "Level locked! " + mId + " max:" + player.maxLevelID, ref img);
            return;
        }

        GH_LocalLevelData level = null;
        // If there is no local record for mId, the click does nothing.
        if (player.mLocalLevel.GetLocalLevelData(mId, ref level))
        {
            int star = level.starCount;

            GH_PanelPre prePanel = null;
            GameObject obj = null;
            if (GH_UIManager.Show("_PanelLevelPre", ref obj, emUIArea.mid_center))
            {
                prePanel = obj.GetComponent<GH_PanelPre>();
                prePanel.SetLevelIdText(level.mID);
                prePanel.SetStarNum(star);
                prePanel.SetHighScoreText(level.score);
                prePanel.Show(true, mBigLevelId, mId);
                prePanel.SetGoalContent(mId); //设置最终剩余界面的过关目标
                GH_GameObject_Ref.instance.mArrow1.gameObject.SetActive(false);
            }
        }
    }

    public bool levelEnable
    {
        get { return mLevelEnable; }
    }

    public void EnableEnter(bool enable)
    {
        // The collider's enabled flag holds the current state, so a call that asks for the state
        // already set returns without touching the sprite or colour.
        if (enable && mCollider.enabled)
            return;

        if (!enable && !mCollider.enabled)
            return;

        mLevelEnable = enable;

        if (enable)
        {
            SetSpriteTexture("level_enter_2");

            mText.SetColor(new Color(47.0f / 255.0f, 183.0f / 255.0f, 228.0f / 255.0f));
            mText.gameObject.SetActive(true);
            mCollider.enabled = true;
        }
        else
        {
            SetSpriteTexture("level_enter_locked");
            mText.gameObject.SetActive(false);
            mCollider.enabled = false;
        }
    }

    public void SetItemText(string text)
    {
        mText.Text = text;
    }

    public void ResetStar()
    {
        mStar1.gameObject.SetActive(false);
        mStar2.gameObject.SetActive(false);
        mStar3.gameObject.SetActive(false);
    }

    //设置该关得到的星数
    public void SetItemStar(int starNum)
    {
        mStar1.gameObject.SetActive(true);
        mStar2.gameObject.SetActive(true);
        mStar3.gameObject.SetActive(true);

        mText.SetColor(new Color(47.0f / 255.0f, 183.0f / 255.0f, 228.0f / 255.0f));

        // Any starNum outside 1 to 3, including 0 or a negative, shows three empty backgrounds;
        // for example, 2 fills the first two stars and leaves the third empty.
        if (starNum == 1)
        {
            mStar1.SetSprite("level_enter_star_2");
            mStar2.SetSprite("level_enter_starbg_2");
            mStar3.SetSprite("level_enter_starbg_2");
        }
        else if (starNum == 2)
        {
            mStar1.SetSprite("level_enter_star_2");
            mStar2.SetSprite("level_enter_star_2");
            mStar3.SetSprite("level_enter_starbg_2");
        }
        else if (starNum == 3)
        {
            mStar1.SetSprite("level_enter_star_2");
            mStar2.SetSprite("level_enter_star_2");
            mStar3.SetSprite("level_enter_star_2");
        }
        else
        {
            mStar1.SetSprite("level_enter_starbg_2");
            mStar2.SetSprite("level_enter_starbg_2");
            mStar3.SetSprite("level_enter_starbg_2");
        }
    }

    public void SetSpriteTexture(string name)
    {
        mSprite.SetSprite(name);
    }

    public void SetLock(bool lockFlag)
    {
        // The visible lock overlay and the flag that OnClick checks are changed together here.
        mLock.SetActive(lockFlag);
        mLocked = lockFlag;
    }
}
