using UnityEngine;
/// <summary>
/// 洋葱机生成物4，清除棋盘上的所有果篮
/// </summary>
public class GH_ClearAllLayer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Uses the item that clears all layers: tells the server, clears the board, closes the skill
    /// UI and plays the effect.
    /// </summary>
    void OnClickClearLayer()
    {
        //发送消息
        Net_Post.OnItemUse(8002);
        //棋盘下落
        GH_GameStageDropDriver.instance.ShowNext(true);
        GH_GameObject_Ref.instance.mBGLight.SetActive(false);
        //清除掉【进去就循环】
        GH_GameStageDropDriver.instance.DoClearAllLayer();
        //技能面板取消
        GH_PanelSkillItem.instance.TurnButtonCancel();

        //开启按钮面板
        GH_PanelLowerRight._instance.gameObject.SetActive(true);
        //技能文字消失
        GH_PanelSkillInfo._instance.Hide();
        //爆炸特效
        GH_GameStageDropDriver.instance.LuanchAnimation(Vector3.zero, "clearalllayer", -30, false);

        GH_GameStageDropDriver.instance.UpdateEmptyTiles(10);
        GH_NewbieGuide.instance.OnHideEvent(GH_NG_Event.emNG_Hide_Event.ONCLICK_TILEOBJECT);
    }
}
