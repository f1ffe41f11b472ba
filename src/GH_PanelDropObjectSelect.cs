/*
 * Shows up to four option objects in a row, centred and 100 units apart, and sizes the backing
 * sprite to fit them.
 */
using UnityEngine;

public class GH_PanelDropObjectSelect : MonoBehaviour {

	public tk2dSlicedSprite mSpr;

	public GameObject[] mObjs;

	// Use this for initialization
	void Start () {

	}

	public void Show(bool obj1, bool obj2, bool obj3, bool obj4) {

		int count = 0;
		if (obj1) count += 1;
		if (obj2) count += 1;
		if (obj3) count += 1;
		if (obj4) count += 1;

		int c = 0;
		float off = 100.0f;

		mObjs[0].SetActive(obj1);
		if (obj1) {
			// With three shown, x runs -100, 0 and 100, and the sprite is 300 wide. Hidden options
			// take no slot.
			mObjs[0].transform.localPosition = new Vector3(-off*(count-1)*0.5f + off*c, 15, -1);
			++c;
		}

		mObjs[1].SetActive(obj2);
		if (obj2) {
			mObjs[1].transform.localPosition = new Vector3(-off*(count-1)*0.5f + off*c, 15, -1);
			++c;
		}

		mObjs[2].SetActive(obj3);
		if (obj3) {
			mObjs[2].transform.localPosition = new Vector3(-off*(count-1)*0.5f + off*c, 15, -1);
			++c;
		}

		mObjs[3].SetActive(obj4);
		if (obj4) {
			mObjs[3].transform.localPosition = new Vector3(-off*(count-1)*0.5f + off*c, 15, -1);
			++c;
		}

		mSpr.dimensions = new Vector2(off*count, 100);

	}
}
