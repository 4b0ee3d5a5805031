// Stand-in for the engine's GameObject: name, tag, layer, active state, components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool destroying;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.gameObjects.Add(this);
            Engine.components.Add(components[0]);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return activeSelf && !destroying && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.refresh(this);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    replaceTransform(new RectTransform());
                }
                return transform;
            }
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first required type is read here, while Unity's RequireComponent can
                // name up to three types and adds each one that is missing.
                Type type = required.m_Type0;
                if (!type.IsAbstract && GetComponent(type) == null)
                {
                    AddComponent(type);
                }
            }
            Component made = attach(componentType);
            if (made is MonoBehaviour behaviour)
            {
                Engine.refresh(new[] { behaviour });
            }
            return made;
        }

        // Adds a component without its required ones and without messages (Instantiate uses it too).
        internal Component attach(Type componentType)
        {
            var made = (Component)Activator.CreateInstance(componentType, true);
            made.gameObject = this;
            components.Add(made);
            Engine.components.Add(made);
            return made;
        }

        // Puts a RectTransform in place of the plain Transform, keeping parent, children and local values.
        internal void replaceTransform(RectTransform rect)
        {
            Transform old = transform;
            rect.gameObject = this;
            rect.localPosition = old.localPosition;
            rect.localRotation = old.localRotation;
            rect.localScale = old.localScale;
            rect.parentTransform = old.parentTransform;
            if (!(old.parentTransform is null))
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = rect;
            }
            rect.children.AddRange(old.children);
            foreach (Transform child in old.children)
            {
                child.parentTransform = rect;
            }
            components[0] = rect;
            Engine.components[Engine.components.IndexOf(old)] = rect;
            old.destroyed = true;
        }
    }
}
