// Stand-in for 2D Toolkit's tk2dUIScrollbar (outside code, not in the repository).
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
}
