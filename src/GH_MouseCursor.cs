/*
 * Makes this object follow the mouse with a fixed offset at depth -55 each frame. On Android and
 * iPhone players it deactivates itself when enabled.
 */
using UnityEngine;

public class GH_MouseCursor : MonoBehaviour
{
	public Vector3 mOffset = Vector3.zero;
	
	protected Transform mTransTemp = null;
	
	void Awake()
	{
		mTransTemp = transform;
	}

	void Start()
	{
	}

	private void OnEnable()
	{
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			gameObject.SetActive(false);
		}
	}

	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android) {
			return;
		}

		Vector3 local = Input.mousePosition + mOffset;
		local.z = -55;
		mTransTemp.position = local;
	}
}
