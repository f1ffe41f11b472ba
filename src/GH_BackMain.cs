/*
 * A click opens the exit panel by calling its Show with 1.
 */
using UnityEngine;

public class GH_BackMain : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		GH_GameObject_Ref.instance.mPanelExit.GetComponent<GH_PanelExit>().Show(1);
	}
}
