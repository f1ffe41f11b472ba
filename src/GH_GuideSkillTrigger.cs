/*
 * Forwards a public call to GH_DropBonuceTime.FireAllSkill, so a scene event can invoke that
 * static method.
 */
using UnityEngine;
public class GH_GuideSkillTrigger : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
    public void FireAllSkill()
    {
        GH_DropBonuceTime.FireAllSkill();
    }
}
