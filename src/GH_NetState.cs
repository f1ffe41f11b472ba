using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class GH_NetState : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
