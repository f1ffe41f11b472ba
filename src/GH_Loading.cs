/*
 * Runs the loading animation as a chain of tweens that PlayBegin starts and Invoke delays
 * sequence. The fruit slides in, the first drop falls 0.5 s later, and that drop schedules the
 * other drops, the fruit's second slide with its squash, and the pear, which brings the apple and
 * blueberry. Positions and scales are fixed local values set into each tween before it is reset
 * and played. PlayEnd hands over to the login screen to load the main scene.
 */
using UnityEngine;

public class GH_Loading : MonoBehaviour {
	public GH_TweenAlpha mCloud;
    public GH_TweenScale msFrutit;
	public GH_TweenPosition mFruit;
	public GH_TweenPosition mDrop1;
	public GH_TweenPosition mDrop2;
	public GH_TweenPosition mDrop3;
	public GameObject mApple;
	public GameObject mBlueBerry;
	public GameObject mPear;
	public GH_LoginScreen mLoginScreen;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PlayBegin()
	{
		FruitIN();
		ShowCloud();
	}

	void ShowCloud()
	{
        // The cloud fades its alpha from 0 to 1.
        mCloud.from = 0;
       mCloud.to = 1;
       mCloud.gameObject.SetActive(true);
       mCloud.Reset();
        mCloud.enabled = true;	        
       mCloud.Play(true);
	}

	void FruitIN()
	{
		mFruit.from = new Vector3(-293,143,-1);
		mFruit.to = new Vector3(45, 143, -1);
		mFruit.gameObject.SetActive(true);
		mFruit.Reset();
		mFruit.enabled = true;	        
      	mFruit.Play(true);
		
		Invoke("Drop1Move", 0.5f);
	}

    void FruitScaleIn()
    {
        msFrutit.from = new Vector3(1.0f, 1.0f, 1.0f);
        msFrutit.to = new Vector3(0.5f, 1.0f, 1.0f);
        msFrutit.Reset();
        msFrutit.enabled = true;
        msFrutit.Play(true);
    }

    void FruitScaleOut()
    {
        msFrutit.from = new Vector3(0.5f, 1.0f, 1.0f);
        msFrutit.to = new Vector3(1.0f, 1.0f, 1.0f);
        msFrutit.Reset();
        msFrutit.enabled = true;
        msFrutit.Play(true);
    }

	void Drop1Move()
	{
		mDrop1.from = new Vector3(102,457,-1);
		mDrop1.to = new Vector3(102, 102, -1);
		mDrop1.gameObject.SetActive(true);
		mDrop1.Reset();
		mDrop1.enabled = true;	        
      	mDrop1.Play(true);
		
		// Measured from PlayBegin, these fire at 0.8 s for drop 2, 1.1 s for drop 3, 0.7 s for the
		// fruit's slide and squash, and 1.0 s for the pear. The pear then brings the apple at 1.4
		// s and the blueberry at 1.8 s.
		Invoke("Drop2Move", 0.3f);
		Invoke("Drop3Move", 0.6f);
        Invoke("FruitMove", 0.2f);
        Invoke("FruitScaleIn", 0.2f);
        Invoke("PearMove", 0.5f);
	}

    void FruitMove()
    {
        // The second slide starts where FruitIN ended, at x 45, and moves left to x -79.
        mFruit.from = new Vector3(45, 143, -1);
        mFruit.to = new Vector3(-79, 143, -1);
        mFruit.Reset();
        mFruit.enabled = true;
        mFruit.Play(true);

        // The fruit returns to full width from 0.9 s after PlayBegin, 0.2 s after its squash to
        // half width began.
        Invoke("FruitScaleOut", 0.2f);
    }

	void Drop2Move()
	{
		mDrop2.from = new Vector3(200,457,-2);
		mDrop2.to = new Vector3(200,123,-2);
		mDrop2.gameObject.SetActive(true);
		mDrop2.Reset();
		mDrop2.enabled = true;	        
      	mDrop2.Play(true);
	}
	
	void Drop3Move()
	{
		mDrop3.from = new Vector3(293,457,-2);
		mDrop3.to = new Vector3(293,101,-2);
		mDrop3.gameObject.SetActive(true);
		mDrop3.Reset();
		mDrop3.enabled = true;	        
      	mDrop3.Play(true);
	}
	
	void AppleMove()
	{
		mApple.SetActive(true);
		GH_Tweener[] m_tweener = null;
		// Unlike the drops, nothing is overridden here; each GH_Tweener on the object plays with
		// the values it already holds.
		m_tweener = mApple.GetComponents<GH_Tweener>();

		int m_tweenerLen = m_tweener.Length;

		for (int i = 0; i < m_tweenerLen; ++i)
		{
			m_tweener[i].Reset();
			m_tweener[i].enabled = true;	
		    m_tweener[i].Play(true);
		}
	}

	void PearMove()
	{
		mPear.SetActive(true);
		GH_Tweener[] m_tweener = null;
		m_tweener = mPear.GetComponents<GH_Tweener>();

		int m_tweenerLen = m_tweener.Length;

		for (int i = 0; i < m_tweenerLen; ++i)
		{
			m_tweener[i].Reset();
			m_tweener[i].enabled = true;	
		    m_tweener[i].Play(true);
		}

		Invoke("AppleMove", 0.4f);
		Invoke("BlueBerryMove", 0.8f);
	}

	void BlueBerryMove()
	{
		mBlueBerry.SetActive(true);
		GH_Tweener[] m_tweener = null;
		m_tweener = mBlueBerry.GetComponents<GH_Tweener>();

		int m_tweenerLen = m_tweener.Length;

		for (int i = 0; i < m_tweenerLen; ++i)
		{
			m_tweener[i].Reset();
			m_tweener[i].enabled = true;	
		    m_tweener[i].Play(true);
		}
	}

	public void PlayEnd()
	{
		mLoginScreen.LoadMainScene();
	}

}
