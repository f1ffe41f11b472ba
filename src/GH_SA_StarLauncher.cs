/*
 * Bursts a set of star tweens outward from the centre and splits the static mTotalScore among
 * them, storing each share on the star's GH_SA_Star component. Callers set mTotalScore before
 * Play, which also sets the static mStarCount to the number of stars.
 */
using UnityEngine;

public class GH_SA_StarLauncher : MonoBehaviour {
    public GH_TweenPosition[] mStar;

    public static int mTotalScore;
    public static int mStarCount = 0;
    protected int mPerScore = 0;

    protected Vector3 mOffset = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Play()
    {
        GH_SA_Star starLaunch = null;
        mStarCount = mStar.Length;
        // Integer division drops the remainder, which the last star adds: 10 over 3 stars gives 3,
        // 3 and 4. Zero stars throws divide-by-zero.
        mPerScore = mTotalScore / mStarCount;
        int temp = mTotalScore;
        float dis = 0.0f;

        for (int i = 0, cnt = mStar.Length; i < cnt; ++i)
        {
            mStar[i].from = Vector3.zero;
            dis = Random.Range(75.0f, 100.0f);
            // Stars are spaced evenly around a circle at a random radius of 75 to 100; with 4
            // stars the angles are 0, 90, 180 and 270 degrees, and the negated sine puts the
            // second one below the centre.
            mOffset.x = dis * Mathf.Cos(Mathf.PI * 2.0f / mStar.Length * i);
            mOffset.y = -dis * Mathf.Sin(Mathf.PI * 2.0f / mStar.Length * i);

            mStar[i].to = mOffset;
            mStar[i].duration = 0.3f;
            mStar[i].Reset();
            mStar[i].Play(true);
            mStar[i].gameObject.SetActive(true);

            starLaunch = mStar[i].GetComponent<GH_SA_Star>();

            // By the last star, temp holds mTotalScore minus every share handed out, which is the
            // remainder that star adds.
            temp -= mPerScore;

            if(i < cnt - 1)
            {
                starLaunch.mScoreTemp = mPerScore;
            }
            else
            {
                starLaunch.mScoreTemp = mPerScore + temp;
            }
        }
    }
}
