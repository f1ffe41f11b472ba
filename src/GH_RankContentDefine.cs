using UnityEngine;

/// <summary>
/// Holds references to up to five item objects of one ranking entry, set in the inspector.
/// </summary>
public class GH_RankContentDefine : MonoBehaviour {
	public GameObject[] gameItem = new GameObject[5];
	// Use this for initialization
	void Start () {
	
	}
	
}
