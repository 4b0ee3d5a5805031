/*
 * Helpers that build GameObjects and their components in code: plain objects, RectTransform panels
 * with Text, Image or Button on them, inactive prefab holders, blank named sprites and clips, box
 * colliders, and a reflection setter for serialized fields. The other helpers build on obj and
 * panel, so every created object gets its name and optional parent the same way.
 */
using System.Reflection;
using Assets.Source.Audio.Components;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    /// <summary>
    /// What a scene file would hold, made in code: objects, UI elements, blank art.
    /// </summary>
    public static class Kit
    {
        public static GameObject obj(string name, Transform parent = null, Vector3 position = default(Vector3))
        {
            GameObject gameObject = new GameObject(name);
            if (parent != null)
            {
                // worldPositionStays is false, so local values are kept; the position set next is
                // local to the parent, or world space when there is none.
                gameObject.transform.SetParent(parent, false);
            }
            gameObject.transform.localPosition = position;
            return gameObject;
        }

        public static T add<T>(string name, Transform parent = null, Vector3 position = default(Vector3)) where T : Component
        {
            // Each call makes a new object for the component.
            return obj(name, parent, position).AddComponent<T>();
        }

        public static GameObject panel(string name, Transform parent = null)
        {
            // The RectTransform is given at creation, and no position is set.
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            if (parent != null)
            {
                gameObject.transform.SetParent(parent, false);
            }
            return gameObject;
        }

        public static Text text(string name, Transform parent, string value = "")
        {
            Text text = panel(name, parent).AddComponent<Text>();
            text.text = value;
            return text;
        }

        public static Image image(string name, Transform parent, bool filled = false)
        {
            Image image = panel(name, parent).AddComponent<Image>();
            if (filled)
            {
                image.type = Image.Type.Filled;
            }
            return image;
        }

        // A scene button: its onClick calls the method wired to it, after the click sound.
        public static Button button(string name, Transform parent, UnityAction onClick = null)
        {
            GameObject gameObject = panel(name, parent);
            gameObject.AddComponent<Image>();
            Button button = gameObject.AddComponent<Button>();
            // AudioObject.instance is read when the click happens, not when the button is built.
            button.onClick.AddListener(() => AudioObject.instance.playClickSound());
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        // Prefabs are kept under an inactive holder, so they get no messages.
        public static Transform prefabs(Transform keeper)
        {
            // With a null keeper the holder is a root object, as in the race scene.
            GameObject holder = obj("Prefabs", keeper);
            holder.SetActive(false);
            return holder.transform;
        }

        public static Sprite sprite(string name)
        {
            Sprite sprite = new Sprite();
            sprite.name = name;
            return sprite;
        }

        public static AudioClip clip(string name)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }

        public static BoxCollider box(GameObject gameObject, Vector3 center, Vector3 size, bool isTrigger = false)
        {
            BoxCollider box = gameObject.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = isTrigger;
            return box;
        }

        // A private serialized field, set as the scene file sets it.
        public static void field(object target, string name, object value)
        {
            // The field is looked up by exact name on the target's runtime type, public or not,
            // and the value must already be of an assignable type.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
