/*
 * Replays the eye animation endlessly, rescheduling itself each time after a random
 * one-to-four-second delay.
 */
using System;
using UnityEngine;
public class GH_YuMiFace : MonoBehaviour
{
    public tk2dSpriteAnimator mEye;
    void Start()
    {
        PlayAnimation();
    }
    void Update()
    {

    }

    void PlayAnimation()
    {
        mEye.Play();
        base.Invoke("PlayAnimation", UnityEngine.Random.Range(1f, 4f));
    }
}
