/*
 * Shows one upcoming drop: SetInfo tints the sprite and swaps the glow sprite to match the drop
 * type. Colour channels are given as 0–255 values divided by 255.
 */
using UnityEngine;

public class GH_NextDropObject : MonoBehaviour
{
	public tk2dSprite mSprite;
	public tk2dSprite mLight;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void SetInfo(emDropObjecType dropType)
	{
		switch (dropType) {
			case emDropObjecType.dot_tile_0:
				mSprite.color = new Color(236 / 255f, 69 / 255f, 69 / 255f);
				mLight.SetSprite("next_red");
				break;
			case emDropObjecType.dot_tile_1:
				mSprite.color = new Color(255 / 255f, 206 / 255f, 0 / 255f);
				mLight.SetSprite("next_yellow");
				break;
			case emDropObjecType.dot_tile_2:
				mSprite.color = new Color(102 / 255f, 255 / 255f, 51 / 255f);
				mLight.SetSprite("next_green");
				break;
			case emDropObjecType.dot_tile_3:
				mSprite.color = new Color(0 / 255f, 118 / 255f, 255 / 255f);
				mLight.SetSprite("next_blue");
				break;
			// Any other drop type turns the sprite black and leaves the glow sprite unchanged.
			default:
				mSprite.color = Color.black;
				break;
		}
	}
}
