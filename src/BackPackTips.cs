/*
 * Shows an item tooltip next to a given position. Show loads the item's title and description
 * through SetItemInfo, sizes the background from the description length, and lays out the title,
 * the text and an optional use button. The use button posts an item-use request and then closes
 * the tip, and clicking the tip itself also closes it.
 */
using UnityEngine;

public class BackPackTips : MonoBehaviour
{
	public tk2dTextMesh mTitle;
	public tk2dTextMesh mText;
	public tk2dUIItem clickItem;
	public tk2dSlicedSprite mPopTip;
	private int mTextLength;
	private float mPopTipsLength;
	private bool showBtn;
	private int mItemid;

	private void Start()
	{
		clickItem.OnClick += OnClickItem;
		GetComponent<tk2dUIItem>().OnClick += OnClickClose;
	}

	public void Show(Vector3 position, int itemid = 0)
	{
		gameObject.SetActive(true);
		mItemid = itemid;
		// SetItemInfo fills showBtn and mPopTipsLength, and the layout below depends on both.
		SetItemInfo(itemid);
		clickItem.gameObject.SetActive(showBtn);
		if (!showBtn)
		{
			mPopTip.dimensions = new Vector2(mPopTipsLength, 70f);
			mTitle.transform.localPosition = new Vector3(0f, mPopTip.dimensions.y / 2f - 20f, -1f);
			mText.transform.localPosition = new Vector3(0f, -mPopTip.dimensions.y / 2f + 20f, -1f);
		}
		else
		{
			mPopTip.dimensions = new Vector2(mPopTipsLength, 120f);
			mTitle.transform.localPosition = new Vector3(0f, mPopTip.dimensions.y / 2f - 20f, -1f);
			mText.transform.localPosition = new Vector3(0f, mPopTip.dimensions.y / 2f - 50f, -1f);
			clickItem.transform.localPosition = new Vector3(0f, -mPopTip.dimensions.y / 2f + 35f, -1f);
		}
		transform.position = position + new Vector3(mPopTip.dimensions.x / 2f + 30f, 0f, -3f);
	}

	private void OnClickItem()
	{
		// For ids 8012 and 8013 the request is sent only while current life is below max life;
		// otherwise a pop-up message is shown instead.
		if (mItemid == 8012 || mItemid == 8013)
		{
			GH_LocalPlayer player = GH_LocalPlayer.Instance();
			int life = player.GetProperty(emPP.pp_life);
			int maxLife = player.GetProperty(emPP.pp_maxlife);
			if (life < maxLife)
			{
				Net_Post.OnItemUse(mItemid);
			}
			else
			{
				GH_PopTips.Show("生命已满，不能使用", 0.75f);
			}
		}
		else
		{
			Net_Post.OnItemUse(mItemid);
		}
		OnClickClose();
	}

	private void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	public void SetItemInfo(int id)
	{
		GH_ObjDefine define = null;
		GH_ObjDefineManager.instance.Get(id, ref define);
		showBtn = int.Parse(define.mBackPackUse) == 1;
		string title = define.mBaseRes;
		string desc = define.mDesc;
		mText.Text = desc;
		mTitle.Text = title;
		mTextLength = mText.Text.Length;
		// The width is 22 units per character, so a 10-character description gives a tip 220 units
		// wide.
		mPopTipsLength = 22f * mTextLength;
	}
}
