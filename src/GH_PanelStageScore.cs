// The level's score display, where the stars of the add-score effect fly to.
using UnityEngine;

public class GH_PanelStageScore : MonoBehaviour {
	public static GH_PanelStageScore instance = null;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// World position of this panel, the end point of the flying stars.
	/// </summary>
	public Vector3 noticePos
	{
		get { return transform.position; }
	}
}
