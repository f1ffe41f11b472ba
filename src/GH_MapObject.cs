using UnityEngine;

/// <summary>
/// Counts clicks on all map objects in one shared static counter.
/// </summary>
public class GH_MapObject : MonoBehaviour
{
	public static int mCount = 0;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	private void OnClick()
	{
		mCount++;
	}
}
