using UnityEngine;

public class GH_PanelHuoDong : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Closes the event notice panel.
	/// </summary>
	private void OnClickClose()
	{
		GH_UIManager.Hide("_PanelNoticeHuoDong");
	}
}
