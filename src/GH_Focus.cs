/*
 * Runs a looping focus marker. On start, the texture shrinks from 5x to 1.5x, and then its alpha
 * blinks between 1 and 0. After five blinks the shrink replays and the cycle restarts. Each step
 * chains to the next by naming it in callWhenFinished, with this object as the receiver.
 */
using UnityEngine;

public class GH_Focus : MonoBehaviour {
    public GH_TweenScale mTexture;
    public GH_TweenAlpha mATexture;

    private int  mCount = 0;
   
	void Start () 
    {
        ScaleIn();
	}
	
	void Update () 
    {
	}

    void ScaleIn()
    {
        mTexture.from = new Vector3(5, 5, 1);
        mTexture.to = new Vector3(1.5f, 1.5f, 1);
        mTexture.duration = 0.6f;
        mTexture.eventReceiver = gameObject;
        mTexture.Reset();
        mTexture.enabled = true;
        mTexture.Play(true);
        mCount = 0;
        mTexture.callWhenFinished = "FadeIn";
    }

    void DisActive()
    {
        mTexture.gameObject.SetActive(false);
    }

    void FadeIn()
    {
        mATexture.from = 1.0f;
        mATexture.to = 0;
        mATexture.duration = 0.5f;
        mATexture.eventReceiver = gameObject;
        mATexture.Reset();
        mATexture.enabled = true;
        mATexture.Play(true);
        mATexture.callWhenFinished = "FadeOut";
    }

    void FadeOut()
    {
        mATexture.from = 0;
        mATexture.to = 1.0f;
        mATexture.duration = 0.5f;
        mATexture.eventReceiver = gameObject;
        mATexture.Reset();
        mATexture.enabled = true;
        mATexture.Play(true);
        // On the fifth FadeOut, Recycle replays the shrink, taking 0.7 s here against 0.6 s in
        // ScaleIn, and zeroes the count.
        mCount++;
        mATexture.callWhenFinished = "FadeIn";
        
        if(mCount >= 5)
        {
            Recycle();
        }
    }

    void Recycle()
    {
        mTexture.from = new Vector3(5, 5, 1);
        mTexture.to = new Vector3(1.5f, 1.5f, 1);
        mTexture.duration = 0.7f;
        mTexture.eventReceiver = gameObject;
        mTexture.Reset();
        mTexture.enabled = true;
        mTexture.Play(true);
        
        mCount = 0;
        mTexture.callWhenFinished = "FadeIn";
    }
}
