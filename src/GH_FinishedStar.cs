/*
 * One end-of-game star. Show replays its scale and alpha tweens, activates it and schedules its
 * sound after mAudioTime seconds. OnShowEnd skips stars earned before, plays the result audio on
 * the last star, and launches reward sprites toward the token and life icons. mStarCount and
 * mLastStarCount are static and shared by every star.
 */
using UnityEngine;

public class GH_FinishedStar : MonoBehaviour {
    public GH_TweenScale mTweenScale;
    public GH_TweenAlpha mTweenAlpha;
    public int index = 0;
    public float mAudioTime = 0.0f;

    public static int mStarCount = 0;
    public static int mLastStarCount = 0;

	void Start () 
    {
	}

    public void Show()
    {
        mTweenScale.Reset();
        mTweenScale.enabled = true;
        mTweenScale.Play(true);
        mTweenAlpha.Reset();
        mTweenAlpha.enabled = true;
        mTweenAlpha.Play(true);

        gameObject.SetActive(true);

        Invoke("PlayStarAudio", mAudioTime);
    }

    public void Hide()
    {
        mTweenScale.enabled = false;
        mTweenAlpha.enabled = false;

        gameObject.SetActive(false);
    }

    void PlayStarAudio()
    {
        // Only indexes 1 to 3 have a sound; any other index stays silent.
        if (index == 1)
        {
            GH_AudioControl.instance.Play("TPS_Inbox1");
        }
        else if (index == 2)
        {
            GH_AudioControl.instance.Play("TPS_Inbox2");
        }
        else if (index == 3)
        {
            GH_AudioControl.instance.Play("TPS_Inbox3");
        }
    }

    void OnShowEnd()
    {
        // Example: with mLastStarCount 1 and mStarCount 3, star 1 returns here, stars 2 and 3
        // launch rewards, and only star 3 plays the result audio.
        if (index <= mLastStarCount)
        {
            return;
        }

        if (index == mStarCount)
        {
            GH_PanelGameEnd.mInstance.PlayResAudio();
        }

        GH_PanelGameEnd end = GH_PanelGameEnd.mInstance;
        Vector3 pos = transform.position;
        Vector2 p = Vector2.zero;

        if (end.rewardJinDounCount > 0)
        {
            // Each reward starts at the star with a random horizontal offset of up to 20 units and
            // a random third argument between 0.8 and 1.0.
            p.x = pos.x + UnityEngine.Random.Range(-20.0f, 20.0f);
            p.y = pos.y;
            GH_BezierSpriteEffect.LuanchStarReward(p, end.mIconJinDou.transform.position, UnityEngine.Random.Range(0.8f, 1.0f),
                "sicon_token");
        }

        if (end.rewardLifeCount > 0)
        {
            p.x = pos.x + UnityEngine.Random.Range(-20.0f, 20.0f);
            p.y = pos.y;
            GH_BezierSpriteEffect.LuanchStarReward(p, end.mIconLife.transform.position, UnityEngine.Random.Range(0.8f, 1.0f),
                "sicon_life");
        }
    }
}
