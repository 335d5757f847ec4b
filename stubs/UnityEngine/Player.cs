// Stand-in for the Unity player: the text host that starts the game and drives it with typed
// commands (screen, click, type, keyboard, drag, back, wait, offline, online, quit). The start and
// the tests use the same calls; each returns what it printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        static readonly StringBuilder log = new StringBuilder();
        static TextWriter echo;
        internal static bool quit;

        internal static void Print(string line)
        {
            log.AppendLine(line);
            echo?.WriteLine(line);
        }

        // Stand-in only: registers the builder of a scene under its name.
        public static void AddScene(string name, Action build) => Engine.scenes[name] = build;

        // Stand-in only: every object gone, DontDestroyOnLoad ones too, and the engine as at start.
        public static void Reset()
        {
            Engine.Reset();
            quit = false;
            Input.escape = false;
            TouchScreenKeyboard.open = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.persistentDataPath = Application.defaultDataPath;
        }

        public static string Begin(string scene)
        {
            log.Clear();
            Engine.LoadScene(scene);
            Engine.Frame();
            return log.ToString();
        }

        public static void Run(string scene, TextReader input, TextWriter output)
        {
            echo = output;
            Begin(scene);
            string command;
            while (!quit && (command = input.ReadLine()) != null) Do(command);
        }

        public static bool HasQuit => quit;

        public static string Do(string command)
        {
            log.Clear();
            string[] words = command.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                // As in Unity, input comes in a frame's Update phase, after that frame's pending Starts.
                Engine.Starts();
                switch (words[0])
                {
                    case "screen":
                        foreach (GameObject root in Engine.roots.Where(r => !r.keep).ToArray()) Show(root, 0);
                        break;
                    case "click":
                        Button button = Pick<Button>(rest, b => true);
                        if (button == null) Print("no button " + rest);
                        else if (!button.interactable) Print("button is off: " + rest);
                        else button.onClick.Invoke();
                        break;
                    case "type":
                        string[] field = rest.Split(' ', 2);
                        InputField input = Pick<InputField>(field[0], f => f.enabled);
                        if (input == null) Print("no input field " + field[0]);
                        else
                        {
                            input.text = field.Length > 1 ? field[1] : "";
                            input.onEndEdit.Invoke();
                        }
                        break;
                    case "keyboard":
                        if (TouchScreenKeyboard.open == null) Print("no keyboard");
                        else
                        {
                            TouchScreenKeyboard.open.text = rest;
                            TouchScreenKeyboard.open.done = true;
                            TouchScreenKeyboard.open = null;
                        }
                        break;
                    case "drag":
                        int space = rest.LastIndexOf(' ');
                        Drag(Pick<Transform>(rest[..space], t => true), float.Parse(rest[(space + 1)..], CultureInfo.InvariantCulture));
                        break;
                    case "back":
                        Input.escape = true;
                        break;
                    case "wait":
                        for (int i = 1; i < Engine.Frames(float.Parse(rest, CultureInfo.InvariantCulture)); i++) Engine.Frame();
                        break;
                    case "offline":
                        Application.internetReachability = NetworkReachability.NotReachable;
                        break;
                    case "online":
                        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    case "quit":
                        quit = true;
                        break;
                    case "":
                        break;
                    default:
                        Print("commands: screen, click NAME, type NAME TEXT, keyboard TEXT, drag NAME DX, back, wait SECONDS, offline, online, quit");
                        break;
                }
                // A frame runs only after a command, and wait runs more of them, whereas Unity
                // runs frames all the time.
                if (!quit) Engine.Frame();
            }
            catch (Exception e)
            {
                Engine.Error(e);
            }
            return log.ToString();
        }

        // Stand-in only, for tests: the active object that a command's NAME finds.
        public static GameObject Find(string name) => Pick<Transform>(name, t => true)?.gameObject;

        static void Show(GameObject go, int depth)
        {
            if (!go.activeSelf) return;
            StringBuilder line = new StringBuilder(new string(' ', 2 * depth) + go.name);
            foreach (Component c in go.components)
            {
                if (c is Text text) line.Append(" \"" + text.text + "\"");
                if (c is Image image)
                {
                    if (image.sprite != null) line.Append(" image=" + image.sprite.name);
                    if (image.fillAmount < 1) line.Append(" fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                    if (image.color.a < 1) line.Append(" alpha=" + image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
                }
                if (c is Button button) line.Append(button.interactable ? " [button]" : " [button, off]");
                if (c is InputField input) line.Append(" [input \"" + input.text + (input.enabled ? "\"]" : "\", off]"));
            }
            Print(line.ToString());
            foreach (Transform child in go.transform.children) Show(child.gameObject, depth + 1);
        }

        static IEnumerable<GameObject> Active(GameObject go) => Layout.Tree(go, true);

        // NAME is an object's name, else a text on it or under it; the last in tree order, or NAME#N the Nth.
        static T Pick<T>(string spec, Func<T, bool> usable) where T : Component
        {
            int hash = spec.LastIndexOf('#');
            int n = 0;
            string name = hash > 0 && int.TryParse(spec[(hash + 1)..], out n) ? spec[..hash] : spec;
            List<T> candidates = Engine.roots.Where(r => !r.keep).SelectMany(Active)
                .Select(go => go.GetComponent<T>()).Where(c => c != null && usable(c)).ToList();
            List<T> found = candidates.Where(c => c.name == name).ToList();
            if (found.Count == 0)
                found = candidates.Where(c => Active(c.gameObject).Any(go => go.GetComponent<Text>()?.text == name)).ToList();
            if (found.Count == 0 || n > found.Count) return null;
            return n > 0 ? found[n - 1] : found.Last();
        }

        static void Drag(Transform target, float dx)
        {
            // Only the begin and end drag handlers on the target object itself are called, with
            // the delta on begin and the position on end; Unity also sends OnDrag events between
            // them.
            PointerEventData data = new PointerEventData { delta = new Vector2(dx, 0) };
            foreach (IBeginDragHandler handler in target.gameObject.components.OfType<IBeginDragHandler>().ToArray()) handler.OnBeginDrag(data);
            data.position = new Vector2(dx, 0);
            foreach (IEndDragHandler handler in target.gameObject.components.OfType<IEndDragHandler>().ToArray()) handler.OnEndDrag(data);
        }
    }
}
