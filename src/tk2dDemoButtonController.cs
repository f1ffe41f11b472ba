/*
 * Spins the object about its up axis each frame, at a degrees-per-second rate that the three
 * private methods set to 4, -4 or 0.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	private float spinSpeed = 0.0f;

	private void Update()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}

	private void SpinLeft()		{ spinSpeed = 4.0f; }
	private void SpinRight()	{ spinSpeed = -4.0f; }
	private void StopSpinning()	{ spinSpeed = 0.0f; }
}
