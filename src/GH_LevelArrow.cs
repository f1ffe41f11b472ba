/*
 * Keeps a static reference to the most recently awakened instance and does nothing else.
 */
using UnityEngine;

public class GH_LevelArrow : MonoBehaviour {
    public static GH_LevelArrow instance = null;

	void Awake () 
    {
        instance = this;
	}
	
	void Update () 
    {
	}
}
