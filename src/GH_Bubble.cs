/*
 * Shows a bubble that follows a GH_DropObject and runs it through a fixed sequence. ShowBubble
 * plays three scale tweens and names PlayAnimation as the third tween's callWhenFinished.
 * PlayAnimation plays an up or down clip and schedules HideBubble for three seconds later.
 * HideBubble plays three alpha tweens and names DisActiveBubble as the last one's
 * callWhenFinished, which deactivates the object. While the bubble is active, FixedUpdate keeps it
 * at the target's position plus the stored offset.
 */
using UnityEngine;

public class GH_Bubble : MonoBehaviour
{

    public GH_TweenScale mBubble1 = null; 
	public GH_TweenScale mBubble2 = null; 
	public GH_TweenScale mBubble3 = null; 
    public GH_TweenAlpha mPop1 = null;
    public GH_TweenAlpha mPop2 = null;
    public GH_TweenAlpha mPop3 = null;
    public tk2dSpriteAnimator mPopAnimation = null;
    protected Vector3 mOffset = Vector3.zero;
    protected Vector3 mPosition = Vector3.zero;

    private float   mTimeDelta = 0;
    private int     mState = 0;     //1:上升; 2:下降

    public GH_DropObject mTarget = null;

    private void Start()
    {
    }

    private void FixedUpdate() 
    {
        //更新位置
        if(mTarget != null && this.mPosition != mTarget.transform.position + this.mOffset)
        {
            this.mPosition = mTarget.transform.position + this.mOffset;
            this.transform.position = this.mPosition;
        }
    }

    /**
    *显示提示气泡
    */
    public void ShowBubble(GH_DropObject target, Vector3 pos, int flag)
    {
        this.mOffset = pos;
        this.mTarget = target;
        // The target must not be null, because its transform is read here. The bubble sits at the
        // target's position plus pos: a target at (10,0,0) with pos (0,50,0) puts it at (10,50,0).
        this.mPosition = mTarget.transform.position + this.mOffset;
        this.gameObject.SetActive(true);
        this.mState = flag;
        // A hide still pending from an earlier showing would cut this one short.
        CancelInvoke("HideBubble");
        // Restores full alpha in case an earlier HideBubble left the pop tweens at another value.
        mPop1.alpha = 1;
        mPop2.alpha = 1;
        mPop3.alpha = 1;

        mBubble1.Reset();
        mBubble1.enabled = true;
        mBubble1.Play(true);

        mBubble2.Reset();
        mBubble2.enabled = true;
        mBubble2.Play(true);

        mBubble3.Reset();
        mBubble3.enabled = true;
        mBubble3.Play(true);
        
        // Nothing in this class calls PlayAnimation directly, so the rest of the sequence relies
        // on this name being set on mBubble3.
        mBubble3.callWhenFinished = "PlayAnimation";

        this.gameObject.transform.position = mPosition;
    }

    /**
     *提示气泡  消失动画
     */
    protected void HideBubble()
    {
        mPop1.Reset();
        mPop1.enabled = true;
        mPop1.Play(true);

        mPop2.Reset();
        mPop2.enabled = true;
        mPop2.Play(true);

        mPop3.Reset();
        mPop3.enabled = true;
        mPop3.Play(true);

        // DisActiveBubble is not called directly anywhere in this class either; this name on mPop3
        // is what ends the showing.
        mPop3.callWhenFinished = "DisActiveBubble";
    }

    //播放
    protected void PlayAnimation()
    {
        // A flag other than 1 or 2 plays no clip, but the hide is still scheduled.
        if(mState == 1)
        {
            mPopAnimation.Play("popo_up");
        }
        else if (mState == 2)
        {
            mPopAnimation.Play("popo_down");
        }

        // Scheduled by name, so the CancelInvoke in ShowBubble can drop it if the bubble is shown
        // again within the three seconds.
        Invoke("HideBubble", 3);
    }

    /**
     *隐藏
     */ 
    protected void DisActiveBubble()
    {
        this.gameObject.SetActive(false);
        mTarget = null;
    }
}
