/*
 * Static helpers that locate and load game resources: folders under the streaming-assets base
 * S_DIR, raw files, textures, sprites, effect asset bundles and text assets. Most loaders first
 * call ReadAllResBinFile, which maps a short type code to a subfolder. When no file exists at the
 * built path, it falls back to a TextAsset under Resources/AllRes; when it returns null, the
 * caller reads the file from disk itself. Effect bundles are cached by name, and static fields
 * hold shared sprites, textures and loading tips. A messenger test component and its Person
 * payload are declared alongside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Resource
{
    public static string R_DIR = "file:/mnt/sdcard/tz/tlj/";
    /// <summary>
    /// Every loader builds its paths from this base, appending a subfolder code such as i/ or ef/.
    /// </summary>
    public static string S_DIR = Application.streamingAssetsPath + "/mobile_data/";
    public static string I_DIR;
    public static string AI_DIR;

    private static Dictionary<int, string> allResourcesName = null;

    public static Sprite[] statusSprites = null;
    public static List<string> aLoadingTips = null;
    public static Dictionary<string, Sprite> skillIconDict = new Dictionary<string, Sprite>();
    public static string curLoadingTips = string.Empty;
    public static Texture2D waringZone1Texture = null;
    public static Texture2D waringZone2Texture = null;

    /// <summary>
    /// Effect bundles keyed by effect name. GetEffect creates the dictionary on its first miss;
    /// GetEffectAssetBundle only reads it.
    /// </summary>
    private static Dictionary<string, AssetBundle> EffectBundleDic;
    /// <summary>
    /// ImageFile and GetSprite share this stream when they read a file directly from disk.
    /// </summary>
    private static FileStream fs;
    /// <summary>
    /// Only LoadFile writes this field; the other methods declare a local of the same name that
    /// hides it.
    /// </summary>
    private static byte[] data;


    public static void LoadAllShaders(bool is_load)
    {
    }

    public static string GetDocumentsPath()
    {
        // Drops the last five characters of persistentDataPath, cuts from the last slash on and
        // appends /Library/Caches. For example, /var/A/B/Documents becomes /var/A/B/Docu, then
        // /var/A/B, then /var/A/B/Library/Caches.
        string str = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
        str = str.Substring(0, str.LastIndexOf('/'));
        return (str + "/Library/Caches");
    }

    public static string GetStreamingAssetsPath()
    {
        return Application.streamingAssetsPath;
    }

    public static void CheckDir()
    {
        AI_DIR = S_DIR + "bt/";
    }

    public static void SetupDir()
    {
        // CreateDirectory succeeds without change when a folder already exists, and a nested path
        // such as ef/cm also creates its parents.
        Directory.CreateDirectory(S_DIR);
        Directory.CreateDirectory(S_DIR + "ef/");
        Directory.CreateDirectory(S_DIR + "ef/cm");
        Directory.CreateDirectory(S_DIR + "ef/sk");

        Directory.CreateDirectory(S_DIR + "au/");
        Directory.CreateDirectory(S_DIR + "i/");
        Directory.CreateDirectory(S_DIR + "sc/");
        Directory.CreateDirectory(S_DIR + "sc/m");
        Directory.CreateDirectory(S_DIR + "a/");
        Directory.CreateDirectory(S_DIR + "d/");
        Directory.CreateDirectory(S_DIR + "d/sk");
        Directory.CreateDirectory(S_DIR + "d/le");
        Directory.CreateDirectory(S_DIR + "o/");
        Directory.CreateDirectory(S_DIR + "s/");
        Directory.CreateDirectory(S_DIR + "client/");
        Directory.CreateDirectory(S_DIR + "bt/");
        Directory.CreateDirectory(S_DIR + "gd/");
        Directory.CreateDirectory(S_DIR + "vo/");
    }

    public static void LoadStatusSprites(bool load)
    {
        // Fills the four slots in a fixed order. Passing false leaves statusSprites as it was,
        // which is null until the first load.
        if (load != false)
        {
            statusSprites = new Sprite[4];
            statusSprites[0] = GetSprite("ui_rl_wh", false);
            statusSprites[1] = GetSprite("ui_rl_tc", false);
            statusSprites[2] = GetSprite("ui_rl_fm", false);
            statusSprites[3] = GetSprite("ui_rl_bm", false);
        }
    }

    public static void LoadCommonTexture()
    {
        // A width and height of 0 act only as initial sizes, because LoadImage resizes the texture
        // to the image it decodes.
        waringZone1Texture = ImageFile("yujing1", 0, 0, false, false);
        waringZone2Texture = ImageFile("yujing2", 0, 0, false, false);
    }

    public static void FreeIcon()
    {
        //do nothing
    }

    public static string GetLoadingTips()
    {
        // The int overload of Random.Range excludes its upper bound, so index runs from 0 to
        // Count-1. With no tips, the method returns curLoadingTips, which is the empty string
        // until it is set.
        if (aLoadingTips != null && aLoadingTips.Count > 0)
        {
            int endInt = aLoadingTips.Count;
            int index = UnityEngine.Random.Range(0, endInt);
            Debug.Log("Resource:GetLoadingTips:当前提示语[" + aLoadingTips[index] + "]");
            return aLoadingTips[index];
        }
        else
        {
            return curLoadingTips;
        }
    }

    public static Texture2D ImageFile(string name, int w = 0, int h = 0, bool minmip = false, bool istexture = false)
    {
        string path = null;
        Texture2D t2d = null;
        byte[] data = null;

        path = S_DIR + "i/" + name;
        // A non-null result comes only from the Resources fallback. Otherwise the file at
        // S_DIR/i/name is read directly, and a missing file makes File.OpenRead throw out of this
        // method.
        data = ReadAllResBinFile(name, "i");
        if (data == null)
        {
            fs = File.OpenRead(path);
            data = new byte[fs.Length];
            fs.Read(data, 0, (int)(fs.Length));
            fs.Close();
        }

        if (data != null)
        {
            t2d = new Texture2D(w, h, TextureFormat.ARGB32, minmip, istexture);
            t2d.LoadImage(data);
            data = null;
        }

        return t2d;
    }

    public static Sprite GetSprite(string name, bool isrw = false)
    {
        string path = null;
        Sprite sp = null;
        byte[] data = null;
        Texture2D texture2d = null;

        path = S_DIR + "i/" + name;
        data = ReadAllResBinFile(name, "i");
        // A null or empty name skips the disk read, and any exception while reading leaves data
        // null, so the placeholder below is used.
        if (data == null && name != null && name.Length != 0)
        {
            try
            {
                fs = File.OpenRead(path);
                data = new byte[fs.Length];
                fs.Read(data, 0, (int)(fs.Length));
                fs.Close();
            }
            catch (Exception e)
            {
                data = null;
            }
        }

        if (data == null)
        {
            // The fallback texture ui_icon gives a placeholder sprite instead of null when the
            // image can't be read.
            texture2d = Resources.Load("ui_icon") as Texture2D;
        }

        if (data != null)
        {
            texture2d = new Texture2D(0, 0, TextureFormat.ARGB32, false, true);
            texture2d.LoadImage(data);
            // The second argument of Apply is makeNoLongerReadable, so passing true for isrw drops
            // the CPU-side copy after upload.
            texture2d.Apply(false, isrw);
        }

        // The rect covers the whole texture, and the pivot is its centre.
        sp = Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f));
        data = null;
        texture2d = null;

        return sp;
    }

    public static Sprite GetFullScreenImage(string name)
    {
        string extent = "16-9";

        // The aspect ratio picks the suffix: 2160/1080 = 2.0 gives 18-9, 1920/1080 ≈ 1.78 gives
        // 16-9, and 1024/768 ≈ 1.33 gives 4-3. Portrait screens, with a ratio below 1, also get
        // 4-3.
        float scale = (float)Screen.width / Screen.height;
        if (scale >= 1.9)
        {
            extent = "18-9";
        }
        else if (scale < 1.9 && scale >= 1.7)
        {
            extent = "16-9";
        }
        else
        {
            extent = "4-3";
        }

        return GetSprite(name + "_" + extent);
    }

    public static Sprite GetFullScreenImageFromResources(string name)
    {
        string extent = "16-9";

        float scale = (float)Screen.width / Screen.height;
        // This makes the same choice as GetFullScreenImage, but the 18-9 threshold is 2.0, so
        // 2340x1200 (ratio 1.95) gets 16-9 here and 18-9 there.
        if (scale >= 2.0f)
        {
            extent = "18-9";
        }
        else if (scale < 2.0f && scale >= 1.7)
        {
            extent = "16-9";
        }
        else
        {
            extent = "4-3";
        }

        Texture2D texture2d = Resources.Load(name + "_" + extent) as Texture2D;
        // Resources.Load returns null for a missing name, and reading texture2d.width then throws.
        return Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f));
    }

    public static GameObject GetEffect(string name)
    {
        GameObject obj = null;
        AssetBundle assetbundle = null;


        // A failed load is cached as null too, so later calls for that name return null without
        // trying to load again.
        if (EffectBundleDic != null && (EffectBundleDic.ContainsKey(name) == true))
        {
            assetbundle = EffectBundleDic[name];
        }
        else
        {
            string path = S_DIR + "ef/" + name;
            assetbundle = LoadAssetBundle(path, "ef");
            if (EffectBundleDic == null)
            {
                EffectBundleDic = new Dictionary<string, AssetBundle>();
            }
            // Add throws on a duplicate key; the ContainsKey check above means the name is new at
            // this point.
            EffectBundleDic.Add(name, assetbundle);
        }

        if (assetbundle == null)
        {
            return null;
        }

        // Each call instantiates a fresh copy of the bundle's main asset, while the bundle stays
        // loaded in the cache.
        obj = UnityEngine.Object.Instantiate(assetbundle.mainAsset) as GameObject;

        return obj;
    }

    public static AssetBundle GetEffectAssetBundle(string name)
    {
        // Only looks the name up and never loads, so it returns null until GetEffect has loaded
        // that name.
        AssetBundle assetbundle = null;

        if (EffectBundleDic != null && EffectBundleDic.ContainsKey(name) == true)
        {
            assetbundle = EffectBundleDic[name];
        }

        return assetbundle;
    }

    public static AssetBundle LoadAssetBundle(string name, string dir)
    {
        AssetBundle assetbundle = null;


        // Here name is a full path. iscutname makes ReadAllResBinFile check that path as given and
        // search Resources by its last segment.
        byte[] bytes = ReadAllResBinFile(name, dir, true);
        if (bytes == null)
        {
            // File.ReadAllBytes throws if the file is also missing from disk.
            bytes = File.ReadAllBytes(name);
        }

        assetbundle = AssetBundle.LoadFromMemory(bytes);
        bytes = null;

        return assetbundle;
    }

    public static AssetBundleCreateRequest LoadAssetBundleAsync(string name, string dir)
    {
        byte[] bytes = ReadAllResBinFile(name, dir, true);
        if (bytes == null)
        {
            bytes = File.ReadAllBytes(name);
        }

        // Returns the pending request; the caller waits for it to complete to get the bundle.
        AssetBundleCreateRequest assetbundle = AssetBundle.LoadFromMemoryAsync(bytes);
        return assetbundle;
    }

    public static FileIO ReadTable(string file, bool ok)
    {
        // The ok argument does not affect the result, because FileIO is always constructed with
        // true.
        FileIO fileIo = new FileIO(file, true);
        return fileIo;
    }

    public static byte[] LoadFile(string name, string dir)
    {
        string path = S_DIR + dir + "/" + name;
        // Resetting the shared field first means a missing file returns null rather than the bytes
        // from the previous call. The returned array is the same one the field keeps.
        data = null;
        if (File.Exists(path))
        {
            data = File.ReadAllBytes(path);
        }

        return data;
    }

    public static void ReadLanguageString()
    {
        string text = null;

        TextAsset txt = Resources.Load("Lang/language", typeof(TextAsset)) as TextAsset;
        text = txt.text;
        // The text is copied to a local before the asset is unloaded. A missing asset leaves txt
        // null, and reading txt.text throws.
        Resources.UnloadAsset(txt);
        txt = null;
    }

    public static string ReadUserAgreement()
    {
        string text = string.Empty;
        TextAsset txt = Resources.Load("UserAgreement", typeof(TextAsset)) as TextAsset;
        text = txt.text;
        // The string survives unloading the asset. A missing UserAgreement asset makes txt.text
        // throw, as in ReadLanguageString.
        Resources.UnloadAsset(txt);
        txt = null;
        return text;
    }

    public static byte[] ReadAllResBinFile(string name, string type, bool iscutname = false)
    {
        byte[] data = null;
        string path = null;
        string newName = null;
        string otherFile = null;

        // Returns bytes only from the Resources fallback. When a file exists at the built path, it
        // returns null and leaves the caller to read from disk. When neither exists, it logs and
        // returns null. A null or empty name returns null at once.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Only le and sk map to a different folder (d/le and d/sk). An unknown code leaves
        // otherFile null, which concatenates as empty, so the path becomes S_DIR + "/" + name.
        if (type.Equals("sc"))
        {
            otherFile = "sc";
        }
        else if (type.Equals("a"))
        {
            otherFile = "a";
        }
        else if (type.Equals("au"))
        {
            otherFile = "au";
        }
        else if (type.Equals("ef"))
        {
            otherFile = "ef";
        }
        else if (type.Equals("ui"))
        {
            otherFile = "ui";
        }
        else if (type.Equals("i"))
        {
            otherFile = "i";
        }
        else if (type.Equals("d"))
        {
            otherFile = "d";
        }
        else if (type.Equals("le"))
        {
            otherFile = "d/le";
        }
        else if (type.Equals("sk"))
        {
            otherFile = "d/sk";
        }
        else if (type.Equals("bt"))
        {
            otherFile = "bt";
        }
        else if (type.Equals("gd"))
        {
            otherFile = "gd";
        }

        if (iscutname == true)
        {
            // For example, a/b/fx1 checks that path and uses fx1 for the Resources lookup. With no
            // slash, or only a leading one, path stays null, and File.Exists treats null as
            // missing.
            int ind = name.LastIndexOf("/");
            if (ind > 0)
            {
                path = name;
                newName = name.Substring(ind + 1, name.Length - ind - 1);
                name = newName;
            }
        }
        else
        {
            path = S_DIR + otherFile + "/" + name;
        }

        if (File.Exists(path) == false)
        {
            // The lookup uses the subfolder and name without an extension; for example, type i
            // with name icon looks for AllRes/i/icon.
            string path2 = string.Format("AllRes/{0}/{1}", otherFile, name);
            TextAsset txt = Resources.Load(path2, typeof(TextAsset)) as TextAsset;
            if (txt == null)
            {
                path = null;
                Debuger.LogError("文件加载出错 : " + name);
            }
            else
            {
                data = txt.bytes;
                // The asset is unloaded once its bytes have been taken.
                Resources.UnloadAsset(txt);
                return data;
            }
        }

        return null;
    }
}


/// <summary>
/// Listeners are added in Awake and removed in OnDestroy, so they last exactly as long as the
/// object. Space broadcasts MSG_AWAKE, and J broadcasts MSG_START with a new Person, which every
/// MSG_START listener receives.
/// </summary>
public class TestEvents : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("MSG_AWAKE", OnAwakeCall);
        Messenger.AddListener<Person>("MSG_START", OnStartCall);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Messenger.Broadcast("MSG_AWAKE");
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            Person po = new Person();
            po.Name = "demo_user";
            Messenger.Broadcast("MSG_START", po);
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("MSG_AWAKE", OnAwakeCall);
        Messenger.RemoveListener<Person>("MSG_START", OnStartCall);
    }

    void OnAwakeCall()
    {
        Debug.Log("awake");
    }

    void OnStartCall(Person num)
    {
        Debug.Log("start" + num.Name);
    }

}


/// <summary>
/// The payload sent with MSG_START; listeners read its Name.
/// </summary>
public class Person
{
    public string Name;
}
