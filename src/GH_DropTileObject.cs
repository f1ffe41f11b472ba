/*
 * MonoBehaviour whose Start is empty, so it adds no behavior.
 */
using UnityEngine;

public class GH_DropTileObject : MonoBehaviour
{
	void Start ()
	{
        
	}

}
