/*
 * Hides its GameObject when either OnAlphaZero or OnMoveEnd is invoked.
 */
using UnityEngine;

public class GH_TweenFinishedCall : MonoBehaviour {
	void OnAlphaZero () {
		gameObject.SetActive(false);
	}

    void OnMoveEnd() {
        gameObject.SetActive(false);
    }
}
