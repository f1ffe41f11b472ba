/*
 * Holds an id, a last trigger time and a text mesh for a sprite, and resets its local scale and
 * rotation in Awake.
 */
using UnityEngine;

public class GH_SpriteInfo : MonoBehaviour {

    public int mID = -1;
    public float mLastTriggerTime = 0.0f;
    public tk2dTextMesh mText;

	// Use this for initialization
	void Start () {
	
	}

    void Awake() {
        transform.localScale = Vector3.one;
        transform.localRotation = Quaternion.identity;
    }
}
