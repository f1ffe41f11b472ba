/*
 * Displays one prize slot and credits its prize to the player. SetInfo sets the icon and count
 * text, plus the id and count that AddItem and the id and count properties read. AddItem grants
 * that prize to the local player and, in server-simulate mode, also applies it to the simulated
 * server player.
 */
using UnityEngine;

public class GH_Presents : MonoBehaviour
{
    public int presentID;
    public tk2dSprite itemIcon;
    public EasyFontTextMesh mTextCount;

    protected int mID;
    protected int mCount;

    void Start()
    {
    }

    public void AddItem()
    {
        GH_LocalPlayer localP = GH_LocalPlayer.Instance();
        GH_ServerPlayer serverP = GH_ServerPlayer.Instance();

        if (GH_Application.mEnableServerSimulate)
        {
            // Id 2 is daibi, 3 is life and 8000 to 8999 are items; other ids are not credited. A
            // simulated item is raised only if the server player already has an entry for it.
            if (mID == 2)
            {
                serverP.daibi += mCount;
            }
            else if (mID == 3)
            {
                serverP.life += mCount;
            }
            else if (mID >= 8000 && mID < 9000)
            {
                GH_SP_ItemInfo info = null;
                if (serverP.GetItemInfo(mID, ref info))
                {
                    serverP.SetItemCount(mID, info.mItemCount + mCount);
                }
            }
        }

        if (mID == 2)
        {
            localP.IncreaseProperty(emPP.pp_daibi, mCount);
        }
        else if (mID == 3)
        {
            localP.IncreaseProperty(emPP.pp_life, mCount);
        }
        else if (mID >= 8000 && mID < 9000)
        {
            // The first grant of an item adds it to the map with the prize count.
            if (localP.mMapItemCount.ContainsKey(mID))
            {
                localP.mMapItemCount[mID] += mCount;
            }
            else
            {
                localP.mMapItemCount.Add(mID, mCount);
            }
        }
    }

    public void SetInfo(int id, int count)
    {
        GH_ObjDefine obj = null;

        switch (id)
        {
            case 3:
                {
                    itemIcon.SetSprite("icon_life");
                    break;
                }
            case 2:
                {
                    itemIcon.SetSprite("icon_token");
                    break;
                }
            default:
                {
                    // Ids other than 2 and 3 take their icon from the object define table.
                    GH_ObjDefineManager.instance.Get(id, ref obj);
                    itemIcon.SetSprite(obj.mIcon);
                    break;
                }
        }
        mTextCount.Text = "" + count;

        mCount = count;
        mID = id;
    }
    
    public int id { get { return mID; } }
    public int count { get { return mCount; } }
}
