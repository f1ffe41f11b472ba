using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class GH_ScreenBlinkEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
