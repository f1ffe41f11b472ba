/*
 * On click, opens the friend rank panel when networking is off; otherwise it sends a friend rank
 * request instead.
 */
using UnityEngine;

public class GH_ButtonFriendRankEnter : MonoBehaviour
{
	void Start () 
    {
	
	}

    void OnClick()
    {
        if (!GH_Application.mEnableNet)
        {
            GH_UIManager.Show("_PanelFriendRank", emUIArea.mid_center);
        }

        else
        {
            Net_Post.OnApplyFriendRank(1, false);
        }
    }
}
