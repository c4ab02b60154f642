// Stand-in for Unity's asset types: ScriptableObject, TextAsset, Sprite, AudioClip (no pixels, no sound).
using System;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) => this.bytes = bytes;

        public byte[] bytes { get; }

        /// <summary>The bytes as UTF-8, without a byte order mark.</summary>
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }

    public class Sprite : Object
    {
        internal Vector2 size => new Vector2(100, 100);
    }

    public class AudioClip : Object
    {
    }
}
