// Templates of the level scene: the drop tip and the objects that GH_Main's pools clone.
using UnityEngine;

/// <summary>
/// mDropObjectTip is used as it is, as the column tip; every other field is the template of the pool
/// of the same name in GH_AllocaterName.
/// </summary>
public class GH_DropTemplate_Ref : MonoBehaviour {
	public GameObject mDropObjectTip;

	public GameObject mDropObject;
	public GameObject mDropStar;
	public GameObject mDropTileObject;
	public GameObject mDropSceneMoveable;
	public GameObject mDropBulletObject;
	public GameObject mUpDownBubble;
	public GameObject mRowLight;
	public GameObject mColumnLight;
	public GameObject mBombExplode;
	public GameObject mTk2dSpriteAnimation;
	public GameObject mNoticeSprite;
	public GameObject mNoticeScore;
	public GameObject mComboNotice;
	public GameObject mDeadObj;
	public GameObject mBezierSprite;

	public static GH_DropTemplate_Ref instance = null;

	void Awake () {
		instance = this;
	}
}
