// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip (outside code, not in the repository).
public class tk2dSpriteAnimationClip
{
    public string name;

    public tk2dSpriteAnimationClip(string name)
    {
        this.name = name;
    }
}
