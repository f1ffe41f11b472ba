// Stand-in for 2D Toolkit's tk2dSpriteAnimator (outside code, not in the repository).
using UnityEngine;

// Without the art there are no frames: a clip is known by its name only and every clip lasts clipLength seconds.
// The clip id is the index in clipNames (GetClipIdByName adds a name not in the list); any name plays. A clip plays
// once, then the animator stops and calls AnimationCompleted. No frame carries an event, so AnimationEventTriggered
// is never called.
public class tk2dSpriteAnimator : MonoBehaviour
{
    public string[] clipNames = new string[0];
    public float clipLength = 0.5f;
    public int DefaultClipId;

    [System.NonSerialized]
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    [System.NonSerialized]
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    private tk2dSpriteAnimationClip currentClip;
    private bool playing;
    private float clipTime;

    public tk2dBaseSprite Sprite
    {
        get { return GetComponent<tk2dBaseSprite>(); }
    }

    public int GetClipIdByName(string name)
    {
        int id = System.Array.IndexOf(clipNames, name);
        if (id < 0)
        {
            id = clipNames.Length;
            System.Array.Resize(ref clipNames, id + 1);
            clipNames[id] = name;
        }
        return id;
    }

    // Plays the current clip again, or the default clip when none has played yet.
    public void Play()
    {
        if (currentClip == null)
        {
            currentClip = new tk2dSpriteAnimationClip(DefaultClipId < clipNames.Length ? clipNames[DefaultClipId] : "");
        }
        Play(currentClip);
    }

    public void Play(string name)
    {
        Play(new tk2dSpriteAnimationClip(name));
    }

    private void Play(tk2dSpriteAnimationClip clip)
    {
        currentClip = clip;
        clipTime = 0f;
        playing = true;
    }

    private void Update()
    {
        if (!playing)
        {
            return;
        }
        clipTime += Time.deltaTime;
        if (clipTime >= clipLength)
        {
            playing = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, currentClip);
            }
        }
    }
}
