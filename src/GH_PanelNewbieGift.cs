/*
 * Offers the newbie gift: claiming posts a payment request for the newbie gift item with count 1
 * and closes the panel, while close only hides it.
 */
using UnityEngine;

public class GH_PanelNewbieGift : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    //领取
    void OnClickLingQu()
    {
        Net_Post.ApplyPaymentInfo(0, 0, (int)GH_GameDefine.emItemSpecialID.newbieGift, 1);
        GH_UIManager.Hide("_PanelNewbieGift");
    }
    void OnClickClose()
    {
        GH_UIManager.Hide("_PanelNewbieGift");
    }

}
