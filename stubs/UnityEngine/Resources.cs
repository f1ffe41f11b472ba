// Stand-in for UnityEngine.Resources (outside code, not in the repository).
// Assets by bare name from the resources folder given to Engine.Boot: "<name>.txt" is a TextAsset, "<name>.prefab"
// a prefab built from its description (see SceneDescription); the art is not there, so an AudioClip is a blank one
// named after the path. Each is read once; the same asset object comes back each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static Dictionary<string, TextAsset> sTexts = new Dictionary<string, TextAsset>();
        private static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static Dictionary<string, AudioClip> sClips = new Dictionary<string, AudioClip>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // Null when there is no such asset of that type.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset text;
                if (!sTexts.TryGetValue(path, out text))
                {
                    string file = Path.Combine(Engine.sResourcesDir, path + ".txt");
                    if (File.Exists(file))
                    {
                        text = new TextAsset();
                        text.name = Path.GetFileName(path);
                        text.mText = File.ReadAllText(file, Encoding.UTF8);
                        sTexts[path] = text;
                    }
                }
                if (text != null)
                    return text;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab;
                if (!sPrefabs.TryGetValue(path, out prefab))
                {
                    string file = Path.Combine(Engine.sResourcesDir, path + ".prefab");
                    if (File.Exists(file))
                    {
                        prefab = SceneDescription.Build(file)[0];
                        sPrefabs[path] = prefab;
                    }
                }
                if (prefab != null)
                    return prefab;
            }
            if (systemTypeInstance == typeof(AudioClip))
            {
                AudioClip clip;
                if (!sClips.TryGetValue(path, out clip))
                {
                    clip = new AudioClip();
                    clip.name = Path.GetFileName(path);
                    sClips[path] = clip;
                }
                return clip;
            }
            return null;
        }

        // Nothing is unloaded; the returned operation is already done.
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.mProgress = 1f;
            op.mDone = true;
            return op;
        }

        internal static void Reset()
        {
            sTexts.Clear();
            sPrefabs.Clear();
            sClips.Clear();
        }
    }
}
