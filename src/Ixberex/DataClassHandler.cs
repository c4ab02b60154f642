using System.IO;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// One saved object of type T, kept as JSON (JsonUtility) in persistentDataPath/&lt;T&gt;.json.
    /// data loads it on first use; a missing file gives a new T.
    /// </summary>
    public class DataClassHandler<T> where T : class, new()
    {
        private static T s_Data;

        public static T data
        {
            get
            {
                if (s_Data == null)
                {
                    Load();
                }
                return s_Data;
            }
        }

        private static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        public static void Load()
        {
            s_Data = File.Exists(filePath) ? JsonUtility.FromJson<T>(File.ReadAllText(filePath)) : null;
            if (s_Data == null)
            {
                s_Data = new T();
            }
        }

        /// <summary>
        /// Writes the data now (isAsync is kept for the callers; the write is never deferred).
        /// </summary>
        public static void Save(bool isAsync)
        {
            if (s_Data == null)
            {
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(filePath, JsonUtility.ToJson(s_Data));
            DataDirtyHandler dirtyHandler = s_Data as DataDirtyHandler;
            if (dirtyHandler != null)
            {
                dirtyHandler.ClearDataDirty();
            }
        }
    }
}
