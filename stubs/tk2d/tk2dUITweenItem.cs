// Stand-in for 2D Toolkit's tk2dUITweenItem (outside code, not in the repository).
using UnityEngine;

public class tk2dUITweenItem : MonoBehaviour
{
}
