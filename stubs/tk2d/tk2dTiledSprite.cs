// Stand-in for 2D Toolkit's tk2dTiledSprite (outside code, not in the repository).
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}
