// Stand-in for Unity's UnityEngine.Resources: text assets and JSON asset specs under <app dir>/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>The asset at path if it is a T (for a component type, the prefab root's component);
        /// missing art (Sprite, AudioClip) is a blank placeholder named by the path.</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        static Object Load(string path, Type type)
        {
            Object asset = LoadAsset(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            if (asset != null || type != typeof(Sprite) && type != typeof(AudioClip))
            {
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            string key = type.Name + ":" + path;
            if (!s_Cache.TryGetValue(key, out Object blank))
            {
                s_Cache[key] = blank = (Object)Activator.CreateInstance(type);
                blank.name = path;
            }
            return blank;
        }

        /// <summary>path.txt is a TextAsset; path.json a ScriptableObject or prefab spec (see PrefabBuilder). Cached per path.</summary>
        static Object LoadAsset(string path)
        {
            if (s_Cache.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllBytes(file + ".txt")) { name = Path.GetFileName(path) };
            }
            else if (File.Exists(file + ".json"))
            {
                JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json"), options);
                asset = PrefabBuilder.Build(Path.GetFileName(path), doc.RootElement);
            }
            if (asset != null)
            {
                s_Cache[path] = asset;
            }
            return asset;
        }
    }
}
