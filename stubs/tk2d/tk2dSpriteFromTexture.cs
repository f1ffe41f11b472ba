// Stand-in for 2D Toolkit's tk2dSpriteFromTexture (outside code, not in the repository).
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture texture;

    // Nothing is drawn, so there is no sprite to build from the texture; the texture is only kept.
    public void ForceBuild()
    {
    }
}
