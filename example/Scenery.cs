using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Makes a scene's objects as the Unity editor would have saved them: no art, blank sprites and clips.</summary>
    public static class Scenery
    {
        public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        /// <summary>An inactive object, as a modal or panel waits in the scene.</summary>
        public static GameObject Hidden(string name, Transform parent = null)
        {
            GameObject go = Obj(name, parent);
            go.SetActive(false);
            return go;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = new GameObject(name, typeof(RectTransform)).AddComponent<Text>();
            t.transform.SetParent(parent, false);
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent)
        {
            Image image = new GameObject(name, typeof(RectTransform)).AddComponent<Image>();
            image.transform.SetParent(parent, false);
            image.sprite = Sprite(name);
            return image;
        }

        /// <summary>A Button whose onClick calls the handler, as a persistent call set in the Inspector does.</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick)
        {
            Button button = new GameObject(name, typeof(RectTransform)).AddComponent<Button>();
            button.transform.SetParent(parent, false);
            button.gameObject.AddComponent<Image>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>Lays a panel out over the whole screen, on top: its background, first under its content, stretches over the
        /// screen, and the panel (with the objects that hold it) is drawn last. A tap reaches only the top-most UI, so the
        /// background stops taps to the buttons drawn under the panel. Panels covered later lie on top of those covered before.</summary>
        public static void Cover(GameObject panel)
        {
            RectTransform background = (RectTransform)Image(panel.name + " Background", panel.transform).transform;
            background.SetAsFirstSibling();
            background.anchorMin = Vector2.zero;
            background.anchorMax = Vector2.one;
            for (Transform t = panel.transform; t != null; t = t.parent) t.SetAsLastSibling();
        }

        public static Slider Slider(string name, Transform parent)
        {
            Slider slider = new GameObject(name, typeof(RectTransform)).AddComponent<Slider>();
            slider.transform.SetParent(parent, false);
            return slider;
        }

        public static Sprite Sprite(string name) => EngineHost.Sprite(name);

        public static AudioClip Clip(string name) => EngineHost.Clip(name);

        public static RuntimeAnimatorController Controller(string idle = "Idle", string tag = "")
        {
            return new RuntimeAnimatorController().AddState(idle, null, tag, 0f);
        }

        public static AnimationEvent At(float time, string method) => new AnimationEvent(method, time);

        public static T With<T>(this T component, Action<T> wire)
        {
            wire(component);
            return component;
        }
    }
}
