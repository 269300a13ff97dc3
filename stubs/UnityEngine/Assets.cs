// Stand-in for Unity's assets: Resources, AssetBundle (a folder of files), TextAsset (.json),
// prefabs (.prefab text, see Prefab.cs), and art/sound as blank placeholders named after what was
// asked for: Texture, Texture2D, Sprite, Material, AudioClip, SpriteAtlas (U2D) with
// SpriteAtlasManager's late-binding requests raised by the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text => m_text;
        public override string ToString() => m_text;
    }

    public class Texture : Object
    {
        [SerializeField] internal int w = 100, h = 100;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }
        internal Texture2D(string name) { this.name = name; }

        /// <summary>Takes the size from PNG or JPEG data (the pixels themselves are not kept).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P')
            {
                w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) return false;
                    int m = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            return false;
        }
    }

    public class Material : Object
    {
    }

    public sealed class Sprite : Object
    {
        [SerializeField] internal Rect m_rect = new Rect(0, 0, 100, 100);
        [SerializeField] internal Vector2 m_pivot = new Vector2(50, 50);
        internal Texture2D m_texture;
        /// <summary>The late-binding atlas this sprite is packed in (null when none).</summary>
        internal string atlasTag;
        internal Sprite(string name) { this.name = name; }
        public Rect rect => m_rect;
        public Texture2D texture => m_texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // pixelsPerUnit is ignored here, while Unity uses it to size the sprite in world
            // units.
            return new Sprite(texture?.name ?? "")
            {
                
                m_texture = texture, m_rect = rect, m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height)
            };
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    /// <summary>A folder of asset files: NAME.prefab, NAME.json; art and sound named NAME are placeholders.</summary>
    public class AssetBundle : Object
    {
        internal string folder;
        readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static readonly List<AssetBundle> open = new List<AssetBundle>();

        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!Directory.Exists(full)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            if (open.Any(b => b.folder == full && !b.destroyed))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var ab = new AssetBundle { folder = full, name = Path.GetFileName(full) };
            open.Add(ab);
            return ab;
        }
        internal static void Reset() => open.Clear();

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            lock (loaded)
            {
                if (loaded.TryGetValue((name, type), out Object o) && o != null) return o;
                return loaded[(name, type)] = Assets.Load(folder, name, type);
            }
        }
    }

    /// <summary>Files under dataPath/Resources, read the same way as an asset bundle folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(Application.dataPath, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue((path, type), out Object o) && o != null) return o;
                string dir = Path.GetDirectoryName(path.Replace('\\', '/')) ?? "";
                return cache[(path, type)] = Assets.Load(Path.Combine(Root, dir), Path.GetFileName(path), type);
            }
        }
        /// <summary>
        /// Completes at once and frees nothing, so cached Resources objects stay; Unity unloads
        /// unreferenced assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
        internal static void Reset() { lock (cache) cache.Clear(); }
    }

    internal static class Assets
    {
        static readonly string[] art = { typeof(Sprite).Name, typeof(Texture).Name, typeof(Texture2D).Name, typeof(Material).Name, typeof(AudioClip).Name, typeof(U2D.SpriteAtlas).Name };

        internal static string FileFor(string folder, string name, Type type)
        {
            string Try(string ext) { string f = Path.Combine(folder, name + ext); return File.Exists(f) ? f : null; }
            if (type == typeof(GameObject)) return Try(".prefab") ?? Try("");
            if (type == typeof(TextAsset)) return Try(".json") ?? Try(".txt") ?? Try(".bytes") ?? Try("");
            if (type == typeof(Object)) return Try(".prefab") ?? Try(".json") ?? Try(".txt") ?? Try("");
            return null;
        }

        /// <summary>A prefab or text from the folder; a placeholder for art and sound; null when missing.</summary>
        internal static Object Load(string folder, string name, Type type)
        {
            string bare = Path.GetExtension(name).Length > 1 && !char.IsDigit(Path.GetExtension(name)[1]) ? Path.GetFileNameWithoutExtension(name) : name;
            // Art and sound types never give null here, even with no file present, whereas Unity's
            // Resources.Load and LoadAsset give null for a missing asset.
            if (art.Contains(type.Name))
            {
                if (type == typeof(Sprite)) return new Sprite(bare);
                if (type == typeof(AudioClip)) return new AudioClip(bare);
                if (type == typeof(Material)) return new Material { name = bare };
                if (type == typeof(U2D.SpriteAtlas)) return new U2D.SpriteAtlas { name = bare };
                return new Texture2D(bare);
            }
            string file = FileFor(folder, name, type);
            if (file == null) return null;
            if (file.EndsWith(".prefab")) return Prefab.Load(file);
            return new TextAsset(File.ReadAllText(file)) { name = bare };
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>
        /// Always gives a new sprite with that name, while Unity gives null when the atlas does not
        /// hold it.
        /// </summary>
        public Sprite GetSprite(string name) => new Sprite(name);
    }

    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
        static readonly HashSet<string> asked = new HashSet<string>(), bound = new HashSet<string>();

        internal static void Reset() { asked.Clear(); bound.Clear(); atlasRequested = null; }
        internal static bool IsBound(string tag) => tag == null || bound.Contains(tag);

        /// <summary>Sprites being drawn from an atlas that is not loaded yet: ask for each atlas once (the engine calls this every frame).</summary>
        internal static void RaiseRequests()
        {
            var wanted = Loop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UI.Image>())
                .Select(i => i.sprite?.atlasTag).Where(t => t != null && !bound.Contains(t)).Distinct().ToArray();
            foreach (string tag in wanted)
            {
                if (!asked.Add(tag)) continue;
                if (atlasRequested == null) { Debug.LogWarning("SpriteAtlasManager.atlasRequested wasn't listened to while " + tag + " requested."); continue; }
                string t = tag;
                Lifecycle.Guard(() => atlasRequested(t, atlas =>
                {
                    if (atlas == null) return;
                    bound.Add(t);
                }));
            }
        }
    }
}
