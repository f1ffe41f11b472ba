/*
 * On click, posts the ship-goods request; in server-simulate mode the panel also hides itself
 * first.
 */
using UnityEngine;

public class GH_PanelPaySync : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }

    void OnClick()
    {
        if (GH_Application.mEnableServerSimulate)
        {
            gameObject.SetActive(false);
        }

        Net_Post.OnShipGoods();
    }
}
