/*
 * Represents one board cell in the scene: shows its background, ice and highlight layers, flashes
 * an ice glint at random intervals while ice is visible, and turns a click into item use according
 * to mOnClickType. Modes 0, 5 and 6 store the cell in the shared mFocusTile and mTriggerPosition,
 * post the item use and fire the matching skill item. Mode 1 opens the object-select panel.
 * ShowTileLight sets the mode, which starts at 0.
 */
using System;
using UnityEngine;

public class GH_DropSceneTileObject : UnityEngine.MonoBehaviour
{
	public GH_TileSide[] mTileSides;
	
	/// <summary>
	/// Shared by all cells: the last cell chosen for an item, read by the skill code through this
	/// static.
	/// </summary>
	public static GH_DropTile mFocusTile = null;
	public GH_DropTile mTile;
	public int mOnClickType = 0;
	
	public GameObject mTileBG;
	public GameObject mTileICE;
	public GameObject mTileLight;
	public GameObject mTileGoldLight;
	
	public static Vector3 mTriggerPosition;
	
	protected float mIceLightTimeDelta = 0.0f;
	protected float mNextIceLightTime = 0.0f;
	protected Transform mTransTemp;

	void Awake()
	{
		mTransTemp = transform;
		// The first glint comes 1 to 20 seconds after Awake; each later one comes 5 to 20 seconds
		// after the previous.
		mNextIceLightTime = UnityEngine.Random.Range(1.0f,20.0f);
	}
	
	void Update()
	{
		RandomIceLight();
	}
	
	void RandomIceLight()
	{
		// The timer does not advance while the ice is hidden, so the wait resumes when the ice is
		// shown again.
		if(!mTileICE.activeSelf)
		{
			return;
		}
		mIceLightTimeDelta += Time.deltaTime;
		if(mIceLightTimeDelta >= mNextIceLightTime)
		{
			mNextIceLightTime = UnityEngine.Random.Range(5.0f,20.0f);
			mIceLightTimeDelta = 0.0f;
			Vector3 pos = mTransTemp.localPosition;
			GH_GameStageDropDriver.instance.LuanchAnimation(pos,"ice_light",-9.0f);
		}
	}
	
	void OnClick()
	{
		// Stays true except in modes 5 and 6, which take FireSkillItem's result; a false result
		// makes the driver update empty tiles with 9.
		bool flag = true;
		switch(mOnClickType)
		{
		case 0:
			if(mTile != null)
			{
				mFocusTile = mTile;
				mTriggerPosition = mTransTemp.localPosition;
				Net_Post.OnItemUse(8000);
				GH_DropSkillClick.FireSkillItem(8000,true);
				GH_DropTilesBox.Instance().HideTileLight();
			}
			break;
		case 1:
			if(mTile != null)
			{
				GH_GameObject_Ref.instance.mPanelDropObjectSelect.SetActive(true);
				emDropObjecType type = mTile.dropObject.dropobjType;
				// Each argument is false only for the object type the cell already holds, passed
				// in the order type 0, 2, 3, 1.
				GH_GameObject_Ref.instance.mPanelDropObjectSelect.GetComponent<GH_PanelDropObjectSelect>().Show(
					type != emDropObjecType.dot_tile_0,
					type != emDropObjecType.dot_tile_2,
					type != emDropObjecType.dot_tile_3,
					type != emDropObjecType.dot_tile_1);
				GH_DropObjectClick.mType = 1;
				GH_DropObjectClick.mTile = mTile;
				
				GH_DropTilesBox.Instance().HideTileLight();
				// Switches this cell to mode -1, so further clicks on it match no case until
				// ShowTileLight sets a new mode.
				ShowTileLight(true,-1);
			}
			break;
		case 5:
			mFocusTile = mTile;
			mTriggerPosition = mTransTemp.localPosition;
			Net_Post.OnItemUse(8003);
			flag = GH_DropSkillClick.FireSkillItem(8003,true);
			GH_DropTilesBox.Instance().HideTileLight();
			break;
		case 6:
			mFocusTile = mTile;
			mTriggerPosition = mTransTemp.localPosition;
			Net_Post.OnItemUse(8001);
			flag = GH_DropSkillClick.FireSkillItem(8001,true);
			GH_DropTilesBox.Instance().HideTileLight();
			break;
		case 7:
			break;
		}
		
		if(!flag)
		{
			GH_GameStageDropDriver.instance.UpdateEmptyTiles(9);
		}
		
		// Every click, in any mode, ends by showing the main cursor and reporting the click to the
		// newbie guide.
		GH_DoStageUIInOut.instance.ShowMainCursor();
		GH_NewbieGuide.instance.OnHideEvent(GH_NG_Event.emNG_Hide_Event.ONCLICK_TILEOBJECT);
	}
	
	public void InitTileSide()
	{
		for(int i=0,max=mTileSides.Length;i<max;i++)
		{
			mTileSides[i].InitSide(mTile);
		}
	}
	
	/// <summary>
	/// Toggles the blink object on every visible tile side that has one.
	/// </summary>
	public static void ShowSideBlink(bool flag)
	{
		for(int i=0,max=GH_TileSide.mTileSideVisible.Count;i<max;i++)
		{
			if(GH_TileSide.mTileSideVisible[i].mBlink != null)
			{
				GH_TileSide.mTileSideVisible[i].mBlink.SetActive(flag);
			}
		}
	}
	
	/// <summary>
	/// An empty sprName keeps the current sprite and colour; alpha is applied only together with a
	/// new sprite.
	/// </summary>
	public void ShowBG(bool show,string sprName="",float alpha = 1.0f)
	{
		if(!sprName.Equals(String.Empty))
		{
			mTileBG.GetComponent<tk2dSprite>().SetSprite(sprName);
			mTileBG.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,alpha);
		}
		mTileBG.SetActive(show);
	}
	
	public void ShowICE(bool show, string sprName="")
	{
		if(!sprName.Equals(String.Empty))
		{
			mTileICE.GetComponent<tk2dSprite>().SetSprite(sprName);
		}
		mTileICE.SetActive(show);
	}
	
	/// <summary>
	/// Also sets the click mode, so hiding the light with a new type still changes what a click
	/// does.
	/// </summary>
	public void ShowTileLight(bool show, int type)
	{
		mTileLight.SetActive(show);
		mOnClickType = type;
	}
	
	public void ShowTileGoldLight(bool show)
	{
		mTileGoldLight.SetActive(show);
	}
}
