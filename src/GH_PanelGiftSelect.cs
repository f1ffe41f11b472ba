// Friend-choosing part of the gift panel: the counts of applies received, applies or sends left, and sends left.
using UnityEngine;

public class GH_PanelGiftSelect : MonoBehaviour
{
	public EasyFontTextMesh mApplyCount;
	public EasyFontTextMesh mApplySendCount;
	public EasyFontTextMesh mSendCount;
}
