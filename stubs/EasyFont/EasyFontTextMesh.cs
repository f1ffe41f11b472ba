// Stand-in for EasyFont's EasyFontTextMesh (outside code, not in the repository).
using UnityEngine;

// Draws nothing: keeps its text, sizes and colour.
public class EasyFontTextMesh : MonoBehaviour
{
    public string Text = "";
    public float Size = 16f;
    public int FontSize = 16;
    public Color color = Color.white;

    public void SetColor(Color color)
    {
        this.color = color;
    }
}
