// Stand-in for the Unity player on the phone: runs frames at Application.targetFrameRate and stands
// in for the screen and the finger through typed commands (click, type, wait, waitfor, pause,
// resume, show, quit), read from standard input (Run) or called in-process (Start + Command).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Seconds that "waitfor PATH" waits when no time is given.</summary>
        public const float DefaultWaitFor = 10f;
        static StringBuilder capture;
        static readonly object gate = new object();
        static bool paused;
        static double nextFrame;

        /// <summary>True once the application has quit (Application.Quit or the quit command).</summary>
        public static bool HasQuit => Loop.quit;

        /// <summary>
        /// The player: builds scene 0 through the callback (sceneNames are the build's scenes by index),
        /// then runs frames and the commands typed on standard input, one a line (a frame after each, as a
        /// finger can't act twice in one frame), until the app quits.
        /// The end of standard input acts as "quit".
        /// </summary>
        public static void Run(Action buildEntryScene, params string[] sceneNames)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string l;
                while ((l = Console.In.ReadLine()) != null) lines.Add(l);
                lines.Add("quit");
            }) { IsBackground = true, Name = "stdin" }.Start();
            Start(buildEntryScene, sceneNames);
            while (!Loop.quit)
            {
                if (lines.TryTake(out string line)) Exec(line);
                Step();
            }
        }

        /// <summary>For tests in-process: resets the engine, builds scene 0 and runs its first frame.</summary>
        public static void Start(Action buildEntryScene, params string[] sceneNames)
        {
            Loop.Reset();
            SceneManager.Reset(sceneNames);
            AssetBundle.Reset(); Resources.Reset(); Prefab.Reset(); PlayerPrefs.Reset(); U2D.SpriteAtlasManager.Reset();
            EventSystem.current = null;
            Application.targetFrameRate = -1;
            paused = false;
            nextFrame = 0;
            Lifecycle.Guard(buildEntryScene);
            Step();
        }

        /// <summary>Runs one typed command and returns what was printed meanwhile (the log and the command's answer).</summary>
        public static string Command(string line)
        {
            lock (gate) capture = new StringBuilder();
            Exec(line);
            lock (gate) { string s = capture.ToString(); capture = null; return s; }
        }

        /// <summary>Runs frames for that many seconds (in-process tests).</summary>
        public static void RunFor(float seconds) => Exec("wait " + seconds.ToString(CultureInfo.InvariantCulture));

        internal static void Capture(string line) { lock (gate) capture?.AppendLine(line); }
        static void Out(string line) => Debug.Write(line);

        /// <summary>One frame, then sleep to keep targetFrameRate (60 when unset). No frames run while paused.</summary>
        static void Step()
        {
            if (!paused && !Loop.quit) Loop.Frame();
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            double now = Time.clock.Elapsed.TotalSeconds;
            nextFrame = Math.Max(nextFrame + 1.0 / fps, now);
            int ms = (int)((nextFrame - now) * 1000);
            if (ms > 0) Thread.Sleep(ms);
        }

        static void Exec(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            Out("> " + line);
            string[] w = line.Split(new[] { ' ' }, 2);
            string cmd = w[0].ToLowerInvariant(), arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (cmd)
                {
                    case "click": Click(arg); break;
                    case "type": Type(arg); break;
                    case "wait": Wait(Seconds(arg)); break;
                    case "waitfor": WaitFor(arg); break;
                    case "pause": SetPause(true); break;
                    case "resume": SetPause(false); break;
                    case "show": Show(); break;
                    case "quit":
                        if (!Loop.quit) { Application.Quit(); paused = false; while (!Loop.quit) Step(); }
                        break;
                    default: Out("unknown command: " + cmd + " (click, type, wait, waitfor, pause, resume, show, quit)"); break;
                }
            }
            catch (CommandError e) { Out(cmd + ": " + e.Message); }
            catch (Exception e) { Debug.LogException(e); }
        }

        class CommandError : Exception { public CommandError(string m) : base(m) { } }

        static float Seconds(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new CommandError("expected seconds, got '" + s + "'");

        static void Wait(float seconds)
        {
            double end = Time.clock.Elapsed.TotalSeconds + seconds;
            while (!Loop.quit && Time.clock.Elapsed.TotalSeconds < end) Step();
        }

        static void WaitFor(string arg)
        {
            string path = arg; float limit = DefaultWaitFor;
            int sp = arg.LastIndexOf(' ');
            if (sp > 0 && float.TryParse(arg.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { path = arg.Substring(0, sp).Trim(); limit = s; }
            double start = Time.clock.Elapsed.TotalSeconds;
            while (!Loop.quit)
            {
                if (Match(path).Any(g => g.activeInHierarchy))
                {
                    Out("waitfor " + path + ": active after " + (Time.clock.Elapsed.TotalSeconds - start).ToString("0.0", CultureInfo.InvariantCulture) + "s");
                    return;
                }
                if (Time.clock.Elapsed.TotalSeconds - start >= limit) break;
                Step();
            }
            Out("waitfor " + path + ": timed out after " + limit.ToString(CultureInfo.InvariantCulture) + "s");
        }

        static void SetPause(bool p)
        {
            if (paused == p) { Out(p ? "already paused" : "not paused"); return; }
            if (p) { Lifecycle.Broadcast("OnApplicationFocus", false); Lifecycle.Broadcast("OnApplicationPause", true); paused = true; }
            else { paused = false; Lifecycle.Broadcast("OnApplicationPause", false); Lifecycle.Broadcast("OnApplicationFocus", true); }
        }

        /// <summary>Scene objects whose hierarchy path is PATH or ends with "/PATH".</summary>
        static List<GameObject> Match(string path)
        {
            path = path.Trim().Trim('/');
            return Loop.AllObjects().Where(g => { string p = g.transform.Path; return p == path || p.EndsWith("/" + path); }).ToList();
        }

        /// <summary>The one active object at PATH that passes ok; PATH#N is the Nth active match, in the order show lists them.</summary>
        static GameObject One(string path, Func<GameObject, bool> ok, string what)
        {
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int n) && n > 0)
            {
                var shown = Match(path.Substring(0, hash)).Where(g => g.activeInHierarchy).ToList();
                if (n > shown.Count) throw new CommandError(path + ": only " + shown.Count + " active matches");
                if (!ok(shown[n - 1])) throw new CommandError("no " + what + " at " + path);
                return shown[n - 1];
            }
            var all = Match(path);
            var active = all.Where(g => g.activeInHierarchy && ok(g)).ToList();
            if (active.Count == 1) return active[0];
            if (active.Count > 1) throw new CommandError(path + " is ambiguous: " + string.Join(", ", active.Select(g => g.transform.Path)));
            if (all.Any(g => g.activeInHierarchy)) throw new CommandError("no " + what + " at " + path);
            throw new CommandError("no active object at " + path + (all.Count > 0 ? " (" + all.Count + " inactive)" : ""));
        }

        /// <summary>Taps the object: the nearest object with a click handler (a Button, a Toggle), itself or a parent, gets the click.</summary>
        static void Click(string path)
        {
            GameObject Target(GameObject g)
            {
                for (Transform t = g.transform; t != null; t = t.parent)
                    if (t.GetComponents<IPointerClickHandler>().Any(h => ((Behaviour)h).isActiveAndEnabled)) return t.gameObject;
                return null;
            }
            GameObject go = Target(One(path, g => Target(g) != null, "Button or Toggle"));
            var handlers = go.GetComponents<IPointerClickHandler>().Where(h => ((Behaviour)h).isActiveAndEnabled).ToArray();
            if (handlers.All(h => h is Selectable s && !s.IsInteractable())) { Out("click " + path + ": not interactable"); return; }
            foreach (IPointerClickHandler h in handlers) h.OnPointerClick(new PointerEventData());
            Out("clicked " + go.transform.Path);
        }

        static void Type(string arg)
        {
            int sp = arg.IndexOf(' ');
            string path = sp < 0 ? arg : arg.Substring(0, sp), text = sp < 0 ? "" : arg.Substring(sp + 1);
            GameObject go = One(path, g => g.GetComponent<InputField>() != null, "InputField");
            InputField f = go.GetComponent<InputField>();
            if (!f.IsInteractable()) { Out("type " + path + ": not interactable"); return; }
            f.text = text;
            f.onEndEdit.Invoke(f.text);
            Out("typed " + go.transform.Path);
        }

        /// <summary>Every active object under the canvas, indented, with what a player reads.</summary>
        static void Show()
        {
            var roots = Loop.Roots().Where(r => r.activeInHierarchy && (r.GetComponent<Canvas>() != null || r.name == "Canvas")).ToList();
            if (roots.Count == 0) roots = Loop.Roots().Where(r => r.activeInHierarchy).ToList();
            var sb = new StringBuilder();
            foreach (GameObject r in roots) Show(r.transform, 0, sb);
            Out(sb.ToString().TrimEnd('\n', '\r'));
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            GameObject g = t.gameObject;
            if (!g.selfActive || g.destroyed) return;
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (Component c in g.comps)
            {
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case Text x: sb.Append(" \"").Append(Regex.Replace(x.text, "</?(b|i|color|size)(=[^>]*)?>", "").Replace("\n", "\\n")).Append('"'); break;
                    case Image x:
                        sb.Append(" [Image ").Append(x.sprite != null ? x.sprite.name : "none");
                        if (x.type == Image.Type.Filled || x.fillAmount < 1) sb.Append(" fill=").Append(x.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                        sb.Append(']'); break;
                    case Toggle x: sb.Append(x.isOn ? " [Toggle on]" : " [Toggle off]"); break;
                    case InputField x: sb.Append(" [InputField \"").Append(x.text).Append("\"]"); break;
                    case Button x: sb.Append(x.IsInteractable() ? " [Button]" : " [Button disabled]"); break;
                    case CanvasGroup x when x.alpha < 1: sb.Append(" [alpha ").Append(x.alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(']'); break;
                }
            }
            sb.Append('\n');
            foreach (Transform c in t.children) Show(c, depth + 1, sb);
        }
    }
}
