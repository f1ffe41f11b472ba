/*
 * A cell of the backpack grid. Assigning Data stores it through the base class and redraws the
 * icon, count and item ID from a BackPackItemData. Clicking the icon finds the backpack panel
 * through GH_GameObject_Ref and shows its tips at this cell's world position for that ID.
 */
using UnityEngine;

/// <summary>
/// 增加物品显示模块
/// 该界面最下部显示
/// </summary>
public class GameBackpack_Item : GH_GridItem
{
    public tk2dSprite sprite;
    public EasyFontTextMesh textMesh;
    public tk2dUIItem iconItem;
    private int itemId;
    void Start()
    {
        iconItem.OnClick += new System.Action(this.IconOnClick);
    }

    public override object Data
    {
        get
        {
            return base.Data;
        }
        set
        {
            base.Data = value;
            updateView();
        }
    }

    private void updateView()
    {
        // Data must be a BackPackItemData for this cast to succeed.
        BackPackItemData tempData = (BackPackItemData)data;
        textMesh.Text = "x"+tempData.Count.ToString();
        itemId = tempData.ItemId;
        sprite.SetSprite(tempData.SpriteName);
    }

    private void IconOnClick()
    {
        GameBackpack bagPanel=GH_GameObject_Ref.instance.mPanelBeiBao.GetComponent<GameBackpack>();
        bagPanel.tips.Show(this.transform.position, itemId);
    }
}
