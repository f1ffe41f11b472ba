/*
 * On Android, Awake deactivates every non-null GameObject listed in mGameObject; on other
 * platforms they stay as the scene set them.
 */
using UnityEngine;

public class GH_AndroidProcess : MonoBehaviour
{
    public GameObject[] mGameObject;

    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0, j = mGameObject.Length; i < j; ++i)
            {
                if (mGameObject[i] != null)
                {
                    mGameObject[i].SetActive(false);
                }
            }
        }
    }
}
