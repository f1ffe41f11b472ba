/*
 * Plain record passed to the driver's DoSkill, holding a target tile, a skill type and a drop
 * type. The parameterised constructor copies them from a drop object; if the tile is null it logs
 * an error but still copies it.
 */
using UnityEngine;


public class GH_DropSkillInfo
{
    public GH_DropTile mTile;
    public emSkillType mSkillType = emSkillType.st_default;
    public emDropObjecType mType = emDropObjecType.dot_default;

    public GH_DropSkillInfo(GH_DropObject obj)
    {
        mSkillType = obj.skillType;
        mType = obj.dropobjType;
        if (obj.mTile == null)
            Debug.LogError("GH_DropSkillInfo::GH_DropSkillInfo obj.mTile == null");
        mTile = obj.mTile;
    }

    public GH_DropSkillInfo() 
    { }
}
