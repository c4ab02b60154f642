// Stand-in for Unity's UnityEngine.SerializeField attribute.
using System;

namespace UnityEngine
{
    /// <summary>Marks a non-public field as serialized (prefab specs, Instantiate copies, JsonUtility).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
