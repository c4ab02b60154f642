// Stand-in for Unity's prefab and ScriptableObject assets: built from the small JSON specs in Resources.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// A spec with "type" is a ScriptableObject with "fields"; otherwise a prefab template (outside the scene) whose root
    /// gets "components", "children" (specs with a "name"), "fields" and "active" (false: starts hidden). A field given a
    /// string gets a child with that component type, or with "/a/b" the object built before it at that path from the
    /// root, an object a child built from it, a number (array/List) that many blank children. Serialized fields
    /// of game components that the spec leaves out are filled: an object reference with the nearest ancestor's component
    /// of a game type, else a blank child named as the field; an array/List empty; a serializable class new.
    /// </summary>
    internal static class PrefabBuilder
    {
        internal static Object Build(string name, JsonElement spec)
        {
            if (spec.TryGetProperty("type", out JsonElement typeName))
            {
                Type type = ResolveType(typeName.GetString());
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = name;
                foreach (JsonProperty p in Members(spec, "fields"))
                {
                    FieldInfo f = Serialization.Fields(type, false).Find(x => x.Name == p.Name)
                        ?? throw new ArgumentException("Asset " + name + ": " + type + " has no serialized field " + p.Name);
                    f.SetValue(so, Plain(p.Value, f.FieldType));
                }
                return so;
            }
            GameObject root = new GameObject(spec.TryGetProperty("name", out JsonElement n) ? n.GetString() : name, true);
            Fill(root, spec);
            return root;
        }

        static IEnumerable<JsonProperty> Members(JsonElement spec, string key) =>
            spec.TryGetProperty(key, out JsonElement e) ? e.EnumerateObject() : Array.Empty<JsonProperty>();

        static Type ResolveType(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.GetType(name) is Type type)
                {
                    return type;
                }
            }
            throw new ArgumentException("Asset spec: unknown type " + name);
        }

        static void Fill(GameObject go, JsonElement spec)
        {
            if (spec.TryGetProperty("active", out JsonElement active))
            {
                go.m_ActiveSelf = active.GetBoolean();
            }
            if (spec.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    go.AddComponent(ResolveType(c.GetString()));
                }
            }
            if (spec.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement c in children.EnumerateArray())
                {
                    Fill(NewChild(go, c.GetProperty("name").GetString()), c);
                }
            }
            HashSet<(Component, string)> given = new HashSet<(Component, string)>();
            foreach (JsonProperty p in Members(spec, "fields"))
            {
                given.Add(SetNamed(go, p.Name, p.Value));
            }
            FillBlanks(go, given);
        }

        /// <summary>Sets the member on the first component that has it: a serialized field of a game component,
        /// or a public settable property of an engine component.</summary>
        static (Component, string) SetNamed(GameObject go, string member, JsonElement value)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Type ct = c.GetType();
                if (!Serialization.IsEngineType(ct) && Serialization.Fields(ct, false).Find(x => x.Name == member) is FieldInfo f)
                {
                    f.SetValue(c, Value(go, member, f.FieldType, value));
                    return (c, member);
                }
                if (Serialization.IsEngineType(ct) && ct.GetProperty(member) is PropertyInfo p && p.CanWrite)
                {
                    p.SetValue(c, Value(go, member, p.PropertyType, value));
                    return (c, member);
                }
            }
            throw new ArgumentException("Prefab spec " + go.name + ": no component has the field " + member);
        }

        static object Value(GameObject owner, string field, Type ft, JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (Serialization.IsObjectRef(ft))
            {
                bool path = v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("/");
                return Pick(path ? owner.transform.root.Find(v.GetString().Substring(1)).gameObject : Child(owner, field, v), ft);
            }
            Type elem = Serialization.ElementType(ft);
            if (elem == null || !Serialization.IsObjectRef(elem))
            {
                return Plain(v, ft);
            }
            List<object> items = new List<object>();
            if (v.ValueKind == JsonValueKind.Number)
            {
                for (int i = 0; i < v.GetInt32(); i++)
                {
                    items.Add(Blank(owner, field + "_" + i, elem));
                }
            }
            else
            {
                foreach (JsonElement e in v.EnumerateArray())
                {
                    items.Add(Pick(Child(owner, field + "_" + items.Count, e), elem));
                }
            }
            return Serialization.MakeList(ft, items);
        }

        /// <summary>A child for a component type name (string) or a nested spec (object).</summary>
        static GameObject Child(GameObject owner, string name, JsonElement v)
        {
            GameObject child = NewChild(owner, name);
            if (v.ValueKind == JsonValueKind.String)
            {
                child.AddComponent(ResolveType(v.GetString()));
                FillBlanks(child, new HashSet<(Component, string)>());
            }
            else
            {
                Fill(child, v);
            }
            return child;
        }

        static GameObject NewChild(GameObject owner, string name)
        {
            GameObject child = new GameObject(name, false);
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        /// <summary>The child itself, or its component of the field's type (added when missing; Graphic is an Image,
        /// Collider2D a BoxCollider2D).</summary>
        static object Pick(GameObject child, Type ft)
        {
            if (ft == typeof(GameObject))
            {
                return child;
            }
            Component c = child.GetComponent(ft);
            if (c == null)
            {
                c = child.AddComponent(typeof(Graphic).IsAssignableFrom(ft) && ft.IsAbstract ? typeof(Image)
                    : ft == typeof(Collider2D) ? typeof(BoxCollider2D) : ft);
                FillBlanks(child, new HashSet<(Component, string)>());
            }
            return c;
        }

        /// <summary>A blank for an object field: a child named as the field, or a placeholder asset named so.</summary>
        static object Blank(GameObject owner, string name, Type ft)
        {
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                return Pick(NewChild(owner, name), ft);
            }
            if (ft.IsAbstract || ft == typeof(Object))
            {
                return null;
            }
            Object asset = ft == typeof(TextAsset) ? new TextAsset(Array.Empty<byte>())
                : typeof(ScriptableObject).IsAssignableFrom(ft) ? ScriptableObject.CreateInstance(ft) : (Object)Activator.CreateInstance(ft);
            asset.name = name;
            return asset;
        }

        static void FillBlanks(GameObject go, HashSet<(Component, string)> given)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (Serialization.IsEngineType(c.GetType()))
                {
                    continue;
                }
                foreach (FieldInfo f in Serialization.Fields(c.GetType(), false))
                {
                    Type ft = f.FieldType;
                    if (given.Contains((c, f.Name)) || f.GetValue(c) != null || ft.IsValueType)
                    {
                        continue;
                    }
                    if (Serialization.IsObjectRef(ft))
                    {
                        f.SetValue(c, (Serialization.IsEngineType(ft) ? null : Ancestor(go, ft, c)) ?? Blank(go, f.Name, ft));
                    }
                    else
                    {
                        f.SetValue(c, Serialization.ElementType(ft) != null ? Serialization.MakeList(ft, Array.Empty<object>())
                            : ft == typeof(string) ? "" : Serialization.New(ft));
                    }
                }
            }
        }

        static Component Ancestor(GameObject go, Type ft, Component except)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.m_Components.Find(c => c != except && ft.IsInstanceOfType(c)) is Component found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>A plain value: [x,y(,z)] vectors, [r,g,b(,a)] colours, enums by name or number, else the JSON value.</summary>
        static object Plain(JsonElement v, Type ft)
        {
            if (v.ValueKind == JsonValueKind.Array && (ft == typeof(Vector2) || ft == typeof(Vector3) || ft == typeof(Color)))
            {
                List<float> n = v.Deserialize<List<float>>();
                n.AddRange(new[] { 0f, 0f, 0f, 1f }[n.Count..]);
                return ft == typeof(Vector2) ? new Vector2(n[0], n[1]) : ft == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Color(n[0], n[1], n[2], n[3]);
            }
            if (ft.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(ft, v.GetString(), true) : Enum.ToObject(ft, v.GetInt64());
            }
            return ft == typeof(string) && v.ValueKind != JsonValueKind.String ? v.GetRawText() : v.Deserialize(ft, JsonUtility.s_Options);
        }
    }
}
