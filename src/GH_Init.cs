using UnityEngine;

/// <summary>
/// Entry scene component that jumps straight to the login scene.
/// </summary>
public class GH_Init : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InLoadingScene();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void InLoadingScene()
    {
        Application.LoadLevel("login");
    }
}
