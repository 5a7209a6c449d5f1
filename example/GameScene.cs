/*
 * Builds the game's scene and its prefabs in code, wired as the editor would leave them. Build
 * first makes every prefab under one inactive holder and registers it with Resources under the
 * path it is loaded by. It then assembles the live objects under a second inactive holder and
 * links them, through public fields or through Wire for private ones. That holder is activated
 * last, so no component wakes while it is still being added or linked, and every Awake and Start
 * sees a complete graph. Build returns a Game made from the NewGameCtrl, the canvas and the
 * InputModule.
 */
using System;
using System.Reflection;
using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game scene and its prefabs as the Unity editor would hold them, every inspector reference
/// wired. Prefabs sit under an inactive holder, so they never wake, and are handed to Resources.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Number of protector prefabs, registered as Player/Protector00 to Player/Protector15.
    /// </summary>
    public const int ProtectorCount = 16;
    /// <summary>
    /// One level prefab per entry, each value becoming the length of that level's only animation
    /// state; Level1, for example, gets a Fall clip of 3.5.
    /// </summary>
    public static readonly float[] LevelLengths = { 3f, 3.5f, 4f };

    /// <summary>
    /// Builds the scene inactive, wires it, then wakes it in one go, as loading a scene does.
    /// </summary>
    public static Game Build()
    {
        // This holder is never activated, so the components put on the prefabs below never wake or
        // update where they stand.
        Transform prefabs = Holder("Prefabs");
        Resources.Add("UIPanel/MainMenu", MainMenu(prefabs));
        Resources.Add("UIPanel/InGameUI", InGameUI(prefabs));
        Resources.Add("UIPanel/Over", Over(prefabs));
        Resources.Add("UIPanel/Shop", Shop(prefabs));
        Resources.Add("UIPanel/ItemMessage", ItemMessage(prefabs));
        Resources.Add("UIPanel/GetItemUIPanel", GetItemPopup(prefabs));
        // ToString("00") pads to two digits, so i = 7 gives the name Protector07 and the path
        // Player/Protector07.
        for (int i = 0; i < ProtectorCount; i++)
        {
            GameObject protector = Protector("Protector" + i.ToString("00"), prefabs);
            Resources.Add("Player/" + protector.name, protector);
        }
        for (int i = 0; i < LevelLengths.Length; i++)
            Resources.Add("Level/Level" + i, Level("Level" + i, LevelLengths[i], prefabs));

        // Created inactive, so nothing added to the scene wakes until the activation at the end of
        // Build.
        Transform scene = Holder("Scene");
        InputModule input = Make("EventSystem", scene).AddComponent<InputModule>();
        GameObject control = Make("Control", scene);
        control.AddComponent<Control>();
        control.AddComponent<FirstEnter>();
        control.AddComponent<MessengerHelper>();
        // The SDK and store components are kept in locals so their game references can be set once
        // NewGameCtrl exists further down.
        UpSdkMgr sdk = control.AddComponent<UpSdkMgr>();
        ReceiveCallBack store = control.AddComponent<ReceiveCallBack>();
        NewAudioCtrl audio = control.AddComponent<NewAudioCtrl>();
        // Music and effects get separate AudioSources on child objects of Control, set before
        // NewAudioCtrl wakes; the field names are used as they stand.
        audio.BackAduio = Make("Music", control.transform).AddComponent<AudioSource>();
        audio.EffectAudio = Make("Effects", control.transform).AddComponent<AudioSource>();
        // The two clips carry only their names.
        audio.AudioClips = new[] { new AudioClip { name = "Button" }, new AudioClip { name = "Game over" } };

        LocationManager location = Make("LocationManager", scene).AddComponent<LocationManager>();
        LoadResources loader = Make("LoadResources", scene).AddComponent<LoadResources>();
        loader.LevelPath = "Level/";
        // The config files are read through Resources from disk while the scene is built; a
        // missing file leaves its field null rather than failing here.
        loader.BrainTxt = Resources.Load<TextAsset>("Config/BrainConfig");
        loader.ProtectorTxt = Resources.Load<TextAsset>("Config/ProtectorConfig");
        loader.BgTxt = Resources.Load<TextAsset>("Config/BgConfig");

        GameObject cameraObject = Make("Main Camera", scene);
        // The MainCamera tag is what Camera.main looks for, so this camera is the one it returns.
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        // An orthographic size of 7 shows 14 world units from the bottom of the screen to the top.
        camera.orthographicSize = 7f;
        // The camera gets a body with zero gravity, so the physics step moves it only by its
        // velocity.
        cameraObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
        NewCameraCtrl cameraCtrl = cameraObject.AddComponent<NewCameraCtrl>();

        NewGameCtrl game = Make("NewGameCtrl", scene).AddComponent<NewGameCtrl>();
        sdk.m_GameCtrl = game;
        store.m_Ctrl = game;
        GameObject gameRoot = Make("GameRoot", scene);
        GameObject brain = Make("Brain", gameRoot.transform);
        // Placed at z = 10 in GameRoot's local space.
        brain.transform.localPosition = new Vector3(0, 0, 10);
        BrainCtrl brainCtrl = brain.AddComponent<BrainCtrl>();
        brainCtrl.m_Brain = brain.AddComponent<SpriteRenderer>();
        brainCtrl.m_Collider = brain.AddComponent<CircleCollider2D>();
        // Idle is added first and so is the default state; the Animator moves to Death once its
        // Death bool is set true.
        brain.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController()
            .AddState("Idle", 1f).AddState("Death", 1f).AddTransition("Idle", "Death", "Death");
        Transform playerGroup = Make("PlayerGroup", gameRoot.transform).transform;
        // The live player is built by the same helper as the protector prefabs, so it carries the
        // same components, which the game references below read from it.
        GameObject player = Protector("Protector", playerGroup);

        // Made with a RectTransform from the start, as UI objects are.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.transform.SetParent(scene, false);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<UIManager>();
        GameObject notice = Make("NoAdNotice", canvas.transform);
        // The notice starts hidden.
        notice.SetActive(false);
        notice.AddComponent<AutoDisable>();
        Label("Message", notice.transform).text = "No video is ready";

        // Every NewGameCtrl reference is filled while the scene is still inactive, so none of them
        // is null when the controller wakes.
        game.CameraCtrl = cameraCtrl;
        game.AudioCtrl = audio;
        game.PlayerCtrl = player.GetComponent<NewPlayerCtrl>();
        game.PlayerSp = player.GetComponent<SpriteRenderer>();
        game.ResouceCtrl = loader;
        game.LocationCtrl = location;
        game.Brain = brain.transform;
        game.BrainSp = brainCtrl.m_Brain;
        game.GameRoot = gameRoot;
        game.PlayerGroup = playerGroup;
        game.BlockRoot = Make("BlockRoot", gameRoot.transform).transform;
        // Both item backgrounds are renamed copies of the ui_icon sprite.
        game.ItemDefaultBg = Blank("ItemDefaultBg");
        game.ItemSelectBg = Blank("ItemSelectBg");
        // The background Image sits on the canvas, not under GameRoot.
        game.BackSp = Picture("Background", canvas.transform);
        game.PlayerCamera = camera;
        game.NoAdNotice = notice;
        game.RootOfCanvas = canvas.transform;

        // One activation wakes everything under Scene together, as a loaded scene does; the prefab
        // holder stays inactive.
        scene.gameObject.SetActive(true);
        return new Game(game, canvas.transform, input);
    }

    /// <summary>
    /// Stands where Unity's EventSystem is: it hands on the player's input in its Update, after
    /// the frame's Starts, so a click never reaches a panel whose Start has not run.
    /// </summary>
    public class InputModule : MonoBehaviour
    {
        /// <summary>
        /// The one action waiting for the next Update; setting it again before then replaces the
        /// earlier one.
        /// </summary>
        public Action Pending;

        void Update()
        {
            // The action is taken and cleared before it runs. An action that sets Pending again
            // therefore leaves its follow-up for the next frame, instead of running it now or
            // having it wiped afterwards.
            Action pending = Pending;
            Pending = null;
            if (pending != null)
                pending();
        }
    }

    static Transform Holder(string name)
    {
        // The holder is inactive from creation, so whatever is parented to it stays inactive in
        // the hierarchy.
        GameObject holder = new GameObject(name);
        holder.SetActive(false);
        return holder.transform;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale at their
        // defaults under the parent instead of preserving its world placement.
        go.transform.SetParent(parent, false);
        return go;
    }

    static Sprite Blank(string name)
    {
        // Resources hands back the same loaded sprite on every call, so a copy is renamed and the
        // shared one keeps its name.
        Sprite sprite = Object.Instantiate(Resources.Load<Sprite>("ui_icon"));
        sprite.name = name;
        return sprite;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Image Picture(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// Every button plays the click sound.
    /// </summary>
    static Button Button(string name, Transform parent)
    {
        // Each button carries an Image on its own object, which the panel builders below reuse as
        // the button's picture.
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        go.AddComponent<AutoPlayButtonAudio>();
        return button;
    }

    /// <summary>
    /// Sets a private [SerializeField] reference, as the inspector does.
    /// </summary>
    public static void Wire(object target, string field, object value)
    {
        // The field is looked up by exact name on the target's runtime type. A private field
        // declared on a base class is not found this way, and a name that matches nothing makes
        // GetField return null, so SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject MainMenu(Transform parent)
    {
        GameObject menu = Make("MainMenu", parent);
        menu.AddComponent<Canvas>();
        menu.AddComponent<CanvasGroup>();
        MainUIPanel panel = menu.AddComponent<MainUIPanel>();
        Transform root = Make("root", menu.transform).transform;
        Animator animator = root.gameObject.AddComponent<Animator>();
        // Two states: mianUI_Start, the default, at half a second, and mianUI_End. The StartGame
        // bool moves Start to End, and the BackStart bool moves End back to Start.
        animator.runtimeAnimatorController = new RuntimeAnimatorController()
            .AddState("mianUI_Start", 0.5f).AddState("mianUI_End", 1f)
            .AddTransition("mianUI_Start", "mianUI_End", "StartGame").AddTransition("mianUI_End", "mianUI_Start", "BackStart");
        // The animator sits on the root child, not on the menu object, and reaches the panel only
        // through the panel's private field.
        Wire(panel, "m_MainUIAni", animator);
        panel.LogoImg = Picture("Logo", root);
        panel.BestScoreImg = Picture("BestTitle", root);
        panel.BestScore = Label("BestScore", root);
        Wire(panel, "m_Brain", Picture("Brain", root));
        panel.TapToStart = Button("TapToStart", root);
        // This image is the Image the Button helper put on TapToStart, not a separate object.
        panel.TapToStartImg = panel.TapToStart.GetComponent<Image>();
        panel.ShopBtn = Button("ShopBtn", root);
        panel.RemoveAd = Button("RemoveAd", root);
        panel.RemoveADImg = panel.RemoveAd.GetComponent<Image>();
        panel.m_OpenAudio = Button("OpenAudio", root);
        panel.m_CloseAudio = Button("CloseAudio", root);
        // FreeSkinOffer is the parent of the free-skin picture, its counter text and its button,
        // so the three can be shown or hidden as one.
        panel.ADObj = Make("FreeSkinOffer", root);
        panel.m_TempImg = Picture("FreeSkin", panel.ADObj.transform);
        panel.ShowADTimes = Label("ShowADTimes", panel.ADObj.transform);
        panel.MainUIAdBtn = Button("MainUIAdBtn", panel.ADObj.transform);
        panel.TesterBtn = Button("TesterBtn", root);
        return menu;
    }

    static GameObject InGameUI(Transform parent)
    {
        GameObject hud = Make("InGameUI", parent);
        hud.AddComponent<Canvas>();
        InGamePanel panel = hud.AddComponent<InGamePanel>();
        // TouchArea holds an Image and ClickFunc, beside the panel's texts and button.
        GameObject touch = Make("TouchArea", hud.transform);
        touch.AddComponent<Image>();
        touch.AddComponent<ClickFunc>();
        panel.LevelText = Label("LevelText", hud.transform);
        panel.TextScore = Label("TextScore", hud.transform);
        panel.BackToMain = Button("BackToMain", hud.transform);
        return hud;
    }

    static GameObject Over(Transform parent)
    {
        GameObject over = Make("Over", parent);
        over.AddComponent<Canvas>();
        GameOverPanel panel = over.AddComponent<GameOverPanel>();
        panel.OverImg = Picture("OverTitle", over.transform);
        panel.TimeImg = Picture("TimeTitle", over.transform);
        panel.Time = Label("Time", over.transform);
        panel.ScoreImg = Picture("BestTitle", over.transform);
        panel.Score = Label("Score", over.transform);
        panel.RestartBtn = Button("RestartBtn", over.transform);
        panel.CloseBtn = Button("CloseBtn", over.transform);
        // ReturnImg is CloseBtn's own Image.
        panel.ReturnImg = panel.CloseBtn.GetComponent<Image>();
        return over;
    }

    static GameObject Shop(Transform parent)
    {
        GameObject shop = Make("Shop", parent);
        ShopUIPanel panel = shop.AddComponent<ShopUIPanel>();
        panel.BrainBtn = Button("BrainBtn", shop.transform);
        panel.ProtectorBtn = Button("ProtectorBtn", shop.transform);
        panel.GameBgBtn = Button("GameBgBtn", shop.transform);
        // One array of two sprites, Tab then TabChosen, is shared by all three tabs, so writing
        // one of its elements changes it for every tab.
        Sprite[] tabs = { Blank("Tab"), Blank("TabChosen") };
        panel.BrainSp = tabs;
        panel.ProtectorSp = tabs;
        panel.GameBgSp = tabs;
        // The cast below uses each kind's index as its ItemType value, so this order decides which
        // type each group's items get: 0 for Brain, 1 for Protector, 2 for Bg.
        string[] kinds = { "Brain", "Protector", "Bg" };
        panel.ItemGroup = new GameObject[kinds.Length];
        for (int j = 0; j < kinds.Length; j++)
        {
            panel.ItemGroup[j] = Make(kinds[j] + "Group", shop.transform);
            // Fifteen items per kind, 45 in all, each named by kind and index, such as Protector3
            // under ProtectorGroup.
            for (int i = 0; i < 15; i++)
            {
                GameObject item = Make(kinds[j] + i, panel.ItemGroup[j].transform);
                item.AddComponent<Image>();
                Picture("lock_img", item.transform);
                Picture("btn_choice", item.transform);
                // Each item holds a lock image, a choice image and a button as children, with
                // ItemInfo on the item itself.
                Button("itembtn", item.transform);
                ItemInfo info = item.AddComponent<ItemInfo>();
                info.ItemTypes = (ItemType)j;
                info.ItemIndex = i;
                // Every item gets the panel it belongs to through its private m_ShopCtrl field.
                Wire(info, "m_ShopCtrl", panel);
            }
        }
        panel.ShowImg = Picture("ShowImg", shop.transform);
        panel.GetItemInfo = Make("GetItemInfo", shop.transform);
        panel.PricesText = Label("PricesText", panel.GetItemInfo.transform);
        panel.MovieBtn = Button("MovieBtn", shop.transform);
        panel.WatchAdTimes = Label("WatchAdTimes", panel.MovieBtn.transform);
        panel.CloseBtn = Button("CloseBtn", shop.transform);
        return shop;
    }

    static GameObject ItemMessage(Transform parent)
    {
        GameObject message = Make("ItemMessage", parent);
        // The Close button is the panel's only wired reference.
        message.AddComponent<ItemMessagePanel>().Close = Button("Close", message.transform);
        return message;
    }

    static GameObject GetItemPopup(Transform parent)
    {
        GameObject popup = Make("GetItemUIPanel", parent);
        GetItemUIPanel panel = popup.AddComponent<GetItemUIPanel>();
        panel.TitleImg = Picture("Title", popup.transform);
        panel.ItemImg = Picture("Item", popup.transform);
        panel.ClosePanel = Button("ClosePanel", popup.transform);
        // ReturnToImg is the ClosePanel button's own Image.
        panel.ReturnToImg = panel.ClosePanel.GetComponent<Image>();
        return popup;
    }

    static GameObject Protector(string name, Transform parent)
    {
        GameObject protector = Make(name, parent);
        // Every protector, whether a prefab or the live player, is put on layer 8.
        protector.layer = 8;
        protector.AddComponent<SpriteRenderer>();
        protector.AddComponent<BoxCollider2D>();
        // Zero gravity keeps the physics step from pulling protectors down.
        protector.AddComponent<Rigidbody2D>().gravityScale = 0f;
        protector.AddComponent<NewPlayerCtrl>();
        return protector;
    }

    /// <summary>
    /// A level: its Animator's one clip gives its length; its blocks are plain bodies.
    /// </summary>
    static GameObject Level(string name, float length, Transform parent)
    {
        GameObject level = Make(name, parent);
        // The level's single Fall state takes the given length, which is how the level's duration
        // is carried.
        level.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().AddState("Fall", length);
        for (int i = 0; i < 3; i++)
        {
            GameObject block = Make("Block" + i, level.transform);
            // The blocks sit in a row at local y 6: i = 0, 1, 2 gives x = -1, 0, 1.
            block.transform.localPosition = new Vector3(i - 1, 6, 0);
            block.AddComponent<SpriteRenderer>();
            block.AddComponent<BoxCollider2D>();
            // Zero gravity, so the physics step moves a block only by the velocity it is given.
            block.AddComponent<Rigidbody2D>().gravityScale = 0f;
        }
        return level;
    }
}
