using UnityEngine;

public class GH_TestPay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick() {
        // Sends a fixed payment request when clicked.
        Net_Post.ApplyPaymentInfo(0, 0, 13, 1);
    }
}
