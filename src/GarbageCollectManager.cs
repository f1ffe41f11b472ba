using UnityEngine;

public class GarbageCollectManager : MonoBehaviour
{
	public int frameFreq = 600;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
	}
}
