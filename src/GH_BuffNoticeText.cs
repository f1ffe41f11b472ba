/*
 * Restarts every GH_Tweener on this object, activates it and switches its tk2dSprite to the sprite
 * named clipName, so each call replays the same animation with a different image.
 */
using UnityEngine;

/// <summary>
/// 技能文字出现的动画脚本
/// </summary>
public class GH_BuffNoticeText : MonoBehaviour
{
    public void Play(string clipName)
    {
        GH_Tweener[] tweenGroup = this.GetComponents<GH_Tweener>();
        for(int i = 0, imax = tweenGroup.Length; i < imax; i++)
        {
            tweenGroup[i].enabled = true;
            tweenGroup[i].Reset();
            tweenGroup[i].Play(true);
        }

        this.gameObject.SetActive(true);

        tk2dSprite sprite = this.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName(clipName);
    }
}
