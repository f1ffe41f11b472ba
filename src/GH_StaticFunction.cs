/*
 * Holds static callbacks for game events. Only OnScoreDelegate and AnimationCompleteDelegate do
 * any work; the other methods have empty bodies.
 */
using UnityEngine;

public class GH_StaticFunction {
    
    public static void OnScoreDelegate(int index, int param)
    {
        // Index -1 takes one from the star count and adds param to the score; once the count
        // reaches zero or below, the level result is posted with the current score. Index -2 is
        // ignored, and any other index adds param to that panel slot.
        if (index == -1) {
            GH_SA_StarLauncher.mStarCount -= 1;
            GH_DropScore.instance.AddScore(param);

            if (GH_SA_StarLauncher.mStarCount <= 0) {
                Net_Post.OnLevelFinished(GH_LocalPlayer.Instance().mCurrentLevelID, GH_DropScore.instance.score, GH_Application.mSynId, GH_AddScoreItem.mLastIndex, 1);
            }
        } else {
            if (index == -2) {
            } else {
                GH_PanelScore.instance.AddValue(index, param);
            }
        }
    }

    public static void AnimationCompleteDelegate(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    {
        // Unsubscribes before deactivating the object, so the handler fires once per subscription.
        ani.AnimationCompleted -= AnimationCompleteDelegate;
        ani.gameObject.SetActive(false);
    }

    public static void LevelTimeUp(int param) {
    }

    public static void OnGradingChanged(int val) {
    }

    public static void OnLifeChanged(int val) {
    }

    public static void OnMaxLifeChanged(int val) {
    }

    public static void OnTotalStarChanged(int val) {
    }

    public static void OnLocalLevelStateChanged(int id, bool flag) {
    }

    public static void OnLocalLevelStarChanged(int id, int starCount) {
    }

    public static void OnLocalLevelScoreChanged(int id, int score) {
    }
}
