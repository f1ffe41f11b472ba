/*
 * Shows the prize effect at the end of a spin in three steps. The first Show moves it and sets its
 * prize without activating it. The second Show activates it and restarts every GH_Tweener on the
 * object. OnEnd deactivates it.
 */
using UnityEngine;
public class GH_PointEndEffect : MonoBehaviour
{
    public GH_Presents mPresents;

    void Start()
    {

    }

    public void Show(Vector3 pos, int id, int count)
    {
        gameObject.transform.localPosition = pos;

        mPresents.SetInfo(id, count);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GH_Tweener[] ItemTween = gameObject.GetComponents<GH_Tweener>();
        for (int i = 0, iMax = ItemTween.Length; i < iMax; i++)
        {
            ItemTween[i].Reset();
            ItemTween[i].Play(true);
            ItemTween[i].enabled = true;
        }
    }

    void OnEnd()
    {
        gameObject.SetActive(false);
    }
}
