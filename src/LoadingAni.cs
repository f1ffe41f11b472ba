/*
 * Lights loading-screen sprites in order as the progress bar advances. Start dims every sprite to
 * grey. Each frame, once the bar value reaches ratio[k] for the next unlit sprite k, that sprite
 * turns white, its tweeners restart, and the counter moves on. ratio needs at least as many
 * entries as listAni.
 */
using UnityEngine;

public class LoadingAni : MonoBehaviour {

	public tk2dUIProgressBar bar;
	public tk2dSprite[] listAni;
	public float[] ratio;

	private int smallShineCount = 0;	

	private GH_Tweener[] tweener = null;

	// Use this for initialization
	void Start () {
		for (int i = 0; i< listAni.Length; i++) {
			listAni[i].GetComponent<tk2dSprite>().color = new Color(0.3f,0.3f,0.3f,1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		updateProgressBar (bar.Value);
	}

	private void updateProgressBar(float currentValue){
		for(int i =0; i< listAni.Length;i++){
			// The counter advances inside the loop, so one frame can light several sprites; a jump
			// of the bar to 1.0 can light all the remaining ones at once.
			if( smallShineCount == i && currentValue >= ratio[smallShineCount]){
				listAni[smallShineCount].color = new Color(1f,1f,1f,1f);
				tweener = listAni[smallShineCount].GetComponents<GH_Tweener>();
				if(tweener!= null){
					for(int j=0;j<tweener.Length;j++){
						tweener[j].Reset ();
						tweener[j].enabled = true;
						tweener[j].Play (true);
					}
				}
				smallShineCount++;
			}
		}
	}
}
