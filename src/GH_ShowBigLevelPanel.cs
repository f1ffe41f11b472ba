/*
 * On press, shows the rank panel and starts the small panel's fade-out and shrink together; the
 * fade-out then deactivates it.
 */
using UnityEngine;

//类说明：按下时显示排行面板，并渐隐、缩小选关小面板
public class GH_ShowBigLevelPanel : MonoBehaviour 
{
	public GameObject mBigLevelPanel;
	public GameObject mSmallLevelPanel;
	public GameObject mPanelRank;
	
	void Start ()
	{
	
	}
	
	void OnDown()
	{
		mPanelRank.SetActive (true);
		mSmallLevelPanel.GetComponent<GH_PanelLevelSelect> ().FadeOutSmallPanel ();
		mSmallLevelPanel.GetComponent<GH_PanelLevelSelect> ().ScaleDownSmallPanel ();
	}
}
