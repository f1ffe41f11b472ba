// Stand-in for 2D Toolkit's tk2dUIProgressBar (outside code, not in the repository).
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}
