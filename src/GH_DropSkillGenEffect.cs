/*
 * Component holding a sprite animator and the last skill type, which starts as st_default.
 */
using UnityEngine;


public class GH_DropSkillGenEffect : MonoBehaviour
{
    public tk2dSpriteAnimator mAnimator;

    protected emSkillType mLastType = emSkillType.st_default;

    void Start()
    {
        
    }
}
