// Stand-in for the Unity engine: UnityEngine.SceneManagement (the build's scene list, LoadScene,
// LoadSceneAsync, sceneLoaded) and UnityEngine.Analytics (events recorded, as the service can't be reached).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1. Setting allowSceneActivation has no effect here,
        /// while in Unity setting it false holds the load at 0.9.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool isLoaded => buildIndex >= 0;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Each scene is a builder action keyed by build index rather than a scene asset, and the
        /// list is ordered by that index.
        /// </summary>
        internal static readonly SortedDictionary<int, (string name, Action build)> BuildList = new SortedDictionary<int, (string, Action)>();
        private static Scene _active = new Scene { buildIndex = -1, name = "" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => BuildList.Count;

        public static Scene GetActiveScene() => _active;

        /// <summary>
        /// Unloads and builds the scene at once, inside the call, unlike Unity, which completes a
        /// LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadNow(sceneBuildIndex); }

        public static void LoadScene(string sceneName)
        {
            foreach (var entry in BuildList)
            {
                if (entry.Value.name == sceneName)
                {
                    LoadNow(entry.Key);
                    return;
                }
            }
            throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings.");
        }

        /// <summary>Loads at the end of the frame; the operation then reports isDone.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!BuildList.ContainsKey(sceneBuildIndex)) throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build settings.");
            var op = new AsyncOperation();
            PlayerLoop.pendingScene = sceneBuildIndex;
            PlayerLoop.pendingOperation = op;
            return op;
        }

        internal static void LoadNow(int index)
        {
            if (!BuildList.TryGetValue(index, out var entry)) throw new ArgumentException("Scene " + index + " is not in the build settings.");
            PlayerLoop.UnloadScene();
            _active = new Scene { buildIndex = index, name = entry.name };
            PlayerLoop.Build(entry.build);
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            BuildList.Clear();
            sceneLoaded = null;
            _active = new Scene { buildIndex = -1, name = "" };
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0,
        NotInitialized = 1,
        AnalyticsDisabled = 2
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            EngineHost.AnalyticsEvents.Add((customEventName, eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }
}
