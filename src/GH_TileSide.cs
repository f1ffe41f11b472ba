/*
 * Decides whether a tile-edge decoration is shown by testing the tile's neighbours against eight
 * conditions set per instance. InitSide hides the object for a null tile or one with an empty
 * background. Otherwise every condition other than sc_default must hold, and any single failure
 * hides it. Each side that ends up shown is appended to the shared static list mTileSideVisible.
 */
using UnityEngine;
using System.Collections.Generic;

public class GH_TileSide : MonoBehaviour {
    
    /// <summary>
    /// Static, so one list is shared by every instance for as long as the app runs.
    /// </summary>
    public static List<GH_TileSide> mTileSideVisible = new List<GH_TileSide>();
    public GameObject mBlink;
    /// <summary>
    /// Each field is a condition on one neighbour. sc_default skips that neighbour;
    /// sc_default_opacity requires it to be missing or to have an empty background; sc_tile
    /// requires it to exist with a background. Any other value is not checked.
    /// </summary>
    public emSideCondition mUpLeft = emSideCondition.sc_default;
    public emSideCondition mUpCenter = emSideCondition.sc_default;
    public emSideCondition mUpRight = emSideCondition.sc_default;
    public emSideCondition mMiddleLeft = emSideCondition.sc_default;
    public emSideCondition mMiddleRight = emSideCondition.sc_default;
    public emSideCondition mLowLeft = emSideCondition.sc_default;
    public emSideCondition mLowCenter = emSideCondition.sc_default;
    public emSideCondition mLowRight = emSideCondition.sc_default;

    void Start() {
    }

    public void InitSide(GH_DropTile tile) {
        if (tile == null || tile.IsBGNull()) {
            gameObject.SetActive(false);
            return;
        }

        // Starts true and can only be cleared, so the side is shown only when every checked
        // neighbour passes.
        bool flag = true;
        // mUpLeft tests mNearby[0]. The other corner and side fields use fixed slots 2, 7, 3, 6
        // and 4, while mUpCenter and mLowCenter use TileNearby.tn_top and tn_bottom.
        if (mUpLeft != emSideCondition.sc_default) {
            // With sc_default_opacity, an existing mNearby[0] that has a background hides the
            // side; a null neighbour, or one whose IsBGNull is true, lets it stay.
            if (mUpLeft == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[0] != null && !tile.mNearby[0].IsBGNull()) {
                    flag = false;
                }
            }
            // sc_tile is the inverse: a missing neighbour, or one without a background, hides the
            // side.
            if (mUpLeft == emSideCondition.sc_tile) {
                if (tile.mNearby[0] == null || tile.mNearby[0].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mUpCenter != emSideCondition.sc_default) {
            if (mUpCenter == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[(int)TileNearby.tn_top] != null && !tile.mNearby[(int)TileNearby.tn_top].IsBGNull()) {
                    flag = false;
                }
            }
            if (mUpCenter == emSideCondition.sc_tile) {
                if (tile.mNearby[(int)TileNearby.tn_top] == null || tile.mNearby[(int)TileNearby.tn_top].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mUpRight != emSideCondition.sc_default) {
            if (mUpRight == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[2] != null && !tile.mNearby[2].IsBGNull()) {
                    flag = false;
                }
            }
            if (mUpRight == emSideCondition.sc_tile) {
                if (tile.mNearby[2] == null || tile.mNearby[2].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mMiddleLeft != emSideCondition.sc_default) {
            if (mMiddleLeft == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[7] != null && !tile.mNearby[7].IsBGNull()) {
                    flag = false;
                }
            }
            if (mMiddleLeft == emSideCondition.sc_tile) {
                if (tile.mNearby[7] == null || tile.mNearby[7].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mMiddleRight != emSideCondition.sc_default) {
            if (mMiddleRight == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[3] != null && !tile.mNearby[3].IsBGNull()) {
                    flag = false;
                }
            }
            if (mMiddleRight == emSideCondition.sc_tile) {
                if (tile.mNearby[3] == null || tile.mNearby[3].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mLowLeft != emSideCondition.sc_default) {
            if (mLowLeft == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[6] != null && !tile.mNearby[6].IsBGNull()) {
                    flag = false;
                }
            }
            if (mLowLeft == emSideCondition.sc_tile) {
                if (tile.mNearby[6] == null || tile.mNearby[6].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mLowCenter != emSideCondition.sc_default) {
            if (mLowCenter == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[(int)TileNearby.tn_bottom] != null && !tile.mNearby[(int)TileNearby.tn_bottom].IsBGNull()) {
                    flag = false;
                }
            }
            if (mLowCenter == emSideCondition.sc_tile) {
                if (tile.mNearby[(int)TileNearby.tn_bottom] == null || tile.mNearby[(int)TileNearby.tn_bottom].IsBGNull()) {
                    flag = false;
                }
            }
        }
        
        if (mLowRight != emSideCondition.sc_default) {
            if (mLowRight == emSideCondition.sc_default_opacity) {
                if (tile.mNearby[4] != null && !tile.mNearby[4].IsBGNull()) {
                    flag = false;
                }
            }
            if (mLowRight == emSideCondition.sc_tile) {
                if (tile.mNearby[4] == null || tile.mNearby[4].IsBGNull()) {
                    flag = false;
                }
            }
        }

        if (flag) {
            gameObject.SetActive(true);
            // Appends on every shown call, so calling InitSide twice on a shown side lists it
            // twice.
            mTileSideVisible.Add(this);
        } else {
            gameObject.SetActive(false);
        }
    }
}
