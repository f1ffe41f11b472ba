using UnityEngine;

public class GH_OnClickLevelRecommend : MonoBehaviour {

    public GH_LevelItemDefine mItem;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	    
	}

    /// <summary>
    /// Opens the recommended level through its item, then closes the unlock panel.
    /// </summary>
    void OnClickLevelRec()
    {
        mItem.OnClick();
        GH_UIManager.Hide("_PanelUnlockLevel");
    }
}
