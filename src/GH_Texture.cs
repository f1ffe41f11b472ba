// The game's textured quad: keeps its texture offset and colour for UV and fade animations (the art is not drawn).
using UnityEngine;

public class GH_Texture : MonoBehaviour
{
	public Vector2 mTextureOffset = Vector2.zero;
	public Color mColor = Color.white;
}
