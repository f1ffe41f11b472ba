/*
 * When the final bonus ends, sets the clear-time flag, advances the stage and turns on auto-fill.
 */
using UnityEngine;

public class GH_FinalBonus : MonoBehaviour {

  void Start() {
  }

  void OnEnd() {
    GH_GameStageDropDriver.instance.mClearTime = true;
    GH_GameStageDropDriver.instance.ClearNext();
    GH_DropBonuceTime.instatce.enableAutoFillEmpty = true;
  }
}
