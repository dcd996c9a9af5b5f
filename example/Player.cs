using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The Unity player's part: the build's scene list, the layer table, the commands a person types.</summary>
    public class Player
    {
        public const int StartScreenScene = 0;
        public const int GameScene = 1;

        private int _eventsShown;

        public bool Quit => EngineHost.QuitRequested;

        /// <summary>A fresh player: registers the scenes, Resources and layers, then loads scene 0.</summary>
        public void Boot(int seed = 0)
        {
            EngineHost.Reset(seed);
            PreviousScene.setSceneIndex(-1);
            Layers.Setup();
            EngineHost.RegisterScene(StartScreenScene, "StartScreen", StartScreen.Build);
            EngineHost.RegisterScene(GameScene, "Game", GameScreen.Build);
            Prefabs.Register();
            Bosses.Register();
            EngineHost.LoadScene(StartScreenScene);
            EngineHost.Step();
        }

        /// <summary>Runs one command and returns the screen after it, with the analytics events it sent.</summary>
        public string Execute(string command)
        {
            string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string said;
            switch (words[0])
            {
                case "click":
                    said = Click(string.Join(" ", words.Skip(1)));
                    break;
                case "wait":
                    if (!TryNumber(words, 1, out float seconds)) return "usage: wait SECONDS";
                    EngineHost.Run(seconds);
                    said = "";
                    break;
                case "key":
                    if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key)) return "usage: key NAME";
                    EngineHost.PressKey(key);
                    EngineHost.Step();
                    said = "";
                    break;
                case "pointer":
                    if (!TryNumber(words, 1, out float x) || !TryNumber(words, 2, out float y)) return "usage: pointer X Y";
                    EngineHost.SetPointer(new Vector3(x, y));
                    EngineHost.Step();
                    said = "";
                    break;
                case "show":
                    said = "";
                    break;
                default:
                    return "unknown command: " + words[0];
            }
            return said + Screen() + Events();
        }

        /// <summary>The command's word at that index read as a number, when it is one.</summary>
        private static bool TryNumber(string[] words, int index, out float value)
        {
            value = 0f;
            return index < words.Length && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Presses the active, interactable Button of that name, as a tap does: only one that no panel covers.</summary>
        public string Click(string name)
        {
            Button[] buttons = AllButtons().Where(b => b.name == name).ToArray();
            if (buttons.Length == 0) return "no active button " + name + "\n";
            buttons = buttons.Intersect(TappableButtons()).ToArray();
            if (buttons.Length == 0) return "button " + name + " is covered\n";
            Button button = buttons.FirstOrDefault(b => b.interactable);
            if (button == null) return "button " + name + " is not interactable\n";
            button.onClick.Invoke();
            EngineHost.Step();
            return "";
        }

        private static IEnumerable<Button> AllButtons() => UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.isActiveAndEnabled);

        /// <summary>The active buttons that a tap reaches: those drawn over the top-most panel that covers the screen.</summary>
        private static IEnumerable<Button> TappableButtons()
        {
            List<Transform> drawn = DrawOrder();
            var overTheTop = new HashSet<Transform>(drawn.Skip(drawn.FindLastIndex(CoversTheScreen) + 1));
            return AllButtons().Where(b => overTheTop.Contains(b.transform));
        }

        /// <summary>The objects as the UI draws them, bottom to top: the scene's roots in order, each before its children.</summary>
        private static List<Transform> DrawOrder()
        {
            var drawn = new List<Transform>();
            void Draw(Transform t)
            {
                drawn.Add(t);
                foreach (Transform child in t) Draw(child);
            }
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Draw(root);
            return drawn;
        }

        /// <summary>An active image stretched over the whole screen: a panel's background, which stops the taps to what is under it.</summary>
        private static bool CoversTheScreen(Transform t) =>
            t is RectTransform r && r.anchorMin == Vector2.zero && r.anchorMax == Vector2.one && t.GetComponent<Image>() is Image image && image.isActiveAndEnabled;

        public string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " (t=" + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s) ==");
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text != ""))
            {
                sb.AppendLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            }
            sb.AppendLine("  buttons: " + string.Join(", ", TappableButtons().Select(b => b.interactable ? b.name : "(" + b.name + ")")));
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == GameScene) sb.Append(GameScreen.Status());
            return sb.ToString();
        }

        private string Events()
        {
            var sb = new StringBuilder();
            foreach (var e in EngineHost.AnalyticsEvents.Skip(_eventsShown))
            {
                sb.AppendLine("  event " + e.name + (e.data.Count == 0 ? "" : " " + string.Join(", ", e.data.Select(kv => kv.Key + "=" + kv.Value))));
            }
            _eventsShown = EngineHost.AnalyticsEvents.Count;
            return sb.ToString();
        }
    }
}
