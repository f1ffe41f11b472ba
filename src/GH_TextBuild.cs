using UnityEngine;

/// <summary>
/// Loads the glyph into the font texture at size 640 when the object wakes.
/// </summary>
public class GH_TextBuild : MonoBehaviour {

    public Font mFont;

	// Use this for initialization
	void Awake () {
        if (mFont != null) {
            mFont.RequestCharactersInTexture("果", 640);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
