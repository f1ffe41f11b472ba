using UnityEngine;

public class GH_ButtonNewbieGift : MonoBehaviour
{
	void Start () 
    {
	
	}

    // Update is called once per frame
    void Update()
    {

    }

	/// <summary>
	/// Always opens the panel locally, whether online or not.
	/// </summary>
	void OnClick()
    {
        //请求新手卷信息
        GH_UIManager.Show("_PanelNewbieGift", emUIArea.mid_center);
	}
}
