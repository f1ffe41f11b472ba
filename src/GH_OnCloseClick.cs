/*
 * Deactivates the target object on click, if one is set.
 */
using UnityEngine;

public class GH_OnCloseClick : MonoBehaviour
{
	public GameObject mTarget;

	// Use this for initialization
	void Start()
	{
	
	}

	public void OnClick()
	{
		if (mTarget != null) {
			mTarget.SetActive(false);
		}
	}
}
