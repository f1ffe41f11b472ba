/*
 * Plays an animation in random bursts. Update first waits 2 to 5 seconds, and later waits between
 * mStart and mEnd; it then plays the clip and pauses its timer. OnAniEnd replays the clip mLoop
 * more times before waiting resumes.
 */
using UnityEngine;

public class GH_RandomMapObj : MonoBehaviour {
    public float mStart;
    public float mEnd;
    protected float mNextTime;
    protected float mTimeDelta = 0.0f;
    public tk2dSpriteAnimator mAnimator;
    protected bool mPlaying = false;
    protected int mLoop = 0;

    void Start () {
        mNextTime = Random.Range (2.0f, 5.0f);
        mAnimator.AnimationCompleted += OnAniEnd;
    }
	
	void Update () {
        if (mPlaying) {
            return;
        }

        mTimeDelta += Time.deltaTime;
        if (mTimeDelta >= mNextTime) {
            mNextTime = Random.Range (mStart, mEnd);
            mTimeDelta = 0.0f;
            mAnimator.Play ();
            // The integer Range excludes its upper bound, so mLoop is 3 to 5. A value of 3 gives 4
            // plays in total.
            mLoop = Random.Range(3, 6);
            mPlaying = true;
        }
	}

    protected void OnAniEnd(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
        if (mLoop <= 0) {
            mPlaying = false;
        } else {
            mLoop--;
            mAnimator.Play ();
        }
    }
}
