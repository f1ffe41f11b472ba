using UnityEngine;

/// <summary>
/// Holds only an item id; the click does nothing.
/// </summary>
public class GH_AddtionItemDefine : MonoBehaviour {

	public int mAddtionId = 0;//物品id

	// Use this for initialization
	void Start () {

	}

	public void OnClick() {

	}
}
