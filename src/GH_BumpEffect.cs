/*
 * Plays a chain of scale tweens on mTargetObject at timed intervals. While enabled, Update counts
 * mDelta down and calls Play, which starts the first tween. Each OnTweenEnd starts the next tween
 * until all have run, then resets the target's scale and sends callWhenFinished to eventReceiver.
 * In loop mode the next wait is a random 1 to 2 seconds; otherwise the effect turns itself off
 * after one play. Play also shows the text that ShowText built from a list of skill effects and
 * itemId.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_BumpEffect : MonoBehaviour
{
    public int itemId = 0;
    public GH_TweenScale[] mTweener = null;
    public GameObject mTargetObject = null;
    public string callWhenFinished = string.Empty;
    public GameObject eventReceiver = null;
    public bool mLoop = true;
    public float mPlayDelta = 2.5f;

    protected int mTweenIndex = 0;
    protected bool mEnable = false;

    protected float mDelta = 2.5f;
    private string msgTrext = string.Empty;
    /**
     *初始化
     */ 
    private void Start()
    {
        mDelta = mPlayDelta;
        for(int i = 0, imax = mTweener.Length; i < imax; i++)
        {
            // Every tween in the chain animates the same target object.
            mTweener[i].mTargetGameObject = mTargetObject;
        }
        // Overrides the mPlayDelta value set above, so the first play comes after a random wait of
        // 1 to 2 seconds unless Play(float) sets the delay first.
        mDelta = Random.Range(1.0f, 2.0f);
    }

    private void Update()
    {
		if(mEnable == false)
		{
		    return;	
		}
		mDelta -= Time.deltaTime;
        // For example, with mDelta at 1.5 and 60 frames a second, the chain starts after about 90
        // frames.
        if (mDelta <= 0 )
        {
            Play();
			// Non-looping: stop after this play and restore mPlayDelta as the wait for the next
			// enable. Looping: wait a fresh random 1 to 2 seconds.
			if(mLoop == false)
            {
				enableEffect = false;
                mDelta = mPlayDelta;
			}
			else
			{
                mDelta = Random.Range(1.0f, 2.0f);
			}
		}
	}
    /// <summary>
    /// Starts the countdown. The first play comes after delta seconds, and delta also becomes the
    /// wait restored after a non-looping play.
    /// </summary>
    public void Play(float delta)
    {
        mDelta = delta;
        mPlayDelta = mDelta;
        enableEffect = true;
    }
    /// <summary>
    /// 被播放
    /// </summary>
    private void Play()
    {
        // Every play restarts from the first tween, and OnTweenEnd starts the rest in order.
        mTweener[0].Reset();
        mTweener[0].Play(true);
        mTweener[0].enabled = true;
        // Shows text only when itemId is non-zero and the skill panel exists. The text is whatever
        // the last ShowText left, which is empty before any call.
        if (itemId != 0 && GH_PanelSkillItem.instance != null)
        {
            GH_PanelSkillItem.instance.effectmsg.Show(this.gameObject.transform.position, msgTrext);
        }
        mTweenIndex = 0;
    }
    /**
     *结束
     */ 
    private void OnTweenEnd()
    {
        // Each call moves the chain one step. With three tweens, the first two ends start tweens 1
        // and 2, and the third end finishes the chain.
        mTweenIndex++;
        if(mTweenIndex >= mTweener.Length)
        {
            // Puts the target back to unit scale after the last tween.
            mTargetObject.transform.localScale = Vector3.one;
            if (eventReceiver != null && string.IsNullOrEmpty(callWhenFinished) == false)
            {
            	eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            mTweener[mTweenIndex].Reset();
            mTweener[mTweenIndex].Play(true);
            mTweener[mTweenIndex].enabled = true;
        }
    }
    /// <summary>
    /// Setting this to false pauses the countdown in Update without resetting mDelta.
    /// </summary>
    public bool enableEffect
    {
        get
        {
            return mEnable;
        }
        set
        {
            mEnable = value;
        }
    }

    public void ShowText(List<int> mArrEffect)
    {
        // str lives outside the loop, so an entry with no match for this itemId keeps the text of
        // an earlier match. The last matching entry wins: itemId 8000 with [se_remove, se_same]
        // ends with the se_same text. An empty list leaves msgTrext as it was.
        string str = string.Empty;
        for (int i = 0; i < mArrEffect.Count;i++ )
        {
            switch (mArrEffect[i])
            {
                case (int)GH_Skill_Service.emSKILL_EFFECT.se_remove:
                    if (itemId == 8000)
                    {
                        str = "直接铲走冰块";
                    }

                    break;
                case (int)GH_Skill_Service.emSKILL_EFFECT.se_filleffect:
                    if (itemId == 8004)
                    {
                        str = "把水果变成想要的结构！";
                    }
                    if (itemId == 8005)
                    {
                        str = "把水果变成想要的结构！";
                    }
                    break;

                case (int)GH_Skill_Service.emSKILL_EFFECT.se_changeitem:
                    if (itemId == 8004)
                    {
                        str = "把其他水果变成要收集的！";
                    }
                    if (itemId == 8005)
                    {
                        str = "把其他水果变成要收集的！";
                    }
                    if (itemId == 8000)
                    {
                        str = "直接铲走要收集的水果！";
                    }
                    break;

                case (int)GH_Skill_Service.emSKILL_EFFECT.se_removeline:
                    if (itemId == 8001)
                    {
                        str = "直接消除洋葱那列！";
                    }
                    break;

                case (int)GH_Skill_Service.emSKILL_EFFECT.se_fill:
                    if (itemId == 8004)
                    {
                        str = "把水果变成想要的个数！";
                    }
                    if (itemId == 8005)
                    {
                        str = "把水果变成想要的个数！";
                    }
                    break;

                case (int)GH_Skill_Service.emSKILL_EFFECT.se_same:
                    if (itemId == 8000)
                    {
                        str = "危险！立刻铲走到顶水果！";
                    }

                    if (itemId == 8003)
                    {
                        str = "危险！立刻消除一排水果！";
                    }
                    break;
            }
            msgTrext = str;
        }
    }
}
