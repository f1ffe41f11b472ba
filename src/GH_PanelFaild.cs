using UnityEngine;

/// <summary>
/// No behaviour beyond empty lifecycle methods.
/// </summary>
public class GH_PanelFaild : MonoBehaviour {

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
