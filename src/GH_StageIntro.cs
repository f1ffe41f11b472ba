/*
 * Sets the intro role and info sprites by name. Role 1 and role 2 pick intro_girl and intro_man,
 * and info 1 to 5 pick intro_1 to intro_5. Any other index leaves that sprite as it was.
 */
using UnityEngine;

public class GH_StageIntro : MonoBehaviour {

    public tk2dSprite mSprRole;
    public tk2dSprite mSprInfo;

    // Use this for initialization
    void Start() {

    }

    public void SetIntro(int infoIndex, int roleIndex) {
        switch (roleIndex) {
            case 1:
            mSprRole.spriteId = mSprRole.GetSpriteIdByName("intro_girl");
            break;
            case 2:
            mSprRole.spriteId = mSprRole.GetSpriteIdByName("intro_man");
            break;
            default:
            break;
        }
        switch (infoIndex) {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            mSprInfo.spriteId = mSprInfo.GetSpriteIdByName("intro_"+infoIndex);
                break;
            default: break;
        }

    }
}
