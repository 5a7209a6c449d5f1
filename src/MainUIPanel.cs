/*
 * Drives the main menu panel: Awake puts its canvas on the main camera, Start wires the buttons
 * and restores the saved audio and ad-removal state, and each OnEnter reloads the saved skins, the
 * best score and the free-skin offer from CommonValue. A start click sets an Animator bool, and
 * Update polls the Animator until the exit clip has run past normalizedTime 1, then pops this
 * panel and pushes the in-game panel. The free brain skin on offer is stored under "FirstGetSkin",
 * its video count under "BrainWatch_<index>" and its ownership under "BrainItems_<index>". A new
 * skin is rolled when the stored time is at least ONEHOUR old or when the offered skin is already
 * owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleUIFrame;

public class MainUIPanel : BasePanel
{
    /// <summary>
    /// OnEnter compares this against the gap between the current timestamp and the stored
    /// "LastMainAdClick" value.
    /// </summary>
    private const int ONEHOUR = 60 * 60;  //1小时等于多少秒

    public Button TapToStart;             // 开始游戏按钮
    public Button RemoveAd;               // 关闭广告按钮
    public Button ShopBtn;                // 打开商店页面按钮
    public Text BestScore;                // 历史分数

    [SerializeField]
    Animator m_MainUIAni;                 // 主界面的动画
    /// <summary>
    /// Set by ClickStartGame and cleared by PlayAnimEnd and OnEnter; while it is true, Update waits
    /// for the exit clip to finish.
    /// </summary>
    bool m_CheckAni = false;              // 监视动画状态
    /// <summary>
    /// While this is false, Update waits for the enter clip to finish. Once it is true, the next
    /// OnEnter rewinds the Animator through BackStart.
    /// </summary>
    bool m_EnterAniEnd = false;           // 是否进入动画已经播放完了

    Canvas m_Canvas;                      // 主UI画布

    public Button m_OpenAudio;            // 开启音乐和音效得按钮
    public Button m_CloseAudio;           // 关闭音乐和音效得按钮

    public Image LogoImg;                 // Logo图片显示
    public Image TapToStartImg;           // TapToStar图片显示
    public Image BestScoreImg;            // BestScore图片显示
    public Image RemoveADImg;             // RemoveAD图片显示

    [SerializeField]
    Image m_Brain;                        // 显示当前大脑
    public Image m_TempImg;               // 被点击的图片显示
    public Button MainUIAdBtn;            // 观看视频获取

    /// <summary>
    /// Made interactable at the end of OnEnter and turned off in OnExit, so the buttons ignore
    /// clicks while the panel is leaving.
    /// </summary>
    CanvasGroup m_CanvasGroup;            // 主界面的组件

    [Header("测试临时开启一次获取道具的界面")]
    public bool TestOpenItem = true;      // 在这个界面下测试界面获取道具

    /// <summary>
    /// Holds the candidate skin indices from CommonValue.GetRewardList; UpdateItemInfo picks one of
    /// them at random.
    /// </summary>
    List<int> item = new List<int>();
    public Text ShowADTimes;              // 显示本次观看视频获取所需的次数
    public Button TesterBtn;              // 用来测试观看视频送皮肤 测试观看视屏送皮肤

    /// <summary>
    /// OnEnter sets this to the current timestamp and uses it as "now" in the hourly check.
    /// Pressing Space in Update replaces it with an elapsed difference.
    /// </summary>
    private long tempTime;                // 用来测试计时用

    public GameObject ADObj;              // 获取所有皮肤之后，不显示这个按钮

    private void Awake()
    {
        m_OrderInLayer = 1;
        // The Canvas and the CanvasGroup are read from this same GameObject. The panel renders in
        // camera space through Camera.main with sorting order 1.
        m_Canvas = GetComponent<Canvas>();
        m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
        m_Canvas.worldCamera = Camera.main;
        m_Canvas.sortingOrder = m_OrderInLayer;
        m_CanvasGroup = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // If the Animator is not assigned in the inspector, it is looked up on a child named
        // "root" and the error is still logged. With no such child, Find returns null and the
        // GetComponent call throws.
        if (m_MainUIAni == null)
        {
            m_MainUIAni = transform.Find("root").GetComponent<Animator>();
            Debug.LogError(string.Empty +gameObject.name+" 的动画组件为空 。");
        }

        TapToStart.onClick.AddListener(ClickStartGame);
        RemoveAd.onClick.AddListener(ClickRemoveAD);
        ShopBtn.onClick.AddListener(ClickShopPanel);
        m_OpenAudio.onClick.AddListener(ClickOpenMusic);
        m_CloseAudio.onClick.AddListener(ClickCloseMusic);

        MainUIAdBtn.onClick.AddListener(ClickMainUIAdFunc);       // 主界面视屏按钮广告
        
        TesterBtn.onClick.AddListener(ClickTestFunc);             // 测试观看视频送皮肤的按钮方法

        // Only a stored value of 1 turns audio on. Any other value, including the default 0, turns
        // it off, and each branch also sets which of the two audio buttons is shown.
        if (CommonValue.GetInt("OpenMusic", 0) == 1)              // 游戏开始根据上一次使用音乐为开启还是关闭状态
        {
            ClickOpenMusic();
        }
        else
        {
            ClickCloseMusic();
        }

        // The sprites come from LocationCtrl, and SetNativeSize below resizes each image to its
        // new sprite.
        LogoImg.sprite = NewGameCtrl.Instance.LocationCtrl.Logo;
        BestScoreImg.sprite = NewGameCtrl.Instance.LocationCtrl.MainUIBest;
        TapToStartImg.sprite = NewGameCtrl.Instance.LocationCtrl.TaptoPlay;
        RemoveADImg.sprite = NewGameCtrl.Instance.LocationCtrl.ShopCancel;       // 显示图片

        LogoImg.SetNativeSize();
        BestScoreImg.SetNativeSize();
        TapToStartImg.SetNativeSize();
        RemoveADImg.SetNativeSize();                          // 更改图片大小

        // A stored value of 1 only makes the button non-interactable; the button stays visible.
        if (CommonValue.GetInt("RemoveAD", 0) == 1)           // 如果去过广告，关闭此按钮
        {
            CloseADBtnClick();
        }
    }

    /// <summary>
    /// 测试观看视频送皮肤：已去广告则直接换上皮肤并开始游戏，否则播放激励视频
    /// </summary>
    private void ClickTestFunc()
    {
        // If ads were removed, the skin is applied at once with no video. Skin index 15 is passed
        // to ChangePlaySkin, and then the exit animation starts.
        if (CommonValue.GetInt("RemoveAD", 0) == 1)
        {
            NewGameCtrl.Instance.ChangePlaySkin(15);
            ClickStartGame();
        }
        else
        {
            // "ADTypes" records which request started the video: 3 here, 1 in ClickMainUIAdFunc
            // and 2 in ShopUIPanel.OnClickAD.
            CommonValue.SetIntValue("ADTypes", 3);
            UpSdkMgr.Instance().PlayRewardVideo();
        }
    }

    /// <summary>
    /// 点击主界面上得视屏按钮获取随机皮肤。
    /// </summary>
    private void ClickMainUIAdFunc()
    {
        Debug.LogError("点击主界面上播放广告送皮肤的方法。");
        CommonValue.SetIntValue("ADTypes", 1);
        UpSdkMgr.Instance().PlayRewardVideo();
    }

    /// <summary>
    /// 界面跳转，点击后进入商店界面。
    /// </summary>
    private void ClickShopPanel()
    {
        UIManager.Instance.PushPanel(UIPanelType.Shop);
    }

    /// <summary>
    /// 点击关闭广告自动调用此方法，隐藏无效按钮
    /// </summary>
    public void CloseADBtnClick()
    {
        // Only blocks clicks; Start calls this when the "RemoveAD" flag is 1.
        RemoveAd.interactable = false;
    }


    /// <summary>
    /// 点击后调用Activity中的去广告方法
    /// </summary>
    private void ClickRemoveAD()
    {
       // Calls the method named "RemoveAD" on NewGameCtrl.Activity.
       NewGameCtrl.Activity.Call("RemoveAD");
    }

    /// <summary>
    /// 点击开启音乐按钮
    /// </summary>
    public void ClickOpenMusic()
    {
        // Exactly one of the two audio buttons is visible: the open button shows while audio is
        // off.
        m_OpenAudio.gameObject.SetActive(false);
        m_CloseAudio.gameObject.SetActive(true);
        NewGameCtrl.Instance.AudioCtrl.EnableAudio();
    }

    /// <summary>
    /// 点击关闭音乐按钮
    /// </summary>
    public void ClickCloseMusic()
    {
        m_OpenAudio.gameObject.SetActive(true);
        m_CloseAudio.gameObject.SetActive(false);
        NewGameCtrl.Instance.AudioCtrl.DisaleAudio();
    }

    /// <summary>
    /// 点击开始游戏按钮，播放进入屏幕的动画
    /// </summary>
    public void ClickStartGame()
    {
        // The panel is not popped here; Update pops it once the exit clip has finished.
        m_MainUIAni.SetBool("StartGame", true);
        m_CheckAni = true;
    }

    private void Update()
    {
        if (m_CheckAni)
        {
            // Example: state "mianUI_End" with normalizedTime 1.02 passes this check and triggers
            // PlayAnimEnd.
            m_MainUIAni.SetBool("BackStart", false);
            AnimatorStateInfo mAniStateInfo = m_MainUIAni.GetCurrentAnimatorStateInfo(0);
            if (mAniStateInfo.normalizedTime > 1
                && mAniStateInfo.IsName("mianUI_End"))   // 播放一次结束动画
            {
                PlayAnimEnd();
                m_EnterAniEnd = true;
            }
        }

        if (!m_EnterAniEnd)
        {
            // While the enter clip is playing, StartGame is reset every frame, so it can only stay
            // set after that clip has finished.
            m_MainUIAni.SetBool("StartGame", false);
            AnimatorStateInfo mAniStateInfo = m_MainUIAni.GetCurrentAnimatorStateInfo(0);
            if (mAniStateInfo.normalizedTime > 1
               && mAniStateInfo.IsName("mianUI_Start"))   // 进入动画播放完毕
            {
                m_EnterAniEnd = true;
                m_MainUIAni.SetBool("BackStart", false);
            }
        }

        // 测试计时器是否运行正常
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Pressing Space logs the difference from tempTime and stores that difference back
            // into tempTime.
            tempTime = Tools.GetLongTimeStamp() - tempTime;
            Debug.LogError("当前过去的时间为：  "+tempTime+"  --> "+ Tools.GetLongTimeStamp());
        }
    }

    private void PlayAnimEnd()
    {
        // Cleared first so that the Update check cannot pop the panel a second time on a later
        // frame.
        m_CheckAni = false;
        UIManager.Instance.PopPanel();                        // 主界面出栈
        UIManager.Instance.PushPanel(UIPanelType.InGameUI);   // 游戏界面入栈
        m_MainUIAni.SetBool("StartGame", false);
    }

    public override void OnEnter()
    {
        NewGameCtrl.Instance.ChangeState(GameState.Idle);
        if (m_EnterAniEnd)
        {
            // After a game, BackStart rewinds the Animator, and clearing the flag makes Update
            // watch the enter clip again.
            m_MainUIAni.SetBool("BackStart", true);           // 主界面进入动画回到初始状态
            m_EnterAniEnd = false;
        }
        m_CheckAni = false;
        m_MainUIAni.SetBool("StartGame", false);              // 屏蔽触发过结束动画
        base.OnEnter();

        int Index = CommonValue.GetInt("SelectBrain", 0);     // 当前选中的大脑皮肤索引
        // The stored index is used directly into BrainList with no range check, so it must be a
        // valid index.
        m_Brain.sprite = NewGameCtrl.Instance.LocationCtrl.BrainList[Index];  // 修改大脑图片

        // Formats to one decimal place; for example, 12.34 becomes "12.3s".
        BestScore.text = CommonValue.GetFloat("BestScore", 0).ToString("0.0") +"s";    // 显示历史最高成绩

        int pIndex = CommonValue.GetInt("ProtectorSelect", 0);               // 保护器的皮肤索引中一直缓存的上一次点击的ID，所以启动游戏的时候必须是打开上一次点击的皮肤
        NewGameCtrl.Instance.ChangePlaySkin(pIndex);                         // 改变皮肤的方法

        // This must run before CreateGetItemPanel, because it refills NeedToCreatePrefab.
        CheckIsGetItem();                                                    // 检测分数是否获取道具
        NewGameCtrl.Instance.CreateGetItemPanel(NeedToCreatePrefab);         // 创建获取道具界面

        tempTime = Tools.GetLongTimeStamp();                               // 获取当前时间戳

        float LastTimte = CommonValue.GetFloat("LastMainAdClick", 0);        // 取出最上一次
        float TTimer = Tools.GetFloatTimeStamp();

        // With no stored value, the default 0 makes the difference the whole timestamp. Any
        // timestamp of 3600 or more then rolls a new skin on the first entry.
        float chazhi = tempTime - CommonValue.GetFloat("LastMainAdClick", 0);
        if (chazhi >= ONEHOUR)      // 跟以前的记录比较是否大于1小时 如果大于更新图片
        {
            // The float timestamp TTimer is stored here, not tempTime.
            CommonValue.SetFloatValue("LastMainAdClick", TTimer);
            UpdateItemInfo();
        }
        else
        {
            OldItemInfo();
        }

        // 当前展示的免费皮肤已经获得时，更新时间和随机皮肤
        string p_random = "BrainItems_" + CommonValue.GetInt("FirstGetSkin", 0);
        // For example, an offered index of 4 checks "BrainItems_4". A value of 1 means it is
        // already owned, so a new skin is rolled.
        if (CommonValue.GetInt(p_random, 0) == 1)
        {
            CommonValue.SetFloatValue("LastMainAdClick", TTimer);
            UpdateItemInfo();
        }

        m_CanvasGroup.interactable = true;
    }

    private void SetADTimes(int index)
    {
        // Brain indices point straight into AllItemInfo; the brain tab uses the first 15 configs
        // there. Example: 2 views stored and AdTimes 5 shows "2/5".
        int AllTimes = NewGameCtrl.Instance.ResouceCtrl.AllItemInfo[index].AdTimes;  // 需要观看次数
        int TempWatchTimes = CommonValue.GetInt("BrainWatch_"+index, 0);                   // 已经观看次数
        ShowADTimes.text = (TempWatchTimes + "/" + AllTimes).ToString();                     // 显示进度
    }

    /// <summary>
    /// 观看视频之后设置道具
    /// </summary>
    public void AddWatchItemTimes()
    {
       // Adds one view to the skin on offer. Example: AdTimes 3 and 2 stored gives 3, which
       // reaches 3, so the skin unlocks. With 0 stored, the count becomes 1, is saved, and "1/3"
       // is shown.
       int Index = CommonValue.GetInt("FirstGetSkin", 0);

       int WatchTimes = CommonValue.GetInt("BrainWatch_" + Index, 0);

       int GetTimes = NewGameCtrl.Instance.ResouceCtrl.AllItemInfo[Index].AdTimes;

        WatchTimes++;

        // On unlock, the view count is not saved; the owned flag is set and another skin is
        // offered instead.
        if (WatchTimes >= GetTimes)
        {
            // The reward popup goes under RootOfCanvas and is configured before it is activated.
            GameObject m_Item = Instantiate(NewGameCtrl.Instance.GetItemPrefab);
            m_Item.transform.parent = NewGameCtrl.Instance.RootOfCanvas;
            GetItemUIPanel m_Panel = m_Item.GetComponent<GetItemUIPanel>();
            m_Panel.SetImageInfo(ItemType.Brain, Index);
            m_Item.SetActive(true);
            CommonValue.SetIntValue("BrainItems_" + Index, 1);

            //更新随机皮肤
            UpdateItemInfo();
        }
        else
        {
            CommonValue.SetIntValue("BrainWatch_" + Index, WatchTimes);                  // 写入新的观看次数
            SetADTimes(Index);
        }
    }

    private void OldItemInfo()
    {
        // Keeps the current offer and only refreshes its sprite and progress text.
        int Index = CommonValue.GetInt("FirstGetSkin", 0);
        m_TempImg.sprite = NewGameCtrl.Instance.LocationCtrl.BrainList[Index];
        SetADTimes(Index);
    }

    /// <summary>
    /// 获取随机数来改变当前的ID，并修改相应的显示
    /// </summary>
    private void UpdateItemInfo()
    {
        item = CommonValue.GetRewardList();
        // When the list is empty, the ad entry is hidden and "FirstGetSkin" keeps its old value.
        if (item.Count == 0)          // 已经获取完所有的皮肤了
        {
            ADObj.SetActive(false);
            Debug.LogError("当前没有可获取的免费皮肤了。    ");
            return;                   // 停止
        }

        // Random.Range with ints excludes the maximum, so it returns a position in the list, which
        // is then mapped to a skin index. Example: list {2,7,9} and position 1 gives skin 7.
        int Index = Random.Range(0, item.Count);
        Index = item[Index];
        SetADTimes(Index);
        CommonValue.SetIntValue("FirstGetSkin", Index);
        m_TempImg.sprite = NewGameCtrl.Instance.LocationCtrl.BrainList[Index];
    }

    private void CheckIsGetItem()
    {
        NeedToCreatePrefab.Clear();

        // The score is truncated before the check; for example, 12.9 becomes 12.
        int myBestScore = (int)CommonValue.GetFloat("BestScore",0);

        // The cleared dictionary is replaced by the one returned from NewGameCtrl.CheckIsGetItem.
        NeedToCreatePrefab = NewGameCtrl.Instance.CheckIsGetItem(myBestScore); 
    }

    /// <summary>
    /// Filled by CheckIsGetItem and handed to CreateGetItemPanel during OnEnter.
    /// </summary>
    public Dictionary<string, ItemType> NeedToCreatePrefab = new Dictionary<string, ItemType>();

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnExit()
    {
        // Clicks are blocked before the base class handles the exit.
        m_CanvasGroup.interactable = false;
        base.OnExit();
    }
}
