/*
 * Pools GameObjects by name. GH_GameObjectManager is a lazily created singleton that maps a name
 * string to a GH_GameObjectAllocater. Each allocater owns a list of objects it created and a
 * GH_GOM_Func. The func supplies the template to clone, the parent that clones attach to, and the
 * test for whether a pooled object is free. GetFree hands back the first free pooled object, or
 * else clones the template under the parent. An allocater must be registered with a func whose
 * template and attachTo are set, through Update or directly, before GetFree or PreAlloc can create
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

// 对象名定义
public class GH_AllocaterName {
    public static string DecalSprite = "DecalSpriteManager";
    public static string NoticeSprite = "NoticeSpriteManager";
    public static string NoticeScore = "NoticeScore";
    public static string BezierSprite = "BezierSpriteManager";
    public static string ComboNotice = "ComboNoticeManager";
    public static string RowLight = "RowLightManager";
    public static string ColumnLight = "ColumnLightManager";
    public static string BombExplode = "BombExplodeManager";
    public static string Blink = "BlinkManager";
    public static string Tk2dSpriteAnimation = "Tk2dSpriteAnimation";
    public static string DeadObj = "DeadObjManager";
    public static string ProgressNode = "ProgressNodeManager";
    public static string UpDownBubble = "UpDownBubble";
    public static string DropObject = "DropObjectManager";
    public static string DropStar = "DropStarManager";
    public static string DropTileObject = "DropTileObject";
    public static string DropBulletObject = "DropBulletObject";
    public static string DropSceneMoveable = "DropSceneMoveable";
    public static string DropTips = "Tips";
}

/// <summary>
/// An object is free when it is inactive itself (activeSelf is false). A null entry is never free.
/// </summary>
public class GH_GOM_Func_Common : GH_GOM_Func {
    public override bool IsFree(GameObject gameObject) {
        if (gameObject == null) {
            return false;
        }
        return !gameObject.activeSelf;
    }
}

/// <summary>
/// Free means the GH_BezierMovingSprite component exists and its enable flag is false. An object
/// without that component is never reused.
/// </summary>
public class GH_GOM_Func_BezierSprite : GH_GOM_Func {

    public override bool IsFree(GameObject gameObject) {
        if (gameObject == null) {
            return false;
        }
        GH_BezierMovingSprite comp = null;
        comp = gameObject.GetComponent<GH_BezierMovingSprite>();
        if (comp != null && !comp.enable) {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Free means a ParticleEmitter is present and has no live particles. An emitter can therefore be
/// reused while still active, once its particles have died out.
/// </summary>
public class GH_GOM_Func_BlastSnow : GH_GOM_Func {
    
    public override bool IsFree(GameObject gameObject) {
        if (gameObject == null) {
            return false;
        }
        ParticleEmitter comp = null;
        comp = gameObject.GetComponent<ParticleEmitter>();
        if (comp != null && comp.particleCount == 0) {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Base strategy that holds the template and the parent for clones. Its IsFree always returns
/// false, so a pool using this class directly never reuses objects and clones on every GetFree.
/// </summary>
public class GH_GOM_Func {
    protected GameObject mTemplate;
    protected GameObject mAttachTo;

    public virtual bool IsFree(GameObject gameObject) {
        return false;
    }

    public GameObject attachTo {
        get {
            return mAttachTo;
        }
        set {
            mAttachTo = value;
        }
    }

    public GameObject template {
        get {
            return mTemplate;
        }
        set {
            mTemplate = value;
        }
    }
}

public class GH_GameObjectAllocater {
    /// <summary>
    /// Holds every object this pool has created, free or in use. GetFree and PreAlloc only append
    /// to it; DestoryGameObject and Clear empty it.
    /// </summary>
    protected List<GameObject> mGameObjectList = new List<GameObject>();
    protected string mName = string.Empty;
    protected GH_GOM_Func mFunc;

    public GH_GameObjectAllocater(string name) {
        mName = name;
    }

    public string name {
        get {
            return mName;
        }
    }

    public GH_GOM_Func func {
        get {
            return mFunc;
        }
        set {
            mFunc = value;
        }
    }

    /// <summary>
    /// Returns true with gameObject set to a reused or newly cloned object. Returns false when no
    /// func is set, or when nothing is free and template or attachTo is missing. This method never
    /// calls SetActive: a reused object keeps its current state, and a clone takes the template's
    /// active state. On the second false path, gameObject still holds the last list entry checked.
    /// </summary>
    public bool GetFree(ref GameObject gameObject) {
        if (mFunc == null) {
            Debug.Log("GH_GameObjectAllocater::GetFree mFunc == null");
            return false;
        }       

        // Scans in creation order and returns the first free entry. With three pooled objects
        // where only the second is inactive, under the Common test the second is returned.
        for (int i = 0, len = mGameObjectList.Count; i < len; ++i) {
            gameObject = mGameObjectList[i];
            if (mFunc.IsFree(gameObject)) {
                return true;
            }
        }

        if (mFunc.template == null || mFunc.attachTo == null) {
            Debug.Log("GH_GameObjectAllocater::GetFree mFunc.template == null || mFunc.attachTo == null");
            return false;
        }

        // The clone is parented under attachTo and placed at its local origin, then recorded so
        // later calls can reuse it.
        gameObject = Object.Instantiate(mFunc.template) as GameObject;
        gameObject.transform.parent = mFunc.attachTo.transform;
        gameObject.transform.localPosition = Vector3.zero;
        mGameObjectList.Add(gameObject);
        return true;
    }

    /// <summary>
    /// Count is a total. If the pool is short it adds the difference.
    /// </summary>
    public bool PreAlloc(int count) {
        // Without a complete func nothing can be cloned, so this fails even when the pool already
        // holds count objects.
        if (mFunc == null || mFunc.template == null || mFunc.attachTo == null) {
            return false;
        }
        if (mGameObjectList.Count >= count) {
            return true;
        }

        GameObject gameObject = null;
        // Only the difference is created. With 3 pooled and count 5, two clones are added; with
        // count 2, nothing is added and the method returns true.
        for (int i = mGameObjectList.Count; i < count; i++) {
            gameObject = Object.Instantiate(mFunc.template) as GameObject;
            gameObject.transform.parent = mFunc.attachTo.transform;
            gameObject.transform.localPosition = Vector3.zero;
            mGameObjectList.Add(gameObject);
        }

        return true;
    }

    /// <summary>
    /// Deactivates each pooled object but keeps it listed, so under GH_GOM_Func_Common all of them
    /// become free for reuse.
    /// </summary>
    public void DeActiveGameObject() {
        GameObject go = null;
        for (int i = 0, len = mGameObjectList.Count; i < len; ++i) {
            go = mGameObjectList[i];
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys every pooled object and then empties the list, so no destroyed reference can be
    /// handed out by GetFree.
    /// </summary>
    public void DestoryGameObject() {
        GameObject go = null;
        for (int i = 0, len = mGameObjectList.Count; i < len; ++i) {
            go = mGameObjectList[i];
            go.SetActive(false);
            Object.Destroy(go);
        }
        mGameObjectList.Clear();
    }

    /// <summary>
    /// Drops the references without destroying or deactivating the objects. They stay in the scene,
    /// and later GetFree calls clone fresh ones instead of reusing them.
    /// </summary>
    public void Clear() {
        mGameObjectList.Clear();
    }
}

public class GH_GameObjectManager {

    /// <summary>
    /// Holds one allocater per name; AddAllocater refuses a second allocater with the same name.
    /// </summary>
    protected Dictionary<string, GH_GameObjectAllocater> mAllocaterMap = new Dictionary<string, GH_GameObjectAllocater>();

    public GH_GameObjectManager() {
    }

    protected static GH_GameObjectManager mInstance = null;
    /// <summary>
    /// Creates the shared instance on the first call; every later caller gets the same map.
    /// </summary>
    public static GH_GameObjectManager Instance() {
        if (mInstance == null) {
            mInstance = new GH_GameObjectManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Replaces the template and parent used for future clones of the named pool; objects already
    /// pooled are kept. The allocater's func must already be set.
    /// </summary>
    public bool Update(string name, GameObject template, GameObject attach) {
        GH_GameObjectAllocater allocater = null;
        if (GetAllocater(name, ref allocater)) {
            allocater.func.template = template;
            allocater.func.attachTo = attach;
            return true;
        }
        return false;
    }

    public bool AddAllocater(GH_GameObjectAllocater allocater) {
        // Refuses null and duplicate names, and leaves the existing registration in place.
        if (allocater == null || mAllocaterMap.ContainsKey(allocater.name)) {
            return false;
        }
        mAllocaterMap.Add(allocater.name, allocater);
        return true;
    }

    /// <summary>
    /// On a miss, returns false and leaves allocater untouched.
    /// </summary>
    public bool GetAllocater(string name, ref GH_GameObjectAllocater allocater) {
        if (!mAllocaterMap.ContainsKey(name)) {
            return false;
        }
        allocater = mAllocaterMap[name];
        return true;
    }

    /// <summary>
    /// Returns false when the name is unknown or when that pool's PreAlloc fails.
    /// </summary>
    public bool PreAlloc(string name, int count) {
        GH_GameObjectAllocater allocater = null;
        if (GetAllocater(name, ref allocater)) {
            return allocater.PreAlloc(count);
        }
        return false;
    }

    public bool DestoryGameObject(string name) {
        GH_GameObjectAllocater allocater = null;
        if (GetAllocater(name, ref allocater)) {
            allocater.DestoryGameObject();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys every pool's objects but keeps the allocaters and their funcs registered, so the
    /// pools can refill on demand.
    /// </summary>
    public bool DestoryAllGameObject() {
        foreach (KeyValuePair<string, GH_GameObjectAllocater> kvp in mAllocaterMap) {
            kvp.Value.DestoryGameObject();
        }
        return true;
    }

    public bool DeActiveAllGameObject() {
        foreach (KeyValuePair<string, GH_GameObjectAllocater> kvp in mAllocaterMap) {
            kvp.Value.DeActiveGameObject();
        }
        return true;
    }

    /// <summary>
    /// Only forgets each pool's references; the objects themselves stay in the scene.
    /// </summary>
    public bool ClearAll() {
        foreach (KeyValuePair<string, GH_GameObjectAllocater> kvp in mAllocaterMap) {
            kvp.Value.Clear();
        }
        return true;
    }
}
