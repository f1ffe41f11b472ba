/// <summary>
/// Declares the newbie-guide event IDs: emNG_Event values that count down toward showing a guide
/// step, and emNG_Hide_Event values that trigger closing the current step.
/// </summary>
public class GH_NG_Event
{
    public enum emNG_Event
    {
        DEFAULT = -1,
        NEW_STEP,                    //新步骤
        NEXT_STEP,                   //下一步骤
        FIRST_CLICK,                 //玩家第一次进入
        LEVEL_START = 3,
    } ;
    
    public enum emNG_Hide_Event
    {
        DEFAULT = -1,
        ONCLICK_SKILLPANEL=0,            //关卡一,点击界面开关技能工具栏
        ONCLICK_SELECTPANEL,            //关卡一,点击界面开关关卡选择栏
        ONCLICK_TILEOBJECT,  //关卡一，点击方块消除
    } ;
}
