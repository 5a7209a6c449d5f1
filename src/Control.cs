/*
 * Drives the game's startup and loading as a state machine held in the static gameStatus integer,
 * which any class can read or set through the STATUS_ constants. Awake registers the singleton,
 * adds the FileManager that FileIO queues copies on, and sets app-wide runtime settings; Start
 * then sets the status to STATUS_INIT. Each movie coroutine waits while a full-screen movie plays
 * and then calls a callback that advances the status: the logo callback moves to STATUS_INIT2 and
 * the story callback to STATUS_INITDATA. InitDataBeforeLogin moves to STATUS_LOGO, and
 * SetLoadingData saves the previous status and moves to STATUS_START_LOAD.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Control : MonoBehaviour
{

    /// <summary>
    /// Status codes are plain ints, not an enum, and they are not contiguous: 0, 1, -1, 3 to 5, and
    /// 99 to 111. Code must compare against these constants rather than step through them.
    /// </summary>
    public static int STATUS_INIT = 0;

    public static int STATUS_INIT2 = 1;

    public static int STATUS_NULL = -1;
    public static int STATUS_LOGO_VIDEO = 3;
    public static int STATUS_MOVIE = 4;
    public static int STATUS_RALBEVAN = 5;
    public static int STATUS_INSTALL = 100;
    public static int STATUS_CHECKVER = 101;
    public static int STATUS_UPDATEVER = 102;
    public static int STATUS_INITDATA = 99;
    public static int STATUS_LOGO = 103;
    public static int STATUS_LOGIN = 104;
    public static int STATUS_SELECT_SERVER = 105;
    public static int STATUS_CREATE_CHAR = 106;
    public static int STATUS_START_LOAD = 107;
    public static int STATUS_LOADING_DATA = 108;
    public static int STATUS_GAMELOOP = 109;

    public static int STATUS_PAUSE = 110;
    public static int STATUS_INSTALL_APK = 111;

    public static int LOADTYPE_SCENE = 1;
    public static int LOADTYPE_PLAYER = 2;
    public static int LOADTYPE_ACTOR = 3;
    public static int LOADTYPE_CREATE_ACTOR = 4;

    /// <summary>
    /// Set in Awake. FileIO.CheckFile(lang) calls SetCopyFile on it, so that path needs a Control
    /// to have awakened first.
    /// </summary>
    public static FileManager fileManager;
    public static UnityEngine.SceneManagement.SceneManager sceneManager;
    public static GameObject actorManagerGameObject;
    public static GameObject guiManagerGameObject;
    public static GameObject messageQueueGameObject;

    /// <summary>
    /// Assigned in every Awake without a check, so it refers to the Control that awakened last.
    /// </summary>
    public static Control Instance { get; private set; }

    public static int gameStatus; // 游戏状态
    public static int lastGameStatus;
    public int loadType;
    private int loadBaseDataCount;

    public static long syncNum = 0L;
    public static bool isNeedSync = false;	//是否需要强制升级
    public static bool isUnZipFinished = false;
    public static bool isNeedPlayVelronorMovie = true;

    public delegate void UnzipFinished();

    public static UnzipFinished unzipFinished;

    void Awake()
    {
        Instance = this;
        fileManager = gameObject.AddComponent<FileManager>();

        

        // Keeps this object, and the FileManager component on it, alive across scene loads so the
        // static references above stay valid.
        DontDestroyOnLoad(this);
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        QualitySettings.vSyncCount = 0;
        // A fixed step of 0.04 seconds gives 25 physics updates per second. Setting vSyncCount to
        // 0 stops frame pacing from following the display refresh.
        Time.fixedDeltaTime = 0.04f;
        Shader.WarmupAllShaders();
    }

    // Use this for initialization
    void Start()
    {
        gameStatus = STATUS_INIT;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>
    /// Runs directory setup, the directory check and the language read in that order, then moves to
    /// STATUS_LOGO_VIDEO.
    /// </summary>
    private void LoadStart()
    {
        Resource.SetupDir();		//创建目录
        Resource.CheckDir();		//检查目录
        Resource.ReadLanguageString();	//读取服务器语言字串文件


        if (Debuger.EnableLog == true)
        {
            gameObject.AddComponent<UnityGuiConsole>();
        }

        // The reference resolution is landscape, 1136 by 640, matching the LandscapeLeft
        // orientation set in Start.
        Utils.InitScreenScale(1136f, 640f);

        gameStatus = STATUS_LOGO_VIDEO;
    }

    void OnGUI()
    {
        OnCliskOnGUI();
    }

    // Update is called once per frame
    void Update()
    {
        MainThreadCall();
    }

    IEnumerator PlayLogo(Action callBack)
    {

        // PlayFullScreenMovie pauses Unity while the movie plays, so the callback runs only after
        // playback ends and one more frame finishes.
        Handheld.PlayFullScreenMovie("Logo.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
        if (callBack != null)
            callBack();
    }

    void PlayLogoCallBack()
    {
        gameStatus = STATUS_INIT2;
    }

    IEnumerator PlayStory(Action callBack)
    {

        // CancelOnInput lets a touch skip the story. The logo and Ralbevan movies use Hidden and
        // cannot be skipped.
        Handheld.PlayFullScreenMovie("Story.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForEndOfFrame();
        if (callBack != null)
            callBack();
    }

    void PlayStoryCallBack()
    {
        gameStatus = STATUS_INITDATA;
    }

    IEnumerator PlayRalbevan(Action callBack)
    {

        Handheld.PlayFullScreenMovie("Ralbevan.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
        if (callBack != null)
            callBack();
    }

    private void InstallFinish()
    {
        CheckUpdate();
    }


    private void InitDataBeforeLogin()
    {
        Resource.LoadCommonTexture();
        gameStatus = STATUS_LOGO;
    }

    public void CheckUpdate()
    {
    }


    public void DoLoginGUI()
    {
    }

    void OnLoadSceneCompleted()
    {
    }

    /// <summary>
    /// Both overloads store only loadType and lastGameStatus and then switch state. For example,
    /// SetLoadingData(LOADTYPE_SCENE, "x", STATUS_GAMELOOP) leaves loadType 1, lastGameStatus 109
    /// and gameStatus 107.
    /// </summary>
    public void SetLoadingData(int loadtype, string name, int laststatus)
    {
        loadType = loadtype;
        lastGameStatus = laststatus;
        gameStatus = STATUS_START_LOAD;
    }

    public void SetLoadingData(int loadtype, int id, int laststatus)
    {
        loadType = loadtype;
        lastGameStatus = laststatus;
        gameStatus = STATUS_START_LOAD;
    }

    void MainThreadCall()
    {
    }


    void ShowLoginGUI()
    {
    }

    public static bool alertNoServer = false;
    private float logoMovieTime = 0.0f;
    private float storyMovieTime = 0.0f;
    private float ralbevanMovieTime = 0.0f;
    public static bool isNeedDrawBlackScreen = false;

    public void QuitGameUI()
    {
    }

    public static void QuitGame()
    {
    }

    void PasueGame(bool pause)
    {
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        PasueGame(pause);
    }

    public static string callParm;

    void OnApplicationFocus(bool focus)
    {
    }

    void OnApplicationQuit()
    {
    }

    public void InterfaceDebug(string info)
    {
        Debuger.Log("===InterfaceDebug===:" + info);
    }

    public void DeviceCallback(string info)
    {
        Debuger.Log("DeviceCallback=" + info);
    }

    void OnCliskOnGUI()
    {
        try
        {
        }
        catch (Exception)
        {
            // A bare throw rethrows the caught exception with its original stack trace.
            throw;
        }
    }
}
