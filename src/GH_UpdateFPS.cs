/*
 * Shows the frame rate, refreshed every half second. The frame count for each window is doubled,
 * so 28 frames in 0.5 s shows "fps:56".
 */
using UnityEngine;

public class GH_UpdateFPS : MonoBehaviour {

    public static GH_UpdateFPS instance = null;
    void Awake()
    {
        // The last instance to wake becomes the static instance.
        instance = this;
    }

	// Use this for initialization
	void Start () {
        this.mText = base.GetComponent<EasyFontTextMesh>();
	}

    // Update is called once per frame
    void Update()
    {
        this.mFrameCount++;
        this.mTimeDelta += Time.deltaTime;
        if (this.mTimeDelta < 0.5f)
        {
            return;
        }
        // Subtracts 0.5 s instead of resetting to zero, so time left over from a long frame
        // carries into the next window.
        this.mTimeDelta -= 0.5f;
        this.mText.Text = "fps:" + (this.mFrameCount * 2);
        this.mFrameCount = 0;
    }

    protected EasyFontTextMesh mText;
    protected float mTimeDelta;
    protected int mFrameCount;
}
