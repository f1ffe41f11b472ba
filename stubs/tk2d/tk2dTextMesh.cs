// Stand-in for 2D Toolkit's tk2dTextMesh, with the Text and SetColor the game's makers added (outside code, not in
// the repository).
using UnityEngine;

// Draws nothing: keeps its text and colour.
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }
}
