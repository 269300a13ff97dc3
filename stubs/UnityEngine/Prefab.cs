// Stand-in for Unity's prefab assets and Object.Instantiate: reads the plain-text .prefab format
// (one node a line, two spaces a level, "-" marks an inactive node, then ": " and components with
// optional serialized field values), and deep-copies object trees as Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Prefab
    {
        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static void Reset() { lock (cache) cache.Clear(); }

        /// <summary>The prefab asset of that file (loaded once; an asset gets no messages until instantiated).</summary>
        internal static GameObject Load(string file)
        {
            file = Path.GetFullPath(file);
            lock (cache)
            {
                if (cache.TryGetValue(file, out GameObject g)) return g;
                var fields = new List<Action>();
                try { g = Parse(file, fields); }
                catch (Exception e) { Debug.LogError("Prefab " + file + ": " + e.Message); return null; }
                cache[file] = g;
                foreach (Action a in fields) a();
                return g;
            }
        }

        static GameObject Parse(string file, List<Action> fields)
        {
            GameObject root = null;
            var stack = new List<GameObject>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int indent = line.Length - line.TrimStart(' ').Length, depth = indent / 2;
                line = line.Trim();
                int colon = line.IndexOf(':');
                string name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string comps = colon < 0 ? "" : line.Substring(colon + 1).Trim();
                bool inactive = name.StartsWith("-");
                if (inactive) name = name.Substring(1).Trim();
                var go = new GameObject(name, false, true) { selfActive = !inactive };
                if (root == null) { root = go; stack.Add(go); }
                else
                {
                    if (depth < 1 || depth > stack.Count) throw new FormatException("line " + lineNo + ": bad indentation");
                    stack.RemoveRange(depth, stack.Count - depth);
                    Transform p = stack[depth - 1].transform;
                    go.transform.m_parent = p; p.children.Add(go.transform);
                    stack.Add(go);
                }
                foreach (string token in Split(comps, ' '))
                {
                    int open = token.IndexOf('(');
                    string tname = open < 0 ? token : token.Substring(0, open);
                    object target;
                    if (tname == "GameObject") target = go;
                    else
                    {
                        Type t = FindType(tname);
                        if (t == null) { Debug.LogError("Prefab " + Path.GetFileName(file) + " line " + lineNo + ": unknown component " + tname); continue; }
                        target = go.comps.FirstOrDefault(c => c.GetType() == t) ?? go.AddComponent(t);
                    }
                    if (open < 0) continue;
                    string args = token.Substring(open + 1, token.LastIndexOf(')') - open - 1);
                    foreach (string arg in Split(args, ','))
                    {
                        int eq = arg.IndexOf('=');
                        if (eq < 0) { Debug.LogError("Prefab " + file + " line " + lineNo + ": expected field=value in " + arg); continue; }
                        string f = arg.Substring(0, eq).Trim(), v = arg.Substring(eq + 1).Trim();
                        int ln = lineNo; GameObject r = root;
                        fields.Add(() => Set(target, f, v, r, Path.GetDirectoryName(file), Path.GetFileName(file) + " line " + ln));
                    }
                }
            }
            if (root == null) throw new FormatException("empty prefab");
            return root;
        }

        /// <summary>Splits at sep outside of (), [] and "quotes".</summary>
        static List<string> Split(string s, char sep)
        {
            var parts = new List<string>();
            var cur = new StringBuilder();
            int depth = 0; bool quote = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quote && c == '\\' && i + 1 < s.Length) { cur.Append(c).Append(s[++i]); continue; }
                if (c == '"') quote = !quote;
                else if (!quote && (c == '(' || c == '[')) depth++;
                else if (!quote && (c == ')' || c == ']')) depth--;
                if (c == sep && depth == 0 && !quote) { if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim()); cur.Clear(); }
                else cur.Append(c);
            }
            if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
            return parts;
        }

        /// <summary>A component type by name (or full name) across the loaded assemblies.</summary>
        internal static Type FindType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type t)) return t;
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract).ToList();
                t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
                if (t != null) types[name] = t;
                return t;
            }
        }

        static void Set(object target, string fname, string value, GameObject root, string folder, string where)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(fname, bf);
                PropertyInfo p = f == null ? t.GetProperty(fname, bf) : null;
                if (f == null && (p == null || !p.CanWrite)) continue;
                try
                {
                    object v = Value(value, f?.FieldType ?? p.PropertyType, root, folder);
                    if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
                }
                catch (Exception e) { Debug.LogError("Prefab " + where + ": " + fname + "=" + value + ": " + e.Message); }
                return;
            }
            Debug.LogError("Prefab " + where + ": " + target.GetType().Name + " has no field " + fname);
        }

        static object Value(string v, Type t, GameObject root, string folder)
        {
            if (v == "null") return null;
            if (v.StartsWith("\"") && v.EndsWith("\"") && v.Length >= 2)
                v = v.Substring(1, v.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"").Replace("\\\\", "\\");
            if (t == typeof(string)) return v;
            if (t == typeof(bool)) return bool.Parse(v);
            if (t.IsEnum) return Enum.Parse(t, v.Replace('|', ','));
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = Split(v.Trim('[', ']'), ',').Select(x => Value(x, et, root, folder)).ToList();
                IList l = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++) { if (t.IsArray) l[i] = items[i]; else l.Add(items[i]); }
                return l;
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Rect))
            {
                float[] n = v.Trim('(', ')').Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                if (t == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            }
            if (v.StartsWith("@")) return Ref(v.Substring(1), t, root, folder);
            if (t == typeof(Sprite))
            {
                int slash = v.LastIndexOf('/');
                return slash < 0 ? new Sprite(v) : new Sprite(v.Substring(slash + 1)) { atlasTag = v.Substring(0, slash) };
            }
            if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
                return Assets.Load(folder, v, t);
            throw new FormatException("can't read a " + t.Name + " from " + v);
        }

        /// <summary>@a/b: a node of this prefab (from the root; the root's own name may lead); @Name: another asset of the same folder.</summary>
        static object Ref(string path, Type t, GameObject root, string folder)
        {
            Transform node = root.transform.Find(path);
            if (node == null && (path == root.name || path.StartsWith(root.name + "/"))) node = root.transform.Find(path.Substring(root.name.Length));
            Object found = node?.gameObject;
            if (found == null)
            {
                bool needsGo = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
                found = Assets.Load(folder, path, needsGo ? typeof(GameObject) : t);
                if (found == null) throw new FileNotFoundException("no node or asset " + path);
            }
            if (found is GameObject go && t != typeof(GameObject) && typeof(Component).IsAssignableFrom(t))
            {
                Component c = go.GetComponent(t);
                if (c == null) throw new MissingMemberException(go.name + " has no " + t.Name);
                return c;
            }
            return found;
        }
    }

    /// <summary>Object.Instantiate: new components whose public and [SerializeField] fields are copied, references inside the tree remapped.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Objects that are neither a GameObject nor a Component go through ShallowCopy
                // here instead of the field-by-field copy that object trees get below. Unity
                // instead instantiates such an asset, for example a ScriptableObject, by copying
                // its serialized fields.
                Object o = original.ShallowCopy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Node(src, map);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
            copy.name = src.name + "(Clone)";
            Transform tr = copy.transform;
            Lifecycle.MarkScene(copy);
            if (parent == null)
            {
                tr.m_localPosition = src.transform.position; tr.m_localRotation = src.transform.rotation;
                Loop.AddRoot(copy);
            }
            else
            {
                tr.m_parent = parent; parent.children.Add(tr);
                if (worldPositionStays) { tr.position = src.transform.position; tr.rotation = src.transform.rotation; }
            }
            if (copy.Live) Lifecycle.Activate(copy);
            return (Object)map[original];
        }

        static GameObject Node(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false, src.transform is RectTransform)
            { selfActive = src.selfActive, tag = src.tag, hideFlags = src.hideFlags };
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.comps.Skip(1))
            {
                Component n = Lifecycle.Create(c.GetType());
                n.go = go; go.comps.Add(n);
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = Node(child.gameObject, map);
                cc.transform.m_parent = go.transform; go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in JsonUtility.Fields(from.GetType()))
                if (!typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                    f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (depth > 10) return null;
            Type t = v.GetType();
            if (v is IList list)
            {
                IList n = t.IsArray ? Array.CreateInstance(t.GetElementType(), list.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++) { object e = Copy(list[i], map, depth + 1); if (t.IsArray) n[i] = e; else n.Add(e); }
                return n;
            }
            object c = Activator.CreateInstance(t, true);
            CopyFields(v, c, map, depth + 1);
            return c;
        }
    }
}
