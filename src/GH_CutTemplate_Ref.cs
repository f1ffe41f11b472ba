// Templates that the level's panels clone: the target item of GH_PanelScore.
using UnityEngine;

public class GH_CutTemplate_Ref : MonoBehaviour {
	public GameObject mScoreItem;

	public static GH_CutTemplate_Ref instance = null;

	void Awake () {
		instance = this;
	}
}
