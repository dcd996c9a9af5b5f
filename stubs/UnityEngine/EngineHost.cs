// Stand-in for the Unity engine: the few members that only the host (the Unity player's part, and tests) uses:
// the build's scene list, Resources and prefabs, the layer table, placeholders for art and sound, input,
// stepping the loop, and what the engine recorded (errors, analytics events, quit).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<(string name, Dictionary<string, object> data)> AnalyticsEvents = new List<(string, Dictionary<string, object>)>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every object, scene, asset, preference and recorded event: a fresh player.</summary>
        public static void Reset(int seed = 0)
        {
            PlayerLoop.Clear();
            SceneManager.Reset();
            Resources.Assets.Clear();
            PlayerPrefs.DeleteAll();
            Physics2D.Reset();
            Input.Reset();
            Time.Reset();
            Random.InitState(seed);
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Array.Clear(LayerMask.Names, 0, 32);
            Errors.Clear();
            AnalyticsEvents.Clear();
            QuitRequested = false;
        }

        public static void RegisterScene(int buildIndex, string name, Action build) { SceneManager.BuildList[buildIndex] = (name, build); }

        public static void RegisterResource(string path, Object asset) { Resources.Assets[path] = asset; }

        public static void SetLayer(int layer, string name) { LayerMask.Names[layer] = name; }

        /// <summary>Loads a scene as the player does at start, or as SceneManager.LoadScene does.</summary>
        public static void LoadScene(int buildIndex) { SceneManager.LoadScene(buildIndex); }

        /// <summary>A prefab: kept out of play and across scene loads; each copy made by Instantiate is active and runs.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            PlayerLoop.creatingPersistent = true;
            try
            {
                var go = new GameObject(name, false) { prefab = true, activeSelfValue = false, persistent = true };
                foreach (Type t in components) go.AddComponent(t);
                return go;
            }
            finally
            {
                PlayerLoop.creatingPersistent = false;
            }
        }

        /// <summary>Runs code that creates objects the way a scene load does: Awake and OnEnable once all stand.</summary>
        public static void Build(Action builder) { PlayerLoop.Build(builder); }

        public static Sprite Sprite(string name) => new Sprite { name = name };

        public static AudioClip Clip(string name) => new AudioClip { name = name };

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void SetPointer(Vector3 screenPosition) { Input.mousePosition = screenPosition; }

        /// <summary>The pointer is released: OnGUI sees a MouseUp event in the next frame.</summary>
        public static void ReleasePointer() { Input.ReleasePointer(); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) PlayerLoop.Frame();
        }

        /// <summary>Runs the loop for this much game time (real frames when time is stopped).</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / Time.fixedDeltaTime - 1e-4f);
            Step(frames);
        }
    }
}
