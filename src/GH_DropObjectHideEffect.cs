/*
 * Run activates the object and replays its alpha tween from the start; OnEnd deactivates it again.
 */
using UnityEngine;

public class GH_DropObjectHideEffect : MonoBehaviour {
    public GH_TweenAlpha mTweenAlpha;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Run()
    {
        this.gameObject.SetActive(true);

        mTweenAlpha.Reset();
        mTweenAlpha.Play(true);
        mTweenAlpha.enabled = true;
    }

    void OnEnd()
    {
        this.gameObject.SetActive(false);
    }
}
