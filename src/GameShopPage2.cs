/*
 * Activates the package page and gives every package its remaining time before refreshing its
 * prices.
 */
using UnityEngine;

public class GameShopPage2 : MonoBehaviour {

    public GameShopItem2[] item2;
    // Use this for initialization
	void Start () {
	
	}
	
	public void Show(int time) {        
		gameObject.SetActive(true);
        for (int i = 0; i < item2.Length; i++)
        {
            item2[i].RefushUI(time);
            item2[i].Show();
        }
	}
}
