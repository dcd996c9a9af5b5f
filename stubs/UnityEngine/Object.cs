// Stand-in for the Unity engine: Object, with Unity's null for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        internal readonly int instanceId = ++_nextId;
        internal bool destroyed;
        private string _name;

        public string name
        {
            get { return this is Component c ? c.gameObject._name : _name; }
            set { if (this is Component c) c.gameObject._name = value; else _name = value; }
        }

        public static implicit operator bool(Object exists) => !IsNull(exists);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;

        public int GetInstanceID() => instanceId;
        /// <summary>
        /// Unity's ToString gives the name followed by the type name in parentheses. This gives
        /// only the name, or the type name when no name is set. Components always fall into that
        /// second case, since their name is stored on the GameObject.
        /// </summary>
        public override string ToString() => _name ?? GetType().Name;

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);

        /// <summary>
        /// The rotation argument is ignored, so the clone keeps the original's rotation. Unity sets
        /// the clone to the given rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, null, parent);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T found) return found;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && !c.destroyed) found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here a child object, or a component on one, makes its root persistent. Unity applies
            // DontDestroyOnLoad only to root objects and only warns for any other.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        private static T Clone<T>(T original, Vector3? position, Transform parent) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Copier.CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return (T)(Object)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Copier.CloneHierarchy(source, position, parent, out Dictionary<Object, Object> map);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }
    }

    /// <summary>Copies GameObjects and the serialized fields of their components, as Instantiate does.</summary>
    internal static class Copier
    {
        internal static GameObject CloneHierarchy(GameObject source, Vector3? position, Transform parent, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject clone = CloneObject(source, parent, map, pairs);
            clone.name = source.name + "(Clone)";
            if (source.prefab) clone.activeSelfValue = true;
            if (position.HasValue) clone.transform.position = position.Value;
            foreach (var pair in pairs) CopyFields(pair.from, pair.to, map);
            clone.Activate();
            return clone;
        }

        private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform);
            clone.activeSelfValue = source.activeSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.rotation = source.transform.rotation;
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
                clone.transform.localPosition = source.transform.localPosition;
            }
            else
            {
                clone.transform.position = source.transform.position;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = clone.AddComponentSilently(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childClone = CloneObject(child.gameObject, clone.transform, map, pairs);
                childClone.transform.localPosition = child.localPosition;
            }
            return clone;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) : !IsSerialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return IsSerializableType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(type.GetGenericArguments()[0]);
            if (type.IsValueType) return type.Namespace == "UnityEngine" || type.IsDefined(typeof(SerializableAttribute), false);
            return type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsAbstract;
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            // A null value stays null in the copy, and a field keeps the runtime type of the
            // object it holds. Unity's serialization fills null fields of serializable class types
            // with new instances and stores such values as the field's declared type.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Delegate) return value;
            if (value is string || type.IsPrimitive || type.IsEnum || value.GetType().IsValueType && value.GetType().Namespace == "UnityEngine") return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                Type element = value.GetType().GetGenericArguments()[0];
                foreach (object item in list) copy.Add(CopyValue(item, element, map));
                return copy;
            }
            object result = value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, result, map);
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity's attribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            // The new instance is named after its type here, while Unity's CreateInstance leaves
            // the name empty.
            so.name = type.Name;
            return so;
        }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
