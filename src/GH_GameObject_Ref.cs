// Scene objects the scripts share: UI roots and layers, map, arrow, panels, board marks and doors.
using UnityEngine;

/// <summary>
/// One per scene; the scene fills in the objects it has and the scripts reach them through instance.
/// The four board arrays hold one object per column.
/// </summary>
public class GH_GameObject_Ref : MonoBehaviour {
	public GameObject mMiddleCenterRoot;
	public GameObject mUIRoot;
	public GameObject mMaskLayer;
	public GameObject mLoadingInfo;

	public GameObject mDropMap;
	public GH_MapArrow mArrow1;
	public GameObject mButtonNewbieGift;
	public GameObject mGameEnterRef;

	public GameObject mPanelShangCheng;
	public GameObject mPanelBeiBao;
	public GameObject mPanelExit;
	public GameObject mPanelPopup;
	public GameObject mPanelSkill;
	public GameObject mPanelAddScore;
	public GameObject mPanelDropObjectSelect;

	public GameObject mBGLight;
	public GameObject mFinalBonus;
	public GameObject mLevelComplete;

	public GameObject[] mDropTopMark;
	public GameObject[] mDropTopDoor;
	public GameObject[] mDropBottomMark;
	public GameObject[] mDropBottomDoor;

	public static GH_GameObject_Ref instance = null;

	void Awake () {
		instance = this;
	}
}
