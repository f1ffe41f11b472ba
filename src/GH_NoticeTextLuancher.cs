/*
 * A lazily created singleton that shows floating text. It takes a free object from the NoticeScore
 * allocater and sets its position, text and colour. It points the object's position tween 40 units
 * upward from an offset above that spot, restarts every tweener on it and then activates it. It
 * returns false when the allocater or a free object is unavailable.
 */
using UnityEngine;

public class GH_NoticeTextLuancher
{
	public static Color COLOR_DEFAULT = new Color(230 / 255f, 214 / 255f, 184 / 255f, 255 / 255f);
	public static Color SCORE_R = new Color(212 / 255f, 70 / 255f, 40 / 255f, 255 / 255f);
	public static Color SCORE_G = new Color(79 / 255f, 174 / 255f, 14 / 255f, 255 / 255f);
	public static Color SCORE_B = new Color(15 / 255f, 187 / 255f, 232 / 255f, 255 / 255f);
	public static Color SCORE_Y = new Color(232 / 255f, 224 / 255f, 15 / 255f, 255 / 255f);
	public static Color SCORE_P = new Color(219 / 255f, 150 / 255f, 245 / 255f, 255 / 255f);
	
	protected GH_GameObjectAllocater mNoticeTextAllocater;
	protected GH_GameObjectAllocater mNoticeScoreAllocater;
	
	protected static GH_NoticeTextLuancher mInstance = null;
	public static GH_NoticeTextLuancher instance {
		get {
			if (mInstance == null) {
				mInstance = new GH_NoticeTextLuancher();
			}
			return mInstance;
		}
	}

	
	public bool LuanchScore(Vector2 v2Pos, string str, ref GameObject text, Color col, bool useWorldPos = false, float offsetY = 15)
	{
		GH_Tweener[] tweeners;
		EasyFontTextMesh textMesh;
		// The allocater is looked up once and cached; a failed lookup is tried again on the next
		// call.
		if (mNoticeScoreAllocater == null && !GH_GameObjectManager.Instance().GetAllocater(GH_AllocaterName.NoticeScore, ref mNoticeScoreAllocater)) {
			return false;
		}
		
		if (!mNoticeScoreAllocater.GetFree(ref text)) {
			return false;
		}

		// useWorldPos chooses world or local coordinates for both the placement and the tween, so
		// the two stay in the same space.
		if (useWorldPos) {
			text.transform.position = new Vector3(v2Pos.x, v2Pos.y, -15);
		} else {
			text.transform.localPosition = new Vector3(v2Pos.x, v2Pos.y, -15);
		}
		
		textMesh = text.GetComponent<EasyFontTextMesh>();
		textMesh.Text = str;
		textMesh.SetColor(col);

		GH_TweenPosition tPos = text.GetComponent<GH_TweenPosition>();

		if (useWorldPos) {
			tPos.from = text.transform.position + new Vector3(0, offsetY, -30);
			tPos.to = text.transform.position + new Vector3(0, offsetY + 40, -30);
			tPos.mUseWorldPosition = true;
		} else {
			tPos.from = text.transform.localPosition + new Vector3(0, offsetY, -30);
			tPos.to = text.transform.localPosition + new Vector3(0, offsetY + 40, -30);
			tPos.mUseWorldPosition = false;
		}

		tweeners = text.GetComponents<GH_Tweener>();
		int count = tweeners.Length;
		for (int i = 0; i < count; i++) {
			tweeners[i].Reset();
			tweeners[i].Play(true);
		}
		text.SetActive(true);

		return true;
	}

	public bool Luanch(Vector2 v2Pos, string str, ref GameObject text)
	{
		// Uses white text, local coordinates and no vertical offset, so the text rises 40 units
		// from its own spot.
		return LuanchScore(v2Pos, str, ref text, Color.white, false, 0f);
	}
}
