// The host: does Unity's part for the game's scripts. It registers a builder for each scene, loads
// the menu (or the targeting demo with the argument "demo") and reads the player's commands, one a
// line, from standard input: click, tap, wait, show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Sets the data folder, the number culture and the random seed before any scene is
        /// registered or loaded, so the first scene's scripts already see them. It then runs one
        /// frame and turns each input line into a command.
        /// </summary>
        public static void Main(string[] args)
        {
            // GAME_DATA, if set, overrides the data folder; otherwise the folder is TowerDefence
            // under the user's local application data.
            Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA")
                ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefence");
            // Invariant culture makes float.Parse in Run read 1.5 with a dot on every machine, and
            // numbers print the same way.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // A fixed seed of 1 gives UnityEngine.Random the same draws on every run.
            UnityEngine.Random.InitState(1);
            Engine.AddScene(0, MenuScene.Build);
            for (int level = 1; level <= 3; level++)
            {
                // Copy of level: these lambdas run only when a scene loads, long after the loop,
                // and without the copy each would see the loop's last value, 4.
                int index = level;
                Engine.AddScene(index, () => LevelScene.Build(index));
            }
            Engine.AddScene("demo", DemoScene.Build);
            // The cast to object gives both branches of the conditional one type; the menu is
            // build index 0, while the demo uses the key demo.
            Engine.LoadScene(args.Contains("demo") ? "demo" : (object)0);
            Engine.Frame();
            string line;
            // Reads until standard input ends, a quit line arrives, or Application.quitting is
            // set.
            while (!Application.quitting && (line = Console.ReadLine()) != null)
            {
                // Empty entries are dropped, so extra spaces do no harm and a blank line is
                // skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                // A failing command, such as one with a bad number or an unknown object, prints
                // its message, and the loop goes on to the next line.
                try { Run(words); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }

        static void Run(string[] w)
        {
            switch (w[0])
            {
                case "click":
                    // A click with a name and x y also sets the mouse position before the click;
                    // with any other word count the position is left as it was, and a bare click
                    // fails on the missing name.
                    if (w.Length == 4) Input.mousePosition = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                    Click(Find(w[1]));
                    break;
                case "tap":
                    // A tap with x y presses at that screen point, while a tap with a name presses
                    // at the object's screen point. One frame runs while pressed and one after the
                    // release.
                    Vector3 p = w.Length == 3 ? new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0) : ScreenPoint(Find(w[1]));
                    Input.Press(p.x, p.y);
                    Engine.Frame();
                    Input.Release();
                    Engine.Frame();
                    break;
                case "wait":
                    // Seconds become frames at 30 a second, so wait 1.5 runs 45 frames; a zero or
                    // negative time runs none, and the loop stops early if the game quits.
                    for (int i = (int)Math.Round(float.Parse(w[1]) * 30); i > 0 && !Application.quitting; i--) Engine.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("error: unknown command " + w[0]);
                    break;
            }
        }

        /// <summary>
        /// Joins names from the root down with slashes, for example Canvas/Music/Switch.
        /// </summary>
        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        /// <summary>The active object of that name, or whose path ends with that path.</summary>
        static GameObject Find(string name)
        {
            // The first match wins. Matching the path on a slash boundary means Music/Switch finds
            // Canvas/Music/Switch, but Switch never matches an object named MusicSwitch.
            GameObject found = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .FirstOrDefault(g => g.name == name || Path(g.transform).EndsWith("/" + name));
            if (found == null) throw new Exception("no active object " + name);
            return found;
        }

        static Vector3 ScreenPoint(GameObject go)
        {
            // A UI object, meaning one with a RectTransform and a Graphic on itself or a child,
            // uses its position directly as screen coordinates; anything else is projected through
            // Camera.main, which must then exist.
            return go.GetComponent<RectTransform>() != null && go.GetComponentInChildren<Graphic>() != null
                ? go.transform.position : Camera.main.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>A tap on a UI object: its Button's listeners, OnPointerClick and OnPointerUp.
        /// A graphic that takes no taps lets it through to nothing.</summary>
        static void Click(GameObject go)
        {
            Graphic graphic = go.GetComponent<Graphic>();
            // Only the object's own Graphic is checked; a graphic on a child does not block the
            // tap.
            if (graphic != null && !graphic.raycastTarget)
            {
                Console.WriteLine("host: " + go.name + " takes no taps");
                return;
            }
            // One event object is shared by every handler of this tap.
            var data = new PointerEventData();
            Button button = go.GetComponent<Button>();
            // Button listeners run first, then every click handler, then every up handler; each
            // goes through Guard, so one that throws does not stop the rest.
            if (button != null) Guard(button.onClick.Invoke, go.name);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) Guard(() => h.OnPointerClick(data), go.name);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) Guard(() => h.OnPointerUp(data), go.name);
        }

        static void Guard(Action action, string where)
        {
            // An exception is passed to Engine.LogException with the object's name instead of
            // ending the command.
            try { action(); }
            catch (Exception e) { Engine.LogException(e, where); }
        }

        static void Show()
        {
            Console.WriteLine("-- show");
            // Prints every text by its path, then each object tagged Enemy or Tower with its
            // lowercased tag and position, then the engine's labels.
            foreach (Text text in Object.FindObjectsOfType<Text>()) Console.WriteLine(Path(text.transform) + ": " + text.text);
            foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.tag == "Enemy" || t.tag == "Tower"))
                Console.WriteLine(t.tag.ToLower() + " " + Path(t) + " " + t.position);
            foreach (string label in Engine.Labels) Console.WriteLine("label: " + label);
        }
    }
}
