// Stand-in for 2D Toolkit's tk2dBaseSprite (outside code, not in the repository).
using System.Collections.Generic;
using UnityEngine;

// Draws nothing: keeps the sprite's name and colour. There is no sprite collection, so each sprite numbers
// the names it is asked about itself, in the order asked; spriteId, GetSpriteIdByName and CurrentSprite agree.
public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;

    private List<string> spriteIds = new List<string>();

    public int spriteId
    {
        set { spriteName = spriteIds[value]; }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition(spriteName); }
    }

    public void SetSprite(string name)
    {
        spriteName = name;
    }

    public int GetSpriteIdByName(string name)
    {
        int id = spriteIds.IndexOf(name);
        if (id < 0)
        {
            id = spriteIds.Count;
            spriteIds.Add(name);
        }
        return id;
    }
}
