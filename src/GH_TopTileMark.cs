using UnityEngine;

/// <summary>
/// The animation for each monster state at the top of the board.
/// </summary>
public class GH_TopTileMark : MonoBehaviour {

    protected emMonState mState = emMonState.ms_default;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Play(emMonState state) {
        tk2dSpriteAnimator ani = null;
        ani = GetComponent<tk2dSpriteAnimator>();
        switch (state) {
        case emMonState.normal: 
            ani.Play("mon_normal");
            break;
        case emMonState.warning:
            // A warning does not replace the trigger animation once triggered, and mState stays
            // trigger.
            if (mState != emMonState.trigger) {
                ani.Play("mon_warning");
            } else {
                return;
            }
            break;
        case emMonState.trigger: 
            ani.Play("mon_trigger");
            break;
        case emMonState.safemark:
            ani.Play("top_safemark");
            break;
        }
        mState = state;
    }
}
