// Stand-in for 2D Toolkit's tk2dUIScrollableArea, with the public BackgroundButtonDown/Release and isScrolling
// the game's makers added (outside code, not in the repository).
using UnityEngine;

// The stand-in has no dragging: a press and its release never scroll, so isScrolling stays false.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public float VisibleAreaLength;
    public bool isScrolling;

    // No renderers to measure, so the content is as long as it was last set.
    public float MeasureContentLength()
    {
        return ContentLength;
    }

    public void BackgroundButtonDown()
    {
    }

    public void BackgroundButtonRelease()
    {
    }
}
