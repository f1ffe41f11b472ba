/*
 * Turns emission on or off for every assigned particle emitter at once.
 */
using UnityEngine;

public class GH_EruptEffect : MonoBehaviour {
    public ParticleEmitter[] mEmitters;

    void Start()
    {
    }

    public void Show(bool flag)
    {
        int mEmittersLen = mEmitters.Length;

        for (int i = 0; i < mEmittersLen; ++i)
        {
            mEmitters[i].emit = flag;
        }
    }
}
