/*
 * Plain data holder: a layer count plus a drop object type, dot_default by default.
 */
using UnityEngine;

public class GH_NextBottomInfo
{
    public int mLayerCount;
    public emDropObjecType mDropObjectType = emDropObjecType.dot_default;
}
