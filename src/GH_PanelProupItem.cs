/*
 * Switches a popup slot between its two states: with isItem true only haveItem is shown, otherwise
 * only Item.
 */
using UnityEngine;

public class GH_PanelProupItem : MonoBehaviour
{
    public GameObject Item;
    public GameObject haveItem;

    public void Show(bool isItem)
    {
        if (isItem)
        {
            haveItem.SetActive(true);
            Item.SetActive(false);
        }
        else
        {
            haveItem.SetActive(false);
            Item.SetActive(true);
        }
    }

}
