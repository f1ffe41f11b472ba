// Stand-in for 2D Toolkit's tk2dSlicedSprite (outside code, not in the repository).
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}
