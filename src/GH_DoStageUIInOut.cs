/*
 * Keeps a static reference to the most recently awakened instance. Offers shortcuts that switch
 * the shared CustomCursor to slot 0, 2 or 1, and does nothing when no CustomCursor exists.
 */
using UnityEngine;

public class GH_DoStageUIInOut : MonoBehaviour {
    public GameObject mPanelCountdown;
    public GameObject mPanelSocre;
    public static GH_DoStageUIInOut instance = null;

	void Awake () 
    {
        instance = this;
	}

    public void ShowMainCursor()
    {
        if (CustomCursor.instance != null)
        {
            CustomCursor.instance.activeIndex = 0;
        }
    }

    public void ShowSkillTriggerCursor()
    {
        if (CustomCursor.instance != null)
        {
            CustomCursor.instance.activeIndex = 2;
        }
    }

    public void ShowSkillChangeColorCursor()
    {
        if (CustomCursor.instance != null)
        {
            CustomCursor.instance.activeIndex = 1;
        }
    }
}
