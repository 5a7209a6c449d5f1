/*
 * Exercises the game's helper library against a simulated engine: timestamp and curve maths,
 * animator clip timing, the FileIO data format and its fallback to packaged resources, the data
 * tables, image, effect and text loading, resumable downloads, and Control's start-up settings.
 * Each test writes the files it needs under the player's storage folder or a Resources folder,
 * then drives frames with Engine.Frame and checks the result. Background copies and the local HTTP
 * server run on other threads, so some tests poll with short sleeps before they assert.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The game's library calls: timestamps, curves, clip lengths, data files and tables, resources,
/// downloads and the start-up object.
/// </summary>
public class LibraryTests : PlayerTest
{
    /// <summary>
    /// Builds just enough of a PNG header for the image loaders to read a size: the PNG signature,
    /// the IHDR chunk header, and the low byte of each big-endian width and height field. Only
    /// those low bytes are set, so each size must be 0–255.
    /// </summary>
    static byte[] Png(int width, int height)
    {
        byte[] png = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
        // Width is the last byte of the four-byte field that starts at offset 16; height is the
        // last byte of the field at offset 20.
        png[19] = (byte)width;
        png[23] = (byte)height;
        return png;
    }

    /// <summary>
    /// Creates any missing parent folders first, so nested paths such as "AllRes/d/English" can be
    /// written in one call.
    /// </summary>
    static void Write(string path, byte[] data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
    }

    [Fact]
    public void TimestampsAreWholeUtcSecondsAndReadBack()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // The whole-second stamp may tick over between the two reads, so one extra second is
        // allowed.
        Assert.InRange(Tools.GetLongTimeStamp(), now, now + 1);
        // At today's second counts, neighbouring float values are 128 apart, so the float stamp
        // can only match to within that rounding.
        Assert.InRange(Tools.GetFloatTimeStamp(), now - 256f, now + 256f);
        // DateTime equality compares ticks only, so the expected value needs no Kind.
        Assert.Equal(new DateTime(2001, 9, 9, 1, 46, 40), Tools.dtVal2Bcd(1000000000));
    }

    [Fact]
    public void TheBezierPathLeavesOutTheStartAndEndsOnTheEnd()
    {
        // A quadratic curve through control point (2,4) sampled at t = 1/4 … 4/4; at t = 0.25 it
        // gives 2·0.75·0.25·(2,4) + 0.0625·(4,0) = (1, 1.5), and the start point t = 0 is never
        // returned.
        Vector3[] path = BezierUtils.GetBeizerLine(Vector3.zero, new Vector3(2, 4, 0), new Vector3(4, 0, 0), 4);

        Assert.Equal(new[] { "(1.0, 1.5, 0.0)", "(2.0, 2.0, 0.0)", "(3.0, 1.5, 0.0)", "(4.0, 0.0, 0.0)" }, path.Select(p => p.ToString()));
        // Zero segments give an empty array.
        Assert.Empty(BezierUtils.GetBeizerLine(Vector3.zero, Vector3.one, Vector3.one, 0));
    }

    [Fact]
    public void AClipsLengthIsFoundByNameAndPlayIsOverAfterOnePass()
    {
        Animator animator = new GameObject("Animated").AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Idle", 0.5f).AddState("Fall", 3f);

        Assert.Equal(3f, animator.GetClipLength("Fall"));
        // An unknown clip name and a null animator both give 0 rather than throwing.
        Assert.Equal(0f, animator.GetClipLength("Jump"));
        Assert.Equal(0f, ((Animator)null).GetClipLength("Fall"));
        // The two steps straddle the 0.5 s Idle clip: 0.4 s is short of it and 0.6 s in total is
        // past it.
        Engine.Frame(0.4f);
        Assert.False(animator.PlayWasOver());
        Engine.Frame(0.2f);
        Assert.True(animator.PlayWasOver());
    }

    [Fact]
    public void FileIoWritesADataFileAndReadsItBack()
    {
        Resource.SetupDir();
        // The second argument picks the mode: false writes and true reads. Values must be read
        // back in the order they were written.
        FileIO writer = new FileIO("save.dat", false);
        Assert.True(writer.CheckFile());
        writer.PutInt(42);
        writer.PutString("ünï");
        writer.PutFloat(1.5f);
        writer.PutBoolean(true);
        writer.PutLong(-7L);
        writer.PutShort(300);
        writer.PutByte(9);
        writer.Close();
        // A plain CheckFile on a reader accepts the file that was just closed.
        Assert.True(new FileIO("save.dat", true).CheckFile());

        FileIO reader = new FileIO("save.dat", true);
        Assert.True(reader.CheckFile("English"));
        Assert.Equal(42, reader.GetInt());
        Assert.Equal("ünï", reader.GetString());
        Assert.Equal(1.5f, reader.GetFloat());
        Assert.True(reader.GetBoolean());
        Assert.Equal(-7L, reader.GetLong());
        Assert.Equal(300, reader.GetShort());
        Assert.Equal(9, reader.GetByte());
        reader.Close();
        // A file found neither on disk nor in Resources fails the check.
        Assert.False(new FileIO("missing.dat", true).CheckFile("English"));
    }

    [Fact]
    public void ADataFileFoundOnlyInResourcesIsReadThenCopiedToDiskFiveSecondsLater()
    {
        Resource.SetupDir();
        // Resources are looked up under this folder, with data files under "AllRes/d" and a
        // ".bytes" extension in place of ".dat".
        Resources.folder = Path.Combine(Folder, "Resources");
        Write(Path.Combine(Resources.folder, "AllRes", "d", "table.bytes"), BitConverter.GetBytes(77));
        new GameObject("Control").AddComponent<Control>();
        // The location on disk where the delayed copy is expected to land.
        string copy = Resource.S_DIR + "d/table.dat";

        FileIO reader = new FileIO("table.dat", true);
        Assert.True(reader.CheckFile("English"));
        Assert.Equal(77, reader.GetInt());
        // Just short of five seconds the copy must not exist yet; the sleep gives any background
        // write time to show up first.
        Engine.Frame(4.9f);
        Thread.Sleep(200);
        Assert.False(File.Exists(copy));
        Engine.Frame(0.2f);
        // The copy finishes off the main thread, so the test polls for up to about two seconds.
        for (int i = 0; i < 100 && !File.Exists(copy); i++)
            Thread.Sleep(20);
        Thread.Sleep(100);

        Assert.Equal(BitConverter.GetBytes(77), File.ReadAllBytes(copy));

        // A file in the language subfolder is still found for reading, but copying it out logs
        // "CopyFile error" …
        Write(Path.Combine(Resources.folder, "AllRes", "d", "English", "words.bytes"), BitConverter.GetBytes(5));
        Write(Path.Combine(Resources.folder, "AllRes", "d", "other.bytes"), BitConverter.GetBytes(6));
        Assert.True(new FileIO("words.dat", true).CheckFile("English"));
        Engine.Frame(5.1f);
        for (int i = 0; i < 100 && !Log.Any(line => line.StartsWith("CopyFile error")); i++)
            Thread.Sleep(20);
        // … and a later copy of a plain data file still succeeds after that error.
        Assert.True(new FileIO("other.dat", true).CheckFile("English"));
        Engine.Frame(5.1f);
        for (int i = 0; i < 100 && !File.Exists(Resource.S_DIR + "d/other.dat"); i++)
            Thread.Sleep(20);
        Thread.Sleep(100);
        Assert.Equal(BitConverter.GetBytes(6), File.ReadAllBytes(Resource.S_DIR + "d/other.dat"));
    }

    [Fact]
    public void DataTableUtilsReadsThePetBackgroundBrainAndProtectorTables()
    {
        Resource.SetupDir();
        // Tables are written without an extension, as they are read. PetConfig is a count followed
        // by that many (id, name, price) records.
        FileIO pets = new FileIO("PetConfig", false);
        pets.CheckFile();
        pets.PutInt(2);
        foreach (int id in new[] { 1, 2 })
        {
            pets.PutInt(id);
            pets.PutString("pet" + id);
            pets.PutInt(id * 100);
        }
        pets.Close();
        // The other three tables hold one record each, with the table name's length as the ID, so
        // the IDs read back as 8, 11 and 15.
        foreach (string table in new[] { "BgConfig", "BrainConfig", "ProtectorConfig" })
        {
            FileIO file = new FileIO(table, false);
            file.CheckFile();
            file.PutInt(1);
            file.PutInt(table.Length);
            file.PutInt(20);
            file.PutInt(-1000);
            file.Close();
        }

        PetConfigTable[] pet = DataTableUtils.Instance.GetPetConfigTable();
        Assert.Equal(new[] { "1 pet1 100", "2 pet2 200" }, pet.Select(p => p.ID + " " + p.Name + " " + p.Price));
        BgConfigTable bg = DataTableUtils.Instance.GetBgConfigTable().Single();
        BrainConfigTable brain = DataTableUtils.Instance.GetBrainConfigTable().Single();
        ProtectorConfigTable protector = DataTableUtils.Instance.GetProtectorConfigTable().Single();
        Assert.Equal(new[] { 8, 20, -1000, 11, 20, -1000, 15, 20, -1000 }, new[] { bg.BgID, bg.score, bg.ad, brain.BraID, brain.score, brain.ad, protector.ProID, protector.score, protector.ad });
    }

    [Fact]
    public void ResourceMakesItsFoldersAndReadsImagesWithTheIconAsFallback()
    {
        Resource.SetupDir();
        // CheckDir creates the storage subfolders, for example "d/le" and "vo/".
        Resource.CheckDir();
        Assert.True(Directory.Exists(Resource.S_DIR + "d/le") && Directory.Exists(Resource.S_DIR + "vo/"));
        Assert.Equal(Resource.S_DIR + "bt/", Resource.AI_DIR);
        // Images are stored under "i/" with no extension.
        Write(Resource.S_DIR + "i/icon", Png(3, 2));

        Sprite sprite = Resource.GetSprite("icon");
        Assert.Equal(3f, sprite.rect.width);
        Assert.Equal(2, Resource.ImageFile("icon").height);
        // A missing or null name falls back to the sprite made from the "ui_icon" texture …
        Assert.Equal("ui_icon", Resource.GetSprite("missing").texture.name);
        Assert.Equal("ui_icon", Resource.GetSprite(null).texture.name);
        // … while the raw image reader throws instead.
        Assert.Throws<FileNotFoundException>(() => Resource.ImageFile("missing"));
    }

    [Fact]
    public void FullScreenImagesFollowTheScreensAspect()
    {
        Resources.folder = Path.Combine(Folder, "Resources");
        // Each candidate image is given the aspect's first number as its width, so the width of
        // the returned sprite shows which one was picked.
        foreach (string aspect in new[] { "18-9", "16-9", "4-3" })
        {
            int width = int.Parse(aspect.Split('-')[0]);
            Write(Resource.S_DIR + "i/bg_" + aspect, Png(width, 1));
            Write(Path.Combine(Resources.folder, "bg_" + aspect + ".png"), Png(width, 1));
        }

        // 1950 × 1000 is 1.95:1. The disk lookup rounds this to 18:9, but the Resources lookup
        // takes 16:9, so the two use different cut-offs.
        Screen.SetResolution(1950, 1000, true);
        Assert.Equal(18f, Resource.GetFullScreenImage("bg").rect.width);
        Assert.Equal(16f, Resource.GetFullScreenImageFromResources("bg").rect.width);
        Screen.SetResolution(2340, 1080, true);
        Assert.Equal(18f, Resource.GetFullScreenImageFromResources("bg").rect.width);
        Screen.SetResolution(1920, 1080, true);
        Assert.Equal(16f, Resource.GetFullScreenImage("bg").rect.width);
        // A portrait screen (720 × 1280, 0.5625) falls through to 4:3.
        Screen.SetResolution(720, 1280, true);
        Assert.Equal(4f, Resource.GetFullScreenImage("bg").rect.width);
    }

    [Fact]
    public void AnEffectBundleLoadsOnceAndEachCallMakesAnInstance()
    {
        Write(Resource.S_DIR + "ef/spark", new byte[] { 1, 2, 3 });
        // The bundle cache is empty until an effect is first requested.
        Assert.Null(Resource.GetEffectAssetBundle("spark"));

        GameObject first = Resource.GetEffect("spark");
        AssetBundle bundle = Resource.GetEffectAssetBundle("spark");
        // With the file gone, the second request can only succeed from the bundle cached by the
        // first.
        File.Delete(Resource.S_DIR + "ef/spark");
        GameObject second = Resource.GetEffect("spark");

        Assert.NotNull(bundle);
        Assert.Same(bundle, Resource.GetEffectAssetBundle("spark"));
        Assert.NotSame(first, second);
        // Each call instantiates the bundle's main asset, and the engine adds "(Clone)" to the
        // copy's name.
        Assert.Equal("mainAsset(Clone)", second.name);
    }

    [Fact]
    public void ResourceReadsFilesTextsAndLoadingTips()
    {
        Write(Resource.S_DIR + "sc/map", new byte[] { 4, 5 });
        // LoadFile reads from the named subfolder of storage and returns null when the file is
        // missing.
        Assert.Equal(new byte[] { 4, 5 }, Resource.LoadFile("map", "sc"));
        Assert.Null(Resource.LoadFile("missing", "sc"));
        Resource.ReadLanguageString();
        Assert.StartsWith("By playing", Resource.ReadUserAgreement());

        // With no tip list, the current tip is returned unchanged.
        Resource.aLoadingTips = null;
        Resource.curLoadingTips = "Loading";
        Assert.Equal("Loading", Resource.GetLoadingTips());
        Resource.aLoadingTips = new System.Collections.Generic.List<string> { "first", "second", "third" };
        // Tips are drawn at random. Over 200 draws, the chance of never seeing one of the three is
        // about 3·(2/3)^200, so all three should appear.
        Assert.Equal(3, Enumerable.Range(0, 200).Select(i => Resource.GetLoadingTips()).Distinct().Count());
        Resource.aLoadingTips = null;
    }

    [Fact]
    public void LoadResourcesReadsItsTablesAndLoadTextureLoadsATextAssetAndCallsBack()
    {
        LoadResources loader = new GameObject("Loader").AddComponent<LoadResources>();
        loader.LevelPath = "Level/";
        // Each table has two header rows (names, then keys) and one tab-separated data row whose
        // third column, 5, is the ad count. All three tables share this asset.
        loader.BrainTxt = loader.ProtectorTxt = loader.BgTxt = new TextAsset(System.Text.Encoding.UTF8.GetBytes("ID\tScore\tAdTimes\r\nid\tscore\tads\r\n3\t-1000\t5\r\n"));
        Engine.Frame(Game.FrameTime);
        // One frame is enough for the loader to parse all three tables into AllItemInfo.
        Assert.Equal(new[] { 5, 5, 5 }, loader.AllItemInfo.Select(info => info.AdTimes));
        Object loaded = null;

        // LoadTexture loads the asset through a ResourceRequest and passes that operation to the
        // callback.
        loader.LoadTexture("Config/BrainConfig", op => loaded = ((ResourceRequest)op).asset);

        Assert.StartsWith("ID\tScore\tAdTimes", ((TextAsset)loaded).text);
    }

    /// <summary>
    /// Serves content once on 127.0.0.1, honouring a "bytes=N-" range, and returns its address; the
    /// connection is cut after sent bytes.
    /// </summary>
    static string Serve(byte[] content, int sent = int.MaxValue)
    {
        // Binding to port 0 lets the OS choose a free port, which is released so HttpListener can
        // take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = http.GetContext();
            string range = context.Request.Headers["Range"];
            // Takes the number after "bytes=" in a "bytes=N-" header; for "bytes=1000-" this gives
            // 1000.
            int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
            context.Response.StatusCode = from > 0 ? 206 : 200;
            // The header always claims the whole remainder, so a cut response arrives short of its
            // stated length.
            context.Response.ContentLength64 = content.Length - from;
            context.Response.OutputStream.Write(content, from, Math.Min(sent, content.Length - from));
            // Aborting, rather than closing, breaks the connection mid-body and simulates a
            // dropped download.
            if (sent < content.Length - from)
                context.Response.Abort();
            else
                context.Response.Close();
            // One request is served, then the listener stops.
            http.Stop();
        });
        return "http://127.0.0.1:" + port + "/data.zip";
    }

    /// <summary>
    /// Runs ZipLoader's download coroutine, as a caller inside the game would start it.
    /// </summary>
    static long Download(string url, string path)
    {
        long done = 0;
        ZipLoader loader = ZipLoader.Instance;
        // Load is a private coroutine taking the URL, a completion callback and the target path,
        // so it is found by reflection.
        MethodInfo load = typeof(ZipLoader).GetMethod("Load", BindingFlags.Instance | BindingFlags.NonPublic);
        loader.StartCoroutine((IEnumerator)load.Invoke(loader, new object[] { url, new Action<UnityWebRequest>(w => done = w.responseCode), path }));
        // A single frame runs the coroutine to its end. If the callback never fires, done stays at
        // 0.
        Engine.Frame(Game.FrameTime);
        return done;
    }

    [Fact]
    public void ADownloadWritesTheFileAndAPartFileResumesFromItsLength()
    {
        // 200 000 bytes of a repeating pattern, large enough that a 1000-byte cut leaves most of
        // the file unsent.
        byte[] content = Enumerable.Range(0, 200000).Select(i => (byte)(i * 7)).ToArray();
        string path = Path.Combine(Folder, "data.zip");
        Directory.CreateDirectory(Folder);

        Assert.Equal(200, Download(Serve(content), path));
        Assert.Equal(content, File.ReadAllBytes(path));

        // A 1000-byte partial file makes the loader ask for "bytes=1000-", and the server answers
        // with 206 and the remaining 199 000 bytes.
        File.WriteAllBytes(path, content.Take(1000).ToArray());
        Assert.Equal(206, Download(Serve(content), path));
        Assert.Equal(content, File.ReadAllBytes(path));

        File.Delete(path);
        // The first download is cut after 1000 bytes. The second resumes from what the first left
        // on disk and completes the file.
        Download(Serve(content, 1000), path);
        Download(Serve(content), path);
        Assert.Equal(content, File.ReadAllBytes(path));
    }

    [Fact]
    public void ControlAppliesItsStartUpSettingsAndSetLoadingDataStartsALoad()
    {
        Control control = new GameObject("Control").AddComponent<Control>();
        // Awake applies the start-up settings at once, before any frame runs.
        Assert.Equal(0.04f, Time.fixedDeltaTime);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Application.runInBackground);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Same(control, Control.Instance);
        Assert.Same(control.GetComponent<FileManager>(), Control.fileManager);
        // Status and orientation are only set after the first frame.
        Engine.Frame(Game.FrameTime);
        Assert.Equal(Control.STATUS_INIT, Control.gameStatus);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        // SetLoadingData moves to STATUS_START_LOAD, stores the status to return to in
        // lastGameStatus and keeps the load type. The data argument may be a scene name or a
        // number.
        control.SetLoadingData(Control.LOADTYPE_SCENE, "menu", Control.STATUS_GAMELOOP);
        Assert.Equal(new[] { Control.STATUS_START_LOAD, Control.STATUS_GAMELOOP, Control.LOADTYPE_SCENE }, new[] { Control.gameStatus, Control.lastGameStatus, control.loadType });
        control.SetLoadingData(Control.LOADTYPE_PLAYER, 7, Control.STATUS_PAUSE);
        Assert.Equal(new[] { Control.STATUS_START_LOAD, Control.STATUS_PAUSE, Control.LOADTYPE_PLAYER }, new[] { Control.gameStatus, Control.lastGameStatus, control.loadType });
    }
}
