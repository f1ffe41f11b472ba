/*
 * Turns a purchase parameter string into a full buy address that carries the session's identity
 * values. Awake exposes the panel through instance.
 */
using UnityEngine;

public class GH_PanelPurchase : MonoBehaviour
{
    public static GH_PanelPurchase instance = null;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {

    }

    public void LoadURL(string buyUrl)
    {
        // Marks the "&sig", "&appid" and "%2B" sequences with "$" so they are not read as separate
        // parameters once nested inside the outer query string.
        buyUrl = buyUrl.Replace("&sig", "$sig");
        buyUrl = buyUrl.Replace("&appid", "$appid");
        buyUrl = buyUrl.Replace("%2B", "$BBB");

        string url = "http://qqgameplatcdn.qq.com/social_hall/app_frame/?appid=YOUR_APP_ID&param=buybox" + buyUrl;
        url += "&openid=" + GH_Application.mOpenID;
        url += "&openkey=" + GH_Application.mOpenKey;
        url += "&pf=" + GH_Application.mPF;
        url += "&pfkey=" + GH_Application.mPFKey;
    }

    void OnClose()
    {
    }
}
