using UnityEngine;

/// <summary>
/// Keeps a static reference to the last camera that woke.
/// </summary>
public class GH_MainCamera : MonoBehaviour
{
	public static GH_MainCamera instance = null;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
