using UnityEngine;

public class GH_LoadingObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Plays the drop sound each time the object is activated, not just the first time.
    /// </summary>
    void OnEnable()
    {
        GH_AudioControl.instance.Play("drop_drop");
    }
}
