using UnityEngine;

public class GH_SA_Star : MonoBehaviour {

    public int mScoreTemp = 0;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A short delay before launching lets the move finish settling.
    /// </summary>
    void OnMoveEnd()
    {
        Invoke("Luanch", 0.1f);
    }

    /// <summary>
    /// Flies this star's share of the score toward the score display, then hides the star.
    /// </summary>
    void Luanch()
    {
        GH_BezierSpriteEffect.LuanchRandom(-1, mScoreTemp, transform.position, GH_PanelStageScore.instance.noticePos, Random.Range(0.25f, 0.6f), Color.white, "as_star", 0.2f);
        gameObject.SetActive(false);
    }
}
