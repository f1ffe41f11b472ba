/*
 * Shows a text popup near a given position and restarts the tweens on each object in
 * ObjBumpEffect. It then ignores further Show calls until IsShowEnd has been called and three
 * seconds of Update have passed. At that point it hides itself and unlocks.
 */
using UnityEngine;

//技能出现文字Object

public class GH_BumpEffectMsg : MonoBehaviour
{
    public GameObject[]ObjBumpEffect = null;

    public tk2dTextMesh text = null;

    private bool lockShow = false;

    private bool bDelta = false;
    private float datatime = 0.0f;
    private float mPlayDelta = 3f;

    //设置文本
    public void Show(Vector3 pos, string _text)
    {
        // While the popup is locked, calls are dropped, not queued.
        if (lockShow)
        {
            return;
        }
        // Fixed offset from pos: pos (100,200,0) places the text at (12,220,-11).
        this.gameObject.transform.position = pos + new Vector3(-88, 20, -11);
        text.Text = _text;
        this.gameObject.SetActive(true);

        if (ObjBumpEffect != null)
        {
            for (int i = 0; i < ObjBumpEffect.Length;i++ )
            {
                GH_Tweener[] tweenGroup = ObjBumpEffect[i].GetComponents<GH_Tweener>();
                if (tweenGroup != null)
                {
                    for (int j = 0; j < tweenGroup.Length; j++)
                    {
                        tweenGroup[j].Reset();
                        tweenGroup[j].Play(true);
                        tweenGroup[j].enabled = true;
                    }
                }
            }

        }

        lockShow = true;
    }

    //播放完成
    public void IsShowEnd()
    {
        bDelta = true;
    }

    private void Update()
    {
        // Counting only starts after IsShowEnd, so a popup that never gets that call stays shown
        // and locked.
        if(bDelta)
        {
            datatime += Time.deltaTime;
            if (datatime >= mPlayDelta)
            {
                datatime = 0;
                lockShow = false;
                bDelta = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
