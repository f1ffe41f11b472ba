/*
 * Base for grid cells. GH_DataGrid assigns Data and listens to onItemEventHandler; subclasses
 * override Data to redraw, call callItemEventHandler to pass an argument up, and override dispose
 * for cleanup before the grid destroys them.
 */
using UnityEngine;

public class GH_GridItem : MonoBehaviour
{
    public delegate void ItemEventHandler(object args);

    public event ItemEventHandler onItemEventHandler;

    protected object data;

    public virtual object Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    public virtual void callItemEventHandler(object args)
    {
        if (onItemEventHandler != null)
        {
            onItemEventHandler(args);
        }
    }

    public virtual void dispose()
    {
    }
}
