/*
 * Places an animated object on drop tiles and moves it between them. SetTo claims a free tile and
 * picks a clip by type, AutoMove tweens the object to a random movable neighbour, and DoRemove
 * detaches it. The link runs both ways: the tile's moveable points back to this object while
 * mCurrent points to the tile, so the two must change together. FixedUpdate also pins the object
 * above its tile's drop object while mEnableFollow is set, and replays the sprite at random
 * intervals.
 */
using UnityEngine;

public class GH_SceneMoveable : MonoBehaviour {

    public bool mEnableFollow = false;
    public GH_TweenPosition mTweenPosition;
    public tk2dSpriteAnimator mSprite;
    public emDropSceneMoveable mType = emDropSceneMoveable.dsm_default;
    public GH_DropTile mCurrent;
    public GH_TweenScale mTweenerScale;

    protected float mRandomDeltaTime = 0.0f;

	// Use this for initialization
	void Start () {
        mRandomDeltaTime = Random.Range(1.0f, 15.0f);
	}

    
    void OnEnable() {
        // Each time the object is enabled, the scale tween starts after a random delay of up to
        // one second, so copies enabled together do not start in step.
        Invoke("PlayAnim", Random.Range(0.0f, 1.0f));
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        UpdatePosition();
        // Counts down by the fixed step. The first replay comes 1 to 15 seconds after Start, and
        // later replays come every 5 to 15 seconds.
        mRandomDeltaTime -= Time.fixedDeltaTime;
        if (mRandomDeltaTime <= 0) {
            mRandomDeltaTime = Random.Range(5.0f, 15.0f);
            mSprite.Play();
        }
	}

    public void UpdatePosition() {
        if (mEnableFollow && mCurrent != null && mCurrent.dropObject != null) {
            Vector3 pos = mCurrent.dropObject.transform.position;
            // Positions the object half a tile above the drop object in world space, with z fixed
            // at -5.
            pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
            pos.z = -5.0f;
            transform.position = pos;
        }
    }

    /// <summary>
    /// Does nothing if the object was never placed. Otherwise it clears the tile's back-reference,
    /// stops any running move tween and hides the object. mCurrent itself is kept.
    /// </summary>
    public void DoRemove() {
        if (mCurrent == null) {
            return;
        }
        mCurrent.moveable = null;
        mTweenPosition.enabled = false;
        gameObject.SetActive(false);
    }

    public bool SetTo(emDropSceneMoveable type, GH_DropTile targetTile)
    {
        // Refuses a null tile or one that already holds a moveable, so a tile carries at most one.
        // The previous tile is not released here, so call DoRemove before re-placing an existing
        // object.
        if (targetTile == null || targetTile.moveable != null) {
            return false;
        }
        mType = type;
        targetTile.moveable = this;
        mCurrent = targetTile;
        Vector3 pos = GH_DropTilesBox.Instance().GetTilePoint(mCurrent.mIndex);
        pos.z = -5.0f;
        pos.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
        // Types without a case, dsm_default among them, keep whatever clip is current.
        switch (type) {
            case emDropSceneMoveable.dsm_bug: mSprite.Play("bug");
                break;
            case emDropSceneMoveable.dsm_bug_g: mSprite.Play("bug_g");
                break;
            case emDropSceneMoveable.dsm_bug_r: mSprite.Play("bug_r");
                break;
            case emDropSceneMoveable.dsm_bug_y: mSprite.Play("bug_y");
                break;
            case emDropSceneMoveable.dsm_bug_b: mSprite.Play("bug_b");
                break;
            case emDropSceneMoveable.dsm_mouse: mSprite.Play("mouse");
                break;
        }

        transform.localPosition = pos;

        return true;
    }

    public void AutoMove() {
        if (mCurrent == null) {
            return;
        }
        GH_DropTile[] tiles = null;
        // With no movable neighbour, the object stays put. Otherwise it releases the current tile
        // and claims a random neighbour at once, before the tween arrives.
        tiles = mCurrent.GetMoveableNearby();
        if (tiles != null && tiles.Length > 0) {
            if (mCurrent.moveable != null) {
                mCurrent.moveable = null;
            }
            mCurrent = tiles[Random.Range(0, tiles.Length)];
            mCurrent.moveable = this;
            Vector3 from = transform.localPosition;
            from.z = -5.0f;
            Vector3 to = GH_DropTilesBox.Instance().GetTilePoint(mCurrent.mIndex);
            to.z = -5.0f;
            to.y += GH_DropTilesBox.TILE_SIZE.y * 0.5f;
            // The tween runs from the current local position to half a tile above the target tile,
            // with z fixed at -5.
            mTweenPosition.from = from;
            mTweenPosition.to = to;
            mTweenPosition.Reset();
            mTweenPosition.enabled = true;
            mTweenPosition.Play(true);
        }
    }

    public void PlayAnim() {
        mTweenerScale.Reset();
        mTweenerScale.Play(true);
        mTweenerScale.enabled = true;
    }
}
