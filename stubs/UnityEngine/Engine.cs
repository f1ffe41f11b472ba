// Stand-in for the Unity player's frame loop (outside code, not in the repository).
// The host API that boots the engine, loads a scene and runs frames, and the frame loop itself.
// Host API: Boot(resourcesDir, persistentDataPath), LoadScene(name), Step(), Run(seconds), HasQuit,
// FindObject("Root/Child/Leaf#2"); input goes through Input.SetMousePosition / PressKey / ClickMouse.
//
// One frame (Step), with a fixed step of 0.02 s of game time:
//   input for the frame, scene loads (LoadLevel, LoadLevelAsync), Start for behaviours not yet started,
//   FixedUpdate, Update, due Invokes, coroutines, LateUpdate, then the end of the frame: the Destroy queue
//   (OnDisable, OnDestroy), Application.Quit (OnApplicationQuit), input reset.
// An exception thrown by a script is printed to standard error and the frame goes on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal const double FrameTime = 0.02;

        internal static List<GameObject> sRoots = new List<GameObject>();
        // Awoken and not destroyed, in the order they woke.
        internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        internal static List<Object> sDestroyQueue = new List<Object>();
        internal static List<Invocation> sInvokes = new List<Invocation>();
        internal static List<Coroutine> sCoroutines = new List<Coroutine>();
        internal static List<AsyncOperation> sAsyncLoads = new List<AsyncOperation>();
        internal static string sPendingScene;
        internal static string sResourcesDir;
        internal static int sFrame;
        internal static bool sQuitRequested;
        internal static bool sQuitCancelled;
        private static bool sHasQuit;

        // Forgets every object and resets time, input, Random (seed 0) and the PlayerPrefs cache. Scenes and
        // prefabs are read from resourcesDir ("<name>.scene", "<name>.prefab", "<name>.txt").
        public static void Boot(string resourcesDir, string persistentDataPath)
        {
            sRoots.Clear();
            sBehaviours.Clear();
            sDestroyQueue.Clear();
            sInvokes.Clear();
            sCoroutines.Clear();
            sAsyncLoads.Clear();
            sPendingScene = null;
            sResourcesDir = resourcesDir;
            sFrame = 0;
            sQuitRequested = false;
            sQuitCancelled = false;
            sHasQuit = false;
            Time.sTime = 0.0;
            Input.Reset();
            Resources.Reset();
            Application.Reset(persistentDataPath);
            Directory.CreateDirectory(persistentDataPath);
            Random.seed = 0;
            PlayerPrefs.Reset();
        }

        // Application.LoadLevel: the scene is built at the start of the next Step.
        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
        }

        public static bool HasQuit
        {
            get { return sHasQuit; }
        }

        // Runs frames until that much game time has passed, or the game quits.
        public static void Run(float seconds)
        {
            // Through decimal, so that e.g. 0.1f counts as 0.1 and gives 5 frames, not 6.
            int frames = (int)Math.Ceiling((double)(decimal)seconds / FrameTime - 1e-9);
            for (int i = 0; i < frames && !sHasQuit; i++)
                Step();
        }

        // An object by its path from the root, e.g. "UI/PanelPre/Start", active or not; null if there is none. The
        // later of same-named siblings (or roots) are "Name#2", "Name#3", ...
        public static GameObject FindObject(string path)
        {
            List<Transform> level = sRoots.ConvertAll(delegate(GameObject g) { return g.transform; });
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                int hash = part.LastIndexOf('#');
                int nth;
                if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out nth))
                {
                    hash = part.Length;
                    nth = 1;
                }
                found = level.FindAll(delegate(Transform t) { return t.name == part.Substring(0, hash); }).ElementAtOrDefault(nth - 1);
                if (ReferenceEquals(found, null))
                    return null;
                level = found.mChildren;
            }
            return found.gameObject;
        }

        // One frame.
        public static void Step()
        {
            if (sHasQuit)
                return;
            sFrame++;
            Time.sTime = sFrame * FrameTime;
            Input.BeginFrame();
            LoadScenes();
            RunStarts();
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            while (sDestroyQueue.Count > 0)
            {
                Object[] queue = sDestroyQueue.ToArray();
                sDestroyQueue.Clear();
                foreach (Object obj in queue)
                    DestroyNow(obj);
            }
            if (sQuitRequested)
                RunQuit();
            Input.EndFrame();
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
        }

        // Removes by reference: List.Remove would compare with Object's ==, for which destroyed objects are all equal.
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(delegate(T x) { return ReferenceEquals(x, item); });
            if (i >= 0)
                list.RemoveAt(i);
        }

        private static void LoadScenes()
        {
            foreach (AsyncOperation op in sAsyncLoads.ToArray())
            {
                if (op.mSteps < 3)
                {
                    op.mSteps++;
                    op.mProgress = op.mSteps == 3 ? 0.9f : op.mSteps * 0.3f;
                }
                else if (op.allowSceneActivation)
                {
                    RemoveRef(sAsyncLoads, op);
                    LoadSceneNow(op.mSceneName);
                    op.mProgress = 1f;
                    op.mDone = true;
                }
            }
            if (sPendingScene != null)
            {
                string name = sPendingScene;
                sPendingScene = null;
                LoadSceneNow(name);
            }
        }

        // Destroys the objects of the last scene but those kept by DontDestroyOnLoad, builds the new one, then runs
        // Awake and OnEnable on everything active in it.
        private static void LoadSceneNow(string name)
        {
            string file = Path.Combine(sResourcesDir, name + ".scene");
            if (!File.Exists(file))
            {
                Console.Error.WriteLine("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in sRoots.ToArray())
            {
                if (!root.mKeepOnLoad)
                    DestroyNow(root);
            }
            List<GameObject> roots = SceneDescription.Build(file);
            Application.SceneLoaded(name);
            foreach (GameObject root in roots)
                MakeLive(root);
            foreach (GameObject root in roots)
            {
                if (root.activeInHierarchy)
                    Activate(root);
            }
        }

        // A dormant tree (just built or cloned) joins the running scene as a root.
        internal static void MakeLive(GameObject root)
        {
            SetAsset(root, false);
            sRoots.Add(root);
        }

        private static void SetAsset(GameObject go, bool asset)
        {
            go.mAsset = asset;
            foreach (Transform child in go.transform.mChildren)
                SetAsset(child.gameObject, asset);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active)
                Activate(go);
            else
                Deactivate(go);
        }

        // go has become active in the hierarchy: Awake (the first time) and OnEnable, parents first.
        private static void Activate(GameObject go)
        {
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && !mb.mDestroyed && go.activeInHierarchy)
                    Wake(mb);
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
            }
        }

        // For a behaviour on an active object: Awake if it has not had it, then OnEnable if it is enabled.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                sBehaviours.Add(mb);
                Messages.Call(mb, "Awake");
            }
            if (mb.mEnabled && !mb.mLive && !mb.mDestroyed && mb.gameObject.activeInHierarchy)
            {
                mb.mLive = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        // go has become inactive in the hierarchy: OnDisable, and its coroutines stop.
        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null))
                    continue;
                StopCoroutines(mb);
                if (mb.mLive)
                {
                    mb.mLive = false;
                    Messages.Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.mAwoken || mb.mDestroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (mb.mEnabled && !mb.mLive)
            {
                mb.mLive = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.mEnabled && mb.mLive)
            {
                mb.mLive = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        private static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in sCoroutines)
            {
                if (ReferenceEquals(c.mOwner, mb))
                    c.mDone = true;
            }
            sCoroutines.RemoveAll(delegate(Coroutine c) { return c.mDone; });
        }

        // Start once, before the first Update; repeated for behaviours that wake during another's Start.
        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in sBehaviours.ToArray())
                {
                    if (mb.mStarted || !mb.mLive || mb.mDestroyed)
                        continue;
                    mb.mStarted = true;
                    any = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        // A per-frame message to every started behaviour that is enabled on an active object.
        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mStarted && mb.mLive && !mb.mDestroyed)
                    Messages.Call(mb, message);
            }
        }

        private static void RunInvokes()
        {
            List<Invocation> due = sInvokes.FindAll(delegate(Invocation i) { return i.mTime <= Time.sTime + 1e-6; });
            foreach (Invocation i in due.OrderBy(delegate(Invocation i) { return i.mTime; }))
            {
                int index = sInvokes.IndexOf(i);
                if (index < 0)
                    continue;
                if (i.mTarget.mDestroyed)
                {
                    sInvokes.RemoveAt(index);
                    continue;
                }
                sInvokes.RemoveAt(index);
                System.Reflection.MethodInfo m = Messages.Find(i.mTarget.GetType(), i.mMethod, false);
                if (m == null)
                    Console.Error.WriteLine("Trying to Invoke method: " + i.mTarget.GetType().Name + "." + i.mMethod + " couldn't be called.");
                else
                    Messages.Invoke(i.mTarget, m, null);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (!c.mDone && c.mLastFrame != sFrame && c.Ready())
                    c.Advance();
            }
            sCoroutines.RemoveAll(delegate(Coroutine c) { return c.mDone; });
        }

        private static void RunQuit()
        {
            sQuitRequested = false;
            sQuitCancelled = false;
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mLive && !mb.mDestroyed)
                    Messages.Call(mb, "OnApplicationQuit");
            }
            // As Unity's player does, the preferences are written when it quits.
            if (!sQuitCancelled)
            {
                PlayerPrefs.Save();
                sHasQuit = true;
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed)
                return;
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                Transform t = go.transform;
                if (ReferenceEquals(t.mParent, null))
                    RemoveRef(sRoots, go);
                else
                    RemoveRef(t.mParent.mChildren, t);
                t.mParent = null;
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if (ReferenceEquals(c, null) || c is Transform)
                return;
            DestroyComponent(c);
            RemoveRef(c.gameObject.mComponents, c);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.mComponents.ToArray())
                DestroyComponent(c);
            foreach (Transform child in go.transform.mChildren.ToArray())
                DestroyTree(child.gameObject);
            go.mDestroyed = true;
        }

        // OnDisable if it had OnEnable, OnDestroy if it was awake.
        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                StopCoroutines(mb);
                if (mb.mLive)
                {
                    mb.mLive = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.mAwoken)
                {
                    Messages.Call(mb, "OnDestroy");
                    RemoveRef(sBehaviours, mb);
                }
            }
            c.mDestroyed = true;
        }
    }
}
