/*
 * Acts as the wheel's start button. A click sends the spin request, then greys and disables the
 * button until the rotation ends. UpdateState then re-enables it only if spins remain, and
 * otherwise shows mCheck.
 */
using UnityEngine;

public class GH_Start : MonoBehaviour
{
    public GH_LuckyWheel luckyWheel;
    public GH_Point point;
    public GameObject mCheck;

    public tk2dSprite mStartButton;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        luckyWheel.OnClick();
        gameObject.collider.enabled = false;
        mStartButton.color = Color.grey;
    }

    public void OnRotateEnd()
    {
        UpdateState();
    }

    public void UpdateState()
    {
        if (luckyWheel.mTimes <= 0)
        {
            mCheck.SetActive(true);
            gameObject.collider.enabled = false;
            mStartButton.color = Color.grey;
        }
        else
        {
            gameObject.collider.enabled = true;
            mStartButton.color = Color.white;
        }

    }
}
