/*
 * Shows and hides the small level-select panel with quarter-second fade and scale tweens. Fading
 * out names DisActivePanel as the finish callback, so the object switches off after the fade.
 * Fading in clears that callback and activates the object at once.
 */
using UnityEngine;

//类说明：用于选关的面板
public class GH_PanelLevelSelect : MonoBehaviour 
{
	
	public GH_TweenAlpha setAlpha;							//alpha渐变系统
	public GH_TweenScale setScale;							//size渐变系统
	
	void Start () 
	{
	}
	
	//设置不激活
	void DisActivePanel ()
	{
		gameObject.SetActive (false);
	}
	
	//以alpha渐变的方式关闭
	public void FadeOutSmallPanel ()
	{
		setAlpha.from = 1;
		setAlpha.to = 0;
		setAlpha.duration = 0.25f;
		setAlpha.enabled = true;
		setAlpha.Reset();
		setAlpha.Play(true);
		setAlpha.callWhenFinished = "DisActivePanel";		
	}
	
	//以alpha渐变的方式打开
	public void FadeInSmallPanel ()
	{
		setAlpha.from = 0;
		setAlpha.to = 1;
		setAlpha.duration = 0.25f;
		setAlpha.enabled = true;
		setAlpha.Reset ();
		setAlpha.Play (true);
		setAlpha.callWhenFinished = string.Empty;
		gameObject.SetActive (true);		
	}
	
	//以size渐变的方式打开
	public void ScaleUpSmallPanel ()
	{
		setScale.from = new Vector3(0.3f,0.3f,0.3f);
		setScale.to = new Vector3(1,1,1);
		setScale.duration = 0.25f;
		setScale.enabled = true;
		setScale.Reset ();
		setScale.Play (true);	
	}
	
	//以size渐变的方式关闭
	public void ScaleDownSmallPanel ()
	{
		setScale.from = new Vector3(1,1,1);
		// Closing shrinks only to 0.4; the panel disappears through the fade-out's callback, not
		// through the scale.
		setScale.to = new Vector3(0.4f,0.4f,0.4f);
		setScale.duration = 0.25f;
		setScale.enabled = true;
		setScale.Reset ();
		setScale.Play (true);
	}
}
