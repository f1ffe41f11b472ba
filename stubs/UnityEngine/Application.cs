// Stand-in for UnityEngine.Application (outside code, not in the repository).
// The platform (LinuxPlayer), the data folders set by Engine.Boot, scene loading from descriptions, OpenURL
// (printed) and Quit (ends the frame loop).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string sPersistentDataPath;
        private static string sLoadedLevelName;
        // Scene names in the order they were first loaded; a scene's index is its place here.
        private static List<string> sLevels = new List<string>();

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string persistentDataPath
        {
            get { return sPersistentDataPath; }
        }

        // The folder that holds Resources.
        public static string dataPath
        {
            get { return Path.GetDirectoryName(Path.GetFullPath(Engine.sResourcesDir).TrimEnd('/', '\\')); }
        }

        public static string loadedLevelName
        {
            get { return sLoadedLevelName; }
        }

        public static int loadedLevel
        {
            get { return sLevels.IndexOf(sLoadedLevelName); }
        }

        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static int targetFrameRate { get; set; }

        // The scene is built from "<name>.scene" at the start of the next frame.
        public static void LoadLevel(string name)
        {
            Engine.sPendingScene = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(sLevels[index]);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            op.mSceneName = levelName;
            Engine.sAsyncLoads.Add(op);
            return op;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        // At the end of the frame every live behaviour gets OnApplicationQuit; unless one calls CancelQuit, the
        // frame loop ends (Engine.HasQuit).
        public static void Quit()
        {
            Engine.sQuitRequested = true;
        }

        public static void CancelQuit()
        {
            Engine.sQuitCancelled = true;
        }

        // Web player only: nothing here.
        public static void ExternalCall(string functionName, params object[] args)
        {
        }

        internal static void Reset(string persistentDataPath)
        {
            sPersistentDataPath = persistentDataPath;
            sLoadedLevelName = "";
            sLevels.Clear();
            backgroundLoadingPriority = ThreadPriority.Normal;
            targetFrameRate = -1;
        }

        internal static void SceneLoaded(string name)
        {
            sLoadedLevelName = name;
            if (!sLevels.Contains(name))
                sLevels.Add(name);
        }
    }
}
