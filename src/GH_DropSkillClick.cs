/*
 * Drives one skill-item button in the drop stage and the static state shared by all buttons for
 * using a skill. A click either arms the skill or, if it is already armed, cancels it. Arming
 * checks that the driver accepts input and, when online and outside the newbie guide, that the
 * player owns the item; otherwise it requests payment and stops. LoadSkillItem prepares targeting
 * and records the armed id in mLastSkillID, which FireSkillItem requires unless forced and which
 * DoSkillCancel uses to undo the preparation. After a fire or a cancel, every button in
 * GH_PanelSkillItem is restored and re-enabled.
 */
using UnityEngine;
using System;

public class GH_DropSkillClick : MonoBehaviour
{
    public int mSkillID;
    public tk2dSprite mSprite;
    public EasyFontTextMesh mCountText;
    public tk2dSprite mCountBG;
    public tk2dUITweenItem mBtnTween;

    public string mSkillType = string.Empty;

    protected string mLastIconName = string.Empty;
    public static emDropObjecType mLastObjectType = emDropObjecType.dot_default;

    /// <summary>
    /// Id of the skill currently armed, or -1 when none. It is shared by every button and cleared
    /// after a fire or a cancel.
    /// </summary>
    public static int mLastSkillID = -1;
    /// <summary>
    /// True while this button shows the cancel icon; the next click then cancels instead of arming.
    /// </summary>
    protected bool mCancelFlag = false;
    
    void Awake()
    {
        // Hover handlers are subscribed only when a tk2dUIItem sits on the same object.
        tk2dUIItem item = GetComponent<tk2dUIItem>();
        if (item != null)
        {
            item.OnHoverOver += OnMousHover;
            item.OnHoverOut += OnMouseHoverOut;
        }
    }

    private void OnMousHover()
    {
    }

    private void OnMouseHoverOut()
    {
    }

    private void OnClick()
    {
        // A second click on the armed button undoes the arming and brings back the lower-right
        // panel that arming hid.
        if (mCancelFlag)
        {
            TurnCancel(false);
            DoSkillCancel();
            GH_PanelLowerRight._instance.gameObject.SetActive(true);
            return;
        }
        if (!GH_GameStageDropDriver.instance.IsOperateAble())
            return;

        // In timed levels, the level timer is switched off before arming.
        if (GH_DropLevelLimit.instance.timeLevel)
        {
            GH_DropLevelLimit.instance.enableTime = false;
        }

        GH_LocalPlayer player = GH_LocalPlayer.Instance();
        // The ownership check runs only when no newbie guide step is active and networking is
        // enabled. During the guide, a skill can be armed without owning it.
        if(GH_NewbieGuide.instance.mActive == null)
        {
            if (GH_Application.mEnableNet)
            {
                // A missing or non-positive count means the item is not owned: a payment request
                // with a per-skill number is sent and the click ends without arming. Ids not
                // listed in the switch also end here, with no request.
                if (!player.mMapItemCount.ContainsKey(mSkillID) ||
                    player.mMapItemCount[mSkillID] <= 0)
                {
                    switch (mSkillID)
                    {
                        case (int)emItemType.it_pet:
                            Net_Post.ApplyPaymentInfo(0, 0, 7, 1);
                            break;
                        case (int)emItemType.it_skill_single:
                            Net_Post.ApplyPaymentInfo(0, 0, 8, 1);
                            break;
                        case (int)emItemType.it_skill_garden:
                            Net_Post.ApplyPaymentInfo(0, 0, 10, 1);
                            break;
                        case (int)emItemType.it_skill_super:
                            Net_Post.ApplyPaymentInfo(0, 0, 9, 1);
                            break;
                        case (int)emItemType.it_skill_global:
                            Net_Post.ApplyPaymentInfo(0, 0, 5, 1);
                            break;
                        case (int)emItemType.it_skill_color_change:
                            Net_Post.ApplyPaymentInfo(0, 0, 6, 1);
                            break;
                    }
                    return;
                }
            }            
        }

        // Arming disables the other buttons, shows the info panel and the targeting, tells the
        // guide about the click and hides the lower-right panel.
        if (!mCancelFlag)
        {
            TurnCancel(true);
        }
        GH_PanelSkillInfo._instance.Show((emItemType)mSkillID);

        LoadSkillItem(mSkillID);
        GH_NewbieGuide.instance.OnHideEvent(GH_NG_Event.emNG_Hide_Event.ONCLICK_SKILLPANEL);
        GH_PanelLowerRight._instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static, so it can run without a button instance. It prepares the board for the chosen skill
    /// and stores the id for FireSkillItem. The id is recorded even when highlighting reports false
    /// or the id matches no case.
    /// </summary>
    public static void LoadSkillItem(int id)
    {
        GH_GameStageDropDriver driver = GH_GameStageDropDriver.instance;
        switch (id)
        {
            case (int)emItemType.it_pet:
                // The preview of the next drop is hidden only when the tile box reports tiles to
                // highlight.
                if (GH_DropTilesBox.Instance().ShowUnEmptyTileLight((byte)emSkillType.st_default))
                {
                    GH_DoStageUIInOut.instance.ShowSkillTriggerCursor();
                    GH_GameStageDropDriver.instance.ShowNext(false);
                }
                break;
            case (int)emItemType.it_skill_super:
                if (GH_DropTilesBox.Instance().ShowGlobSkillTileLight((byte)emSkillType.st_rowonly))
                {
                    GH_GameStageDropDriver.instance.ShowNext(false);
                }
                break;
            case (int)emItemType.it_skill_single:
                if (GH_DropTilesBox.Instance().ShowGlobSkillTileLight((byte)emSkillType.st_colonly))
                {
                    GH_GameStageDropDriver.instance.ShowNext(false);
                }
                break;
            case (int)emItemType.it_skill_garden:
                GH_GameObject_Ref.instance.mBGLight.SetActive(true);
                GH_GameStageDropDriver.instance.ShowNext(false);
                break;
            case (int)emItemType.it_skill_global:
                // Opens the type picker with the current next type disabled: each Show argument is
                // false only for the tile type equal to driver.nextType. Example: with dot_tile_2
                // next, the second argument is false and the other three are true. Moving the drop
                // stays blocked until a cancel re-enables it.
                GH_GameObject_Ref.instance.mPanelDropObjectSelect.SetActive(true);
                emDropObjecType cur = driver.nextType;

                GH_GameObject_Ref.instance.mPanelDropObjectSelect.GetComponent<GH_PanelDropObjectSelect>().Show(
                    cur != emDropObjecType.dot_tile_0,
                    cur != emDropObjecType.dot_tile_2,
                    cur != emDropObjecType.dot_tile_3,
                    cur != emDropObjecType.dot_tile_1
                    );
                GH_DropObjectClick.mType = 0;
                GH_GameStageDropDriver.mEnableMoveDrop = false;
                break;
            case (int)emItemType.it_skill_color_change:
                if (GH_DropTilesBox.Instance().ShowDropObjectTileLight((byte)emDropObjecType.dot_default))
                {
                    GH_DoStageUIInOut.instance.ShowSkillChangeColorCursor();
                    GH_GameStageDropDriver.instance.ShowNext(false);
                }
                break;
        }
        mLastSkillID = id;
    }

    /// <summary>
    /// Applies the armed skill to the focused or clicked tile. It returns false with no effect when
    /// id differs from mLastSkillID and force is false, and false for ids with no case. Otherwise
    /// it returns the case's result, which stays true unless that case sets it.
    /// </summary>
    public static bool FireSkillItem(int id, bool playAnim = true, bool force = false)
    {
        if (id != mLastSkillID && !force)
            return false;

        // The lower-right panel is re-shown before the switch, so it reappears even when an
        // unknown id returns false below.
        GH_PanelLowerRight._instance.gameObject.SetActive(true);

        bool ret = true;
        switch (id)
        {
            case (int)emItemType.it_pet:
                // Emptiness is read before triggering, because the trigger changes the tile. Only
                // a tile that started empty refreshes the next preview and the empty tiles
                // afterwards.
                bool resetNext = false;
                if (GH_DropSceneTileObject.mFocusTile.IsEmpty())
                {
                    resetNext = true;
                }

                int count = 0;
                GH_DropSceneTileObject.mFocusTile.ReduceICE(10);
                count = GH_DropSceneTileObject.mFocusTile.DoTrigger(GH_GameStageDropDriver.instance.SerialNumber, true);
                GH_GameStageDropDriver.instance.DoAllSkill();
                if (playAnim)
                    GH_GameStageDropDriver.instance.LuanchAnimation(GH_DropSceneTileObject.mTriggerPosition, "chanzi", -10);
                // Success means the trigger reported at least one affected object.
                ret = count>0;

                GH_AudioControl.instance.Play("bubble_pet_appear");
                if (resetNext)
                {
                    GH_GameStageDropDriver.instance.ShowNext();
                    GH_GameStageDropDriver.instance.UpdateEmptyTiles((int)emSkillType.st_special);
                }
                
                break;
            case (int)emItemType.it_skill_super:
                // Both line skills wrap the focused tile in a GH_DropSkillInfo, row-only here and
                // column-only below, and return what DoSkill reports.
                GH_DropSkillInfo infoSuper = new GH_DropSkillInfo();
                infoSuper.mSkillType = emSkillType.st_rowonly;
                infoSuper.mTile = GH_DropSceneTileObject.mFocusTile;
                ret = GH_GameStageDropDriver.instance.DoSkill(infoSuper);
                break;
            case (int)emItemType.it_skill_single:
                GH_DropSkillInfo info = new GH_DropSkillInfo();
                info.mSkillType = emSkillType.st_colonly;
                info.mTile = GH_DropSceneTileObject.mFocusTile;
                ret = GH_GameStageDropDriver.instance.DoSkill(info);
                break;
            case (int)emItemType.it_skill_garden:
                
                break;
            case (int)emItemType.it_skill_global:
                // Each of four recorded names maps to one tile type, which becomes the next drop.
                // An unmatched name leaves the next drop unchanged but still counts as a
                // successful fire.
                if (GH_DropObjectClick.mLastObjectType.Equals("fanqie"))
                {
                    GH_GameStageDropDriver.instance.SetNext(emDropObjecType.dot_tile_0);
                }
                else if (GH_DropObjectClick.mLastObjectType.Equals("qingjiao"))
                {
                    GH_GameStageDropDriver.instance.SetNext(emDropObjecType.dot_tile_2);
                }
                else if (GH_DropObjectClick.mLastObjectType.Equals("suan"))
                {
                    GH_GameStageDropDriver.instance.SetNext(emDropObjecType.dot_tile_3);
                }
                else if (GH_DropObjectClick.mLastObjectType.Equals("tudou"))
                {
                    GH_GameStageDropDriver.instance.SetNext(emDropObjecType.dot_tile_1);
                }
                break;
            case (int)emItemType.it_skill_color_change:
                // Recolouring needs a clicked tile that holds an object. The object's skill type
                // and protect layer are carried over, so only the drop type changes. Without such
                // a tile the case does nothing yet still returns true.
                if (GH_DropObjectClick.mTile != null && GH_DropObjectClick.mTile.dropObject != null)
                {
                    if (GH_DropObjectClick.mLastObjectType.Equals("fanqie"))
                    {
                        GH_DropObjectClick.mTile.dropObject.SetInfo(emDropObjecType.dot_tile_0
                            , GH_DropObjectClick.mTile.dropObject.skillType
                            , GH_DropObjectClick.mTile.dropObject.protectLayer);
                    }
                    else if (GH_DropObjectClick.mLastObjectType.Equals("qingjiao"))
                    {
                        GH_DropObjectClick.mTile.dropObject.SetInfo(emDropObjecType.dot_tile_2
                            , GH_DropObjectClick.mTile.dropObject.skillType
                            , GH_DropObjectClick.mTile.dropObject.protectLayer);
                    }
                    else if (GH_DropObjectClick.mLastObjectType.Equals("suan"))
                    {
                        GH_DropObjectClick.mTile.dropObject.SetInfo(emDropObjecType.dot_tile_3
                            , GH_DropObjectClick.mTile.dropObject.skillType
                            , GH_DropObjectClick.mTile.dropObject.protectLayer);
                    }
                    else if (GH_DropObjectClick.mLastObjectType.Equals("tudou"))
                    {
                        GH_DropObjectClick.mTile.dropObject.SetInfo(emDropObjecType.dot_tile_1
                            , GH_DropObjectClick.mTile.dropObject.skillType
                            , GH_DropObjectClick.mTile.dropObject.protectLayer);
                    }

                    GH_DropObjectClick.mTile.dropObject.DoRotate(10.0f);

                    GH_GameStageDropDriver.instance.ShowNext();
                    GH_AudioControl.instance.Play("TPS_Item");
                }
                break;
            default:
                return false;
        }

        // Common finish for every handled id: resolve pending skills, disarm, restore every button
        // and flag that an item was used.
        GH_GameStageDropDriver.instance.DoAllSkill();
        mLastSkillID = -1;
        OnSkillItemRun();
        GH_GameStageDropDriver.mUseItem = true;
        
        return ret;
    }

    public void ResetIcon()
    {
        // Does nothing until TurnCancel has saved an icon name. After that it restores the icon,
        // clears cancel mode and sets local z back to 0.
        if (!mLastIconName.Equals(string.Empty))
        {
            mSprite.SetSprite(mLastIconName);
            mCancelFlag = false;

            Vector3 v = transform.localPosition;
            v.z = 0;
            transform.localPosition = v;
        }
    }

    public void TurnCancel(bool flag)
    {
        Vector3 v;
        // Entering cancel mode saves the current sprite name for later restore, disables the
        // colliders of all other buttons and moves this button to local z -15.
        if (flag)
        {
            //Replace with cancel.
            mLastIconName = mSprite.CurrentSprite.name;
            mSprite.SetSprite("skillbtn_cancel");
            for (int i = 0, c = GH_PanelSkillItem.instance.mSkillButton.Length; i < c; i++)
            {
                if (GH_PanelSkillItem.instance.mSkillButton[i] != this)
                {
                    GH_PanelSkillItem.instance.mSkillButton[i].EnableButton(false);
                }
            }

            v = transform.localPosition;
            v.z = -15;
            transform.localPosition = v;
        }
        else
        {
            //Replace with Last.
            if (!mLastIconName.Equals(string.Empty))
            {
                mSprite.SetSprite(mLastIconName);
            }
            // Leaving cancel mode re-enables every button, this one included.
            for (int i = 0, c = GH_PanelSkillItem.instance.mSkillButton.Length; i < c; i++)
            {
                GH_PanelSkillItem.instance.mSkillButton[i].EnableButton(true);
            }

            v = transform.localPosition;
            v.z = 0;
            transform.localPosition = v;
        }
        mCancelFlag = flag;
    }

    public void DoSkillCancel()
    {
        GH_PanelSkillInfo._instance.Hide();

        // Works from the static armed id, not this button's mSkillID, so any button can undo
        // whichever skill is armed. The global-picker case hides the panel and re-enables moving
        // drops without re-showing the next preview.
        switch (mLastSkillID)
        {
            case (int)emItemType.it_pet:
                GH_DropTilesBox.Instance().HideTileLight();
                GH_DoStageUIInOut.instance.ShowMainCursor();
                GH_GameStageDropDriver.instance.ShowNext();
                break;
            case (int)emItemType.it_skill_super:
                GH_DropTilesBox.Instance().HideTileLight();
                GH_DoStageUIInOut.instance.ShowMainCursor();
                GH_GameStageDropDriver.instance.ShowNext();
                break;
            case (int)emItemType.it_skill_single:
                GH_DropTilesBox.Instance().HideTileLight();
                GH_DoStageUIInOut.instance.ShowMainCursor();
                GH_GameStageDropDriver.instance.ShowNext();
                break;
            case (int)emItemType.it_skill_garden:
                GH_GameObject_Ref.instance.mBGLight.SetActive(false);
                GH_DoStageUIInOut.instance.ShowMainCursor();
                GH_GameStageDropDriver.instance.ShowNext();
                break;
            case (int)emItemType.it_skill_global:
                GH_GameObject_Ref.instance.mPanelDropObjectSelect.SetActive(false);
                GH_GameStageDropDriver.mEnableMoveDrop = true;
                break;
            case (int)emItemType.it_skill_color_change:
                GH_DropTilesBox.Instance().HideTileLight();
                GH_DoStageUIInOut.instance.ShowMainCursor();
                GH_GameStageDropDriver.instance.ShowNext();
                GH_GameObject_Ref.instance.mPanelDropObjectSelect.SetActive(false);
                break;
        }

        mLastSkillID = -1;
    }

    public void EnableButton(bool able)
    {
        // Only toggles the collider. Tinting is done separately in SetEnable, so a grayed button
        // stays clickable unless this is also called.
        collider.enabled = able;
    }

    public void SetEnable(bool able)
    {
        // Usable buttons get a white tint and an enabled press tween; otherwise they are tinted
        // gray with the tween off.
        if (able)
        {
            mSprite.color = Color.white;
            mCountText.SetColor(Color.white);
            mCountBG.color = Color.white;

            mBtnTween.enabled = true;
        }
        else
        {
            mBtnTween.enabled = false;

            mSprite.color = Color.gray;
            mCountText.SetColor(Color.gray);
            mCountBG.color = Color.gray;
        }
    }

    /// <summary>
    /// Static reset used after a skill fires: every button gets its saved icon back and its
    /// collider enabled, and the info panel is hidden.
    /// </summary>
    public static void OnSkillItemRun()
    {
        for (int i = 0, c = GH_PanelSkillItem.instance.mSkillButton.Length; i < c; i++)
        {
            GH_PanelSkillItem.instance.mSkillButton[i].ResetIcon();
            GH_PanelSkillItem.instance.mSkillButton[i].EnableButton(true);
        }
        GH_PanelSkillInfo._instance.Hide();
    }
}
