// Stand-in for the engine's UnityEngine.Object: names, null-on-destroy, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;

        internal int id = ++nextId;
        internal bool destroyed;
        string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.destroyLater(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                Engine.destroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This only sets a flag, and on a scene load only root objects are checked for that
            // flag, so a marked child still goes with its root. No warning is logged, unlike
            // Unity, which warns that this works only for root GameObjects.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.keptOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(GameObject).IsAssignableFrom(typeof(T)))
            {
                return Engine.gameObjects.Where(g => g.activeInHierarchy).OfType<T>().ToArray();
            }
            return Engine.components.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        // ---- copying (Instantiate) ----

        static T instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceObject is null)
            {
                // An object without a GameObject is copied with MemberwiseClone, which copies
                // every field shallowly, so lists and other references are shared with the
                // original and unserialized fields come along too. Unity instead builds the copy
                // from serialized data only.
                Object plain = (Object)original.MemberwiseClone();
                plain.id = ++nextId;
                plain.name = original.name + "(Clone)";
                return (T)plain;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = copyObject(sourceObject, null, map, pairs);
            copy.name = sourceObject.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var (from, to) in pairs)
            {
                copyFields(from, to, map);
            }
            Engine.refresh(copy);
            return (T)map[original];
        }

        static GameObject copyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            if (source.transform is RectTransform rect)
            {
                go.replaceTransform(new RectTransform { sizeDelta = rect.sizeDelta });
            }
            Transform t = go.transform;
            t.parentTo(parent);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source.transform] = t;
            foreach (Component c in source.components.Skip(1).ToList())
            {
                Component made = go.attach(c.GetType());
                map[c] = made;
                pairs.Add((c, made));
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                copyObject(source.transform.GetChild(i).gameObject, t, map, pairs);
            }
            return go;
        }

        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void copyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledFlag = b.enabledFlag;
            }
            for (Type t = from.GetType(); t != null && !coreTypes.Contains(t) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !serializable(f.FieldType))
                    {
                        continue;
                    }
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    f.SetValue(to, copyValue(f.GetValue(from), map));
                }
            }
        }

        static object copyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Type t = value.GetType();
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (isEventType(t))
            {
                // Any UnityEngine.Events value becomes a new empty instance, so listeners set up
                // on the original are lost. Unity's serialized copy keeps the persistent ones.
                return Activator.CreateInstance(t, true);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && t.Assembly == typeof(Object).Assembly))
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(copyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(copyValue(item, map));
                }
                return copy;
            }
            object made = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            copyFields(value, made, map);
            return made;
        }

        static bool isEventType(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.Events")
                {
                    return true;
                }
            }
            return false;
        }

        // What the engine's serializer stores: primitives, strings, enums, engine objects, engine
        // data types, [Serializable] game types, and arrays/lists of those.
        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // The element check recurses, so arrays or lists of arrays or lists count as
            // serializable here. Unity's serializer skips such nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return serializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType || t.IsPointer)
            {
                return false;
            }
            if (t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
