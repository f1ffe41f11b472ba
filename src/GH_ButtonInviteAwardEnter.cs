/*
 * Opens the invite award panel on click when networking is off; otherwise it sends an invite info
 * request.
 */
using UnityEngine;

public class GH_ButtonInviteAwardEnter : MonoBehaviour {
	void Start () {
	
	}
	
	public void OnClick () {
            if (!GH_Application.mEnableNet)
            {
                GH_UIManager.Show("_PanelInviteAward", emUIArea.mid_center);
            }
            else
            {
                Net_Post.OnApplyInviteInfo(1, 0, 0);
            }
	}
}
