// Stand-in for 2D Toolkit's tk2dSpriteDefinition (outside code, not in the repository).
using UnityEngine;

// The art is missing, so every sprite is one unit in size.
public class tk2dSpriteDefinition
{
    public string name;

    public tk2dSpriteDefinition(string name)
    {
        this.name = name;
    }

    public Bounds GetBounds()
    {
        Bounds bounds = new Bounds();
        bounds.size = Vector3.one;
        return bounds;
    }
}
