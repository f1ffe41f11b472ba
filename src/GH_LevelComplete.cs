/*
 * Hides its own object when OnEnd runs. Only when mShowFinalBonus is set does it also show the
 * final bonus, clear the stage and turn on auto-fill.
 */
using UnityEngine;
public class GH_LevelComplete : MonoBehaviour
{
    public bool mShowFinalBonus;
    void Start()
    {
    }
    void OnEnd()
    {
        gameObject.SetActive(false);
    if (!mShowFinalBonus)
    {
        return;
    }
    GH_GameStageDropDriver.instance.ShowFinalBonus();
    GH_GameStageDropDriver.instance.mClearTime = true;
    GH_GameStageDropDriver.instance.ClearNext();
    GH_DropBonuceTime.instatce.enableAutoFillEmpty = true;
    }
}
