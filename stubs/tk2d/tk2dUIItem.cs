// Stand-in for 2D Toolkit's tk2dUIItem, with the public DoSendMessage the game's makers added (outside code, not in
// the repository).
using UnityEngine;

// There is no pointer picking: the host presses an item through SimulateClick, SimulateHoverOver and SimulateHoverOut.
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "OnClick";

    public event System.Action OnDown;
    public event System.Action OnRelease;
    public event System.Action OnClick;
    public event System.Action OnHoverOver;
    public event System.Action OnHoverOut;

    // An empty method name sends nothing.
    public void DoSendMessage(string methodName)
    {
        if (sendMessageTarget != null && methodName.Length > 0)
        {
            sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Host: a press and release on the item, as a mouse click.
    public void SimulateClick()
    {
        if (OnDown != null)
        {
            OnDown();
        }
        if (OnRelease != null)
        {
            OnRelease();
        }
        if (OnClick != null)
        {
            OnClick();
        }
        DoSendMessage(SendMessageOnClickMethodName);
    }

    // The item the pointer is over: moving onto another item leaves this one first.
    private static tk2dUIItem sHovered;

    // Host: the pointer enters the item.
    public void SimulateHoverOver()
    {
        if (sHovered != null && sHovered != this)
        {
            sHovered.SimulateHoverOut();
        }
        sHovered = this;
        if (OnHoverOver != null)
        {
            OnHoverOver();
        }
    }

    // Host: the pointer leaves the item.
    public void SimulateHoverOut()
    {
        if (sHovered == this)
        {
            sHovered = null;
        }
        if (OnHoverOut != null)
        {
            OnHoverOut();
        }
    }
}
