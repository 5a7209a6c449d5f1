// Stand-in for the Unity engine's assets: Resources (read from a folder the host names, plus the
// prefabs the host hands in), TextAsset, Sprite, Texture2D, AudioClip, Font, materials, animation
// clips and controllers, AssetBundle, AsyncOperation and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static string folder = "Resources";
        static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Hands in an asset that can't be a file here, such as a prefab, under its Resources path.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            s_Prefabs[path] = asset;
        }

        internal static void Reset()
        {
            s_Prefabs.Clear();
            s_Loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (s_Prefabs.TryGetValue(path, out asset))
                return type.IsInstanceOfType(asset) ? asset : null;
            string dir = Path.Combine(folder, Path.GetDirectoryName(path));
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                {
                    asset = LoadFile(file, type);
                    if (asset != null)
                        return asset;
                }
            }
            return null;
        }

        /// <summary>
        /// Every asset of the type in a folder, sorted by name.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> all = new List<T>();
            foreach (var pair in s_Prefabs)
            {
                // The path is matched as a plain prefix, so LoadAll("Level") also takes prefabs
                // registered under a folder such as Levels; Unity loads only what lies in the
                // named folder.
                if (pair.Key.StartsWith(path, StringComparison.Ordinal) && pair.Value is T asset)
                    all.Add(asset);
            }
            string dir = Path.Combine(folder, path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    T asset = LoadFile(file, typeof(T)) as T;
                    if (asset != null)
                        all.Add(asset);
                }
            }
            return all.OrderBy(a => a.name, StringComparer.Ordinal).ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset is loaded before the request is made, so the request is done from the
            // start; Unity's LoadAsync returns at once and loads over later frames.
            return new ResourceRequest(Load<T>(path));
        }

        /// <summary>
        /// The body is empty, so nothing is released; Unity's UnloadAsset frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset)
        {
        }

        /// <summary>
        /// An image is a Texture2D, or a Sprite when one is asked for; .txt and .bytes are TextAssets.
        /// </summary>
        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg";
            bool text = ext == ".txt" || ext == ".bytes";
            if (image && type == typeof(Sprite))
            {
                Texture2D texture = (Texture2D)LoadFile(file, typeof(Texture2D));
                return Cached(file + "|sprite", () => Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
            }
            if (image && type.IsAssignableFrom(typeof(Texture2D)))
            {
                return Cached(file, () =>
                {
                    Texture2D texture = new Texture2D(0, 0);
                    texture.LoadImage(File.ReadAllBytes(file));
                    return texture;
                });
            }
            if (text && type.IsAssignableFrom(typeof(TextAsset)))
                return Cached(file, () => new TextAsset(File.ReadAllBytes(file)));
            return null;
        }

        static Object Cached(string key, Func<Object> load)
        {
            Object asset;
            if (!s_Loaded.TryGetValue(key, out asset))
            {
                asset = load();
                asset.name = Path.GetFileNameWithoutExtension(key.Split('|')[0]);
                s_Loaded[key] = asset;
            }
            return asset;
        }
    }

    public class AsyncOperation
    {
        Action<AsyncOperation> m_Completed;

        public bool isDone
        {
            get { return true; }
        }

        /// <summary>
        /// A handler added after the operation is done is called at once, as Unity does.
        /// </summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                m_Completed += value;
                value(this);
            }
            remove { m_Completed -= value; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; private set; }

        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipChain = false, bool linear = false)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from a PNG or JPEG header; pixels are not decoded.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BigEndian(data, i + 2, 2))
            {
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    return true;
                }
            }
            return false;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
                value = (value << 8) | data[at + i];
            return value;
        }

        /// <summary>
        /// Empty here, since no pixels are kept; in Unity, Apply uploads the changed pixels to the
        /// GPU.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction;
        public float bounciness;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>
    /// A set of named states, each a clip with a length; the first is the default. A transition
    /// goes from one state to another while a bool parameter is true.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimationClip> m_States = new List<AnimationClip>();
        internal readonly List<string[]> m_Transitions = new List<string[]>();

        public AnimationClip[] animationClips
        {
            get { return m_States.ToArray(); }
        }

        public RuntimeAnimatorController AddState(string state, float length)
        {
            m_States.Add(new AnimationClip { name = state, length = length });
            return this;
        }

        public RuntimeAnimatorController AddTransition(string from, string to, string whileBool)
        {
            m_Transitions.Add(new[] { from, to, whileBool });
            return this;
        }
    }

    /// <summary>
    /// Bundles are not read: the main asset is an empty GameObject, kept out of the scene.
    /// </summary>
    public class AssetBundle : Object
    {
        public Object mainAsset { get; private set; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            GameObject holder = new GameObject("AssetBundle");
            holder.SetActive(false);
            GameObject main = new GameObject("mainAsset");
            main.transform.SetParent(holder.transform, false);
            return new AssetBundle { mainAsset = main };
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            // Nothing is loaded and the request gives no bundle; Unity's LoadFromMemoryAsync loads
            // the bundle from the bytes.
            return new AssetBundleCreateRequest();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
    }

    /// <summary>
    /// Reads a local file at once.
    /// </summary>
    public class WWW
    {
        public string text { get; private set; }

        public WWW(string url)
        {
            text = File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url);
        }

        public bool isDone
        {
            get { return true; }
        }
    }
}
