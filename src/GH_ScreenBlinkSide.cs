/*
 * Holds two particle systems and a side setting; emSide lists up, left, down and right, with
 * s_default as the initial value.
 */
using UnityEngine;

public class GH_ScreenBlinkSide : MonoBehaviour {

    public ParticleSystem mParticleSystem1;
    public ParticleSystem mParticleSystem2;

	// Use this for initialization
	void Start () {
	
	}

    public enum emSide
    {
        up,
        left,
        down,
        right,
        s_default
    }

    public emSide mSide = emSide.s_default;
}
