using UnityEngine;

/// <summary>
/// Holds rotation fields only; the class runs no per-frame logic.
/// </summary>
public class GH_RowLightParticleRotate : MonoBehaviour {

	public float mTempY = 0.0f;
	protected float mRotateZ = 0.0f;

	// Use this for initialization
	void Start () {
	
	}
}
