/*
 * Central game controller reached through the static Instance: it holds the camera, audio, player,
 * resource and sprite controllers and runs the round. Start applies the saved brain, protector and
 * background selections, fills the list of level indices and opens the main menu. NormalModelMove
 * switches to Running and spawns a level; FixedUpdate feeds the state into SimpleStateMachine,
 * where Running spawns the next level shortly before the current one's animation ends, and Over
 * counts down WaitTime before the results panel. Levels are drawn without repetition from
 * m_RandomList, which is refilled when empty, and a LevelIndex other than -1 forces a specific
 * level. Score-based item unlocks are collected by CheckIsGetItem and shown one at a time by
 * CreateGetItemPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleUIFrame;

/// <summary>
/// 游戏管理控制器-管理着摄像机，音频，地图生成，画面刷新，奖励刷新，背景刷新，
/// </summary>
public class NewGameCtrl : MonoBehaviour
{
    /// <summary>
    /// 摄像机控制器
    /// </summary>
    public NewCameraCtrl CameraCtrl;
    /// <summary>
    /// 音频控制器
    /// </summary>
    public NewAudioCtrl AudioCtrl;
    /// <summary>
    /// 角色控制器
    /// </summary>
    public NewPlayerCtrl PlayerCtrl;
    /// <summary>
    /// 资源控制器
    /// </summary>
    public LoadResources ResouceCtrl;
    /// <summary>
    /// 角色、背景、额外奖励图片控制器
    /// </summary>
    public LocationManager LocationCtrl;
    /// <summary>
    /// 脑的组
    /// </summary>
    public Transform Brain;
    /// <summary>
    /// 游戏状态
    /// </summary>
    private GameState m_State;
    /// <summary>
    /// Read-only from outside; the state changes only through ChangeState, NormalModelMove,
    /// GameOverShow and BackToMain.
    /// </summary>
    public GameState GameState
    {
        get { return m_State; }
    }
    /// <summary>
    /// 可视范围的根
    /// </summary>
    public GameObject GameRoot;
    /// <summary>
    /// 角色的组
    /// </summary>
    public Transform PlayerGroup;
    /// <summary>
    /// 障碍的组
    /// </summary>
    public Transform BlockRoot;
    /// <summary>
    /// 道具默认的背景
    /// </summary>
    public Sprite ItemDefaultBg;
    /// <summary>
    /// 道具选中后的背景
    /// </summary>
    public Sprite ItemSelectBg;
    /// <summary>
    /// 角色
    /// </summary>
    public SpriteRenderer PlayerSp;
    /// <summary>
    /// 脑
    /// </summary>
    public SpriteRenderer BrainSp;
    /// <summary>
    /// 背景
    /// </summary>
    public UnityEngine.UI.Image BackSp;
    /// <summary>
    /// 获取道具的面板
    /// </summary>
    public GameObject GetItemPrefab;
    /// <summary>
    /// 游戏摄像机
    /// </summary>
    public Camera PlayerCamera;
    /// <summary>
    /// 当关的关卡资源索引
    /// </summary>
    [Header("【可以指定关卡索引,仅第一次生效，为-1时，随机出现】")]
    public int LevelIndex = -1;
    /// <summary>
    /// 最后死亡关卡索引
    /// </summary>
    private int m_DeathLevel;
    /// <summary>
    /// 安卓插件
    /// </summary>
    public static AndroidJavaObject Activity;
    /// <summary>
    /// 无广告提示
    /// </summary>
    public GameObject NoAdNotice;
    /// <summary>
    /// 总关卡数
    /// </summary>
    private int m_CurrentLevel;
    /// <summary>
    /// 全部关卡流星数据
    /// </summary>
    [SerializeField]
    public List<ItemInfo[]> m_AllItemInfo = new List<ItemInfo[]>();
    /// <summary>
    /// 游戏关卡实例列表
    /// </summary>
    private List<GameObject> m_Levels = new List<GameObject>();
    /// <summary>
    /// 简易随机列表
    /// </summary>
    public List<int> m_RandomList = new List<int>();
    /// <summary> 
    /// 摄像机动画
    /// </summary>
    public int GameCount;
    /// <summary>
    /// Assigned in Awake; ClickFunc, ItemInfo and NewPlayerCtrl read it, so they depend on this
    /// Awake having run before they use it.
    /// </summary>
    public static NewGameCtrl Instance = null;
    /// <summary>
    /// 动画长度
    /// </summary>
    private float m_AniTimeLength;
    /// <summary>
    /// 动画动作
    /// </summary>
    private List<Animator> m_Animator = new List<Animator>();
    /// <summary>
    /// 等待开启结束面板的时间
    /// </summary>
    public float WaitTime = 2;
    /// <summary>
    /// 等级模式
    /// </summary>
    public int GameMode = 1;
    /// <summary>
    /// Ui和Canvs场景
    /// </summary>
    public Transform RootOfCanvas;
    /// <summary>
    /// 记录时间
    /// </summary>
    private float m_RecordTime = 0;
    /// <summary>
    /// 开启死亡倒计时
    /// </summary>
    private bool m_StartDeathCountDown = false;
    /// <summary>
    /// 记录时间
    /// </summary>
    private float m_Time = 0;
    /// <summary>
    /// 保存字符串和枚举类型
    /// </summary>
    public Dictionary<string, ItemType> NeedToCreatePrefab = new Dictionary<string, ItemType>();
    #region 初始化游戏

    void Awake()
    {
        // Fetches the current Android activity through the Unity player class and keeps it in a
        // static field shared by all users of Activity.
        Activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        Instance = this;

    }
    //购买成功监听
    internal void AllreadyBuyRMAD()
    {
        // The removed-ads flag is persisted first, so the UI callback already sees it set.
        CommonValue.SetIntValue(CommonValue.RemoveAD, 1);
        UIManager.Instance.BuyADSuccessCallBack();
    }
    /// <summary>
    /// 显示广告提示
    /// </summary>
    public void SetShowNoADNotice()
    {
        // Showing the notice is idempotent; a notice that is already visible is left as it is.
        if (!NoAdNotice.activeSelf)
        {
            NoAdNotice.SetActive(true);
        }
    }
    void Start()
    {
        // Everything gameplay-related starts hidden; StartGame later shows GameRoot and the
        // player.
        NoAdNotice.SetActive(false);
        //帧率
        Application.targetFrameRate = 60;
        //关闭可视范围的跟
        GameRoot.SetActive(false);
        //初始化角色
        int selectBrain = CommonValue.GetInt("SelectBrain", 0);
        ChangeBrainSkin(selectBrain);
        //初始化保护者
        int ChangeSelectProtect = CommonValue.GetInt("ProtectorSelect", 0);
        // An out-of-range saved protector index falls back to 0, because ChangePlaySkin itself
        // checks only the upper bound; the brain and background indices are not clamped here and
        // rely on their setters' upper-bound checks.
        if ((ChangeSelectProtect < 0) || (ChangeSelectProtect >= ResouceCtrl.AllPlayers.Length))
        {
            ChangeSelectProtect = 0;
        }
        ChangePlaySkin(ChangeSelectProtect);
        //初始化背景
        int brainBg = CommonValue.GetInt("GameBgSelect", 0);
        ChangeBackBgSkin(brainBg);
        //初始化获取物品的面板
        if (GetItemPrefab == null)
        {
            // The Resources path is used only when no prefab was assigned in the inspector.
            GetItemPrefab = Resources.Load<GameObject>("UIPanel/GetItemUIPanel");
        }
        // Instantiate copies the active state, so panel instances start inactive and
        // CreateGetItemPanel can configure them before activating them.
        GetItemPrefab.SetActive(false);
        //随机列表
        CreateRandomList();
        SimpleUIFrame.UIManager.Instance.PushPanel(UIPanelType.MainMenu);

    }

    /// <summary>
    /// 检查是否能够开启新道具
    /// </summary>
    public Dictionary<string, ItemType> CheckIsGetItem(int score)
    {

        // AllItemInfo is read as a flat list in blocks of 15: indices 0-14 are Brain, 15-29
        // Protector, 30-44 background, and any index from 45 on matches no case and is skipped.
        // Only entries unlocked by score qualify (Score set, AdTimes -1000). The result replaces
        // NeedToCreatePrefab and is also returned.
        NeedToCreatePrefab.Clear();
        Dictionary<string, ItemType> needToCreatePrefab = new Dictionary<string, ItemType>();
        for (int i = 0; i < ResouceCtrl.AllItemInfo.Count; i++)
        {
            if ((ResouceCtrl.AllItemInfo[i].Score != -1000) && (ResouceCtrl.AllItemInfo[i].AdTimes == -1000))
            {
                bool isOwn = false;
                int z = i / 15;
                // For example i = 17 gives z = 1 and index2 = 2, so the entry is checked as
                // ProtectorItems_2.
                int index2 = i % 15;
                switch (z)
                {
                    case 0:
                        isOwn = (CommonValue.GetInt("BrainItems_" + index2, 0) == 1);
                        // An item qualifies when it is not yet owned and its required score is at
                        // most the given score, e.g. score 120 picks up items costing 100 or 120
                        // but not 150.
                        if (!isOwn && ResouceCtrl.AllItemInfo[i].Score <= score)
                        {

                            if (!needToCreatePrefab.ContainsKey("BrainItems_" + index2))
                            {
                                needToCreatePrefab.Add("BrainItems_" + index2, ItemType.Brain);
                            }
                        }
                        break;
                    case 1:
                        isOwn = (CommonValue.GetInt("ProtectorItems_" + index2, 0) == 1);
                        if (!isOwn && ResouceCtrl.AllItemInfo[i].Score <= score)
                        {

                            if (!needToCreatePrefab.ContainsKey("ProtectorItems_" + index2))
                            {
                                needToCreatePrefab.Add("ProtectorItems_" + index2, ItemType.Protector);
                            }
                        }
                        break;
                    case 2:
                        isOwn = (CommonValue.GetInt("GameBgItems_" + index2, 0) == 1);
                        if (!isOwn && ResouceCtrl.AllItemInfo[i].Score <= score)
                        {

                            if (!needToCreatePrefab.ContainsKey("GameBgItems_" + index2))
                            {
                                needToCreatePrefab.Add("GameBgItems_" + index2, ItemType.Bg);
                            }
                        }
                        break;
                }
            }
        }
        NeedToCreatePrefab = needToCreatePrefab;
        return needToCreatePrefab;
    }

    /// <summary>
    /// 创建获取道具的面板
    /// </summary>
    /// <param name="dict"></param>
    public void CreateGetItemPanel(Dictionary<string, ItemType> dict)
    {
        // Only one item is handled per call; a null or empty dictionary does nothing.
        if (dict == null || dict.Count <= 0)
        {
            return;
        }
        List<string> keys = new List<string>();
        foreach (var item in dict)
        {
            if (!keys.Contains(item.Key))
            {
                keys.Add(item.Key);
            }
        }
        //使用后马上删除
        string keyName = keys[0];
        // The index is parsed from the key suffix, e.g. GameBgItems_4 gives imageid 4;
        // Convert.ToInt16 throws on a suffix that is not a number, so keys must follow the format
        // built in CheckIsGetItem.
        string[] str = keyName.Split('_');
        int imageid = System.Convert.ToInt16(str[1]);
        ItemType itype = dict[keyName];
        // The handled key is removed from the caller's dictionary itself, and the remainder is
        // passed to the panel.
        dict.Remove(keyName);

        GameObject obj = GameObject.Instantiate(Instance.GetItemPrefab);
        // Parenting to RootOfCanvas puts the panel under the UI canvas so it is drawn with the
        // rest of the UI.
        obj.transform.parent = RootOfCanvas;
        GetItemUIPanel itemUIPanel = obj.GetComponent<GetItemUIPanel>();
        itemUIPanel.SetImageInfo(itype, imageid, dict);
        obj.SetActive(true);
        //修改对应数据为已有
        switch (itype)
        {
            // Ownership is written as soon as the panel is created, with the same keys ItemInfo
            // reads, so the shop shows the item unlocked on its next refresh.
            case ItemType.Brain:
                CommonValue.SetIntValue("BrainItems_" + imageid, 1);
                break;
            case ItemType.Protector:
                CommonValue.SetIntValue("ProtectorItems_" + imageid, 1);
                break;
            case ItemType.Bg:
                CommonValue.SetIntValue("GameBgItems_" + imageid, 1);
                break;
            default:
                break;
        }
    }
    #endregion
    #region 角色、背景、道具修改

    /// <summary>
    /// 创建随机列表
    /// </summary>
    private void CreateRandomList()
    {
        // Fills the pool with every level index, e.g. 5 levels give [0, 1, 2, 3, 4].
        m_RandomList.Clear();
        for (int i = 0; i < ResouceCtrl.AllLevels.Length; i++)
        {
            m_RandomList.Add(i);
        }
    }
    /// <summary>
    /// 将角色设置在默认位置
    /// </summary>
    public void SetPlayerDefaultPosition()
    {
        PlayerCtrl.SetDefaultPosition();
    }
    /// <summary>
    /// 更换角色皮肤
    /// </summary>
    /// <param name="index"></param>
    public void ChangePlaySkin(int index)
    {
        // The old player is hidden at once and destroyed after 0.5 s; the new prefab is created at
        // (0, -1.28, 0) under PlayerGroup, and PlayerSp and PlayerCtrl are rebound to it before it
        // is moved to its default position and given the camera.
        if (index >= ResouceCtrl.AllPlayers.Length)
        {
            Debug.LogError(" 错误 ，索引过大。");
            return;
        }
        GameObject tempObj = PlayerSp.gameObject;
        tempObj.SetActive(false);
        GameObject.Destroy(tempObj, 0.5f);
        GameObject tempGameObj;
        tempGameObj = GameObject.Instantiate(ResouceCtrl.AllPlayers[index]);
        tempGameObj.transform.position = new Vector3(0, -1.28f, 0);
        tempGameObj.transform.parent = PlayerGroup;
        PlayerSp = tempGameObj.GetComponent<SpriteRenderer>();
        NewPlayerCtrl playerCtrl = tempGameObj.GetComponent<NewPlayerCtrl>();
        PlayerCtrl = playerCtrl;
        PlayerCtrl.SetDefaultPosition();
        PlayerCtrl.SetCamera(PlayerCamera);
    }
    /// <summary>
    /// 更换脑的皮肤
    /// </summary>
    /// <param name="index"></param>
    public void ChangeBrainSkin(int index)
    {
        // An index at or past the end of the list is logged and ignored, leaving the current
        // sprite in place.
        if (index >= LocationCtrl.BrainList.Count)
        {
            Debug.LogError(" 错误 ，索引过大。");
            return;
        }
        BrainSp.sprite = LocationCtrl.BrainList[index];
    }
    /// <summary>
    /// 更换背景
    /// </summary>
    /// <param name="index"></param>
    public void ChangeBackBgSkin(int index)
    {
        if (index >= LocationCtrl.BackList.Count)
        {
            Debug.LogError(" 错误 ，索引过大。");
            return;
        }
        // Instance is this same component once Awake has run, so this reads this object's
        // LocationCtrl.
        BackSp.sprite = Instance.LocationCtrl.BackList[index];
    }
    #endregion
    #region 按钮控制

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartGame()
    {
        //显示可视范围
        GameRoot.SetActive(true);
        //开启脑的碰撞体
        BrainSp.GetComponent<BrainCtrl>().EnableCollider();
        //显示角色
        PlayerSp.gameObject.SetActive(true);
    }
    /// <summary>
    /// 游戏回到主界面
    /// </summary>
    public void BackToMain()
    {
        //重置数据
        ResetGameData();
        //重新生成列表
        CreateRandomList();
        //去掉指定索引，保证是随机的
        LevelIndex = -1;
        //关闭可视范围
        GameRoot.SetActive(false);
        //清除所有已经实例化的关卡
        ClearCurrentLevel();
        //游戏状态改变
        m_State = GameState.Idle;
    }

    #endregion
    #region 游戏状态
    //关卡切换
    /// <summary>
    /// 游戏状态更改
    /// </summary>
    public void NormalModelMove()
    {
        // The state is set before the first level is spawned, so the next FixedUpdate already
        // times that level's animation.
        m_State = GameState.Running;
        //立即生成第一关模型
        RandomCreateLevel();
    }
    /// <summary>
    /// 随机生成关卡
    /// </summary>
    /// <param name="level"></param>
    public void RandomCreateLevel(int level = 0)
    {
        //计算当前关卡
        //关卡加一
        m_CurrentLevel++;
        // The counter is raised before it is displayed, so the first level after a reset shows 1,
        // and it stops at 999.
        if (m_CurrentLevel >= 999)
        {
            m_CurrentLevel = 999;
        }
        //修改Ui关卡
        SimpleUIFrame.UIManager.Instance.SetLevelNum(m_CurrentLevel);
        //销毁上一关卡
        if (m_Levels.Count > 0)
        {
            // m_Levels holds only the previous level; it is hidden at once, destroyed after 1 s,
            // and its animators are dropped so that only the new level's animators set the timing.
            GameObject objLast = m_Levels[0];
            objLast.SetActive(false);
            m_Levels.RemoveAt(0);
            m_Levels.Clear();
            m_Animator.Clear();
            GameObject.DestroyObject(objLast, 1.0f);
        }
        //检查随机列表
        int indexOfRandomList = 0;
        int resourceIndex = 0;
        if (m_RandomList.Count > 0)
        {
            // A draw without replacement: with the pool [0, 1, 2] and a random position of 1,
            // level 1 is chosen and the pool becomes [0, 2]; an empty pool is refilled first.
            indexOfRandomList = UnityEngine.Random.Range(0, m_RandomList.Count);
            resourceIndex = m_RandomList[indexOfRandomList];
            m_RandomList.RemoveAt(indexOfRandomList);
        }
        else
        {
            CreateRandomList();
            indexOfRandomList = UnityEngine.Random.Range(0, m_RandomList.Count);
            resourceIndex = m_RandomList[indexOfRandomList];
            m_RandomList.RemoveAt(indexOfRandomList);
        }
        // A forced index still uses up one random entry from the pool, and the chosen index is
        // stored in m_DeathLevel so RestartGame can replay it.
        if (LevelIndex != -1)
        {
            resourceIndex = LevelIndex;
        }
        m_DeathLevel = resourceIndex;
        GameObject objModel = ResouceCtrl.AllLevels[resourceIndex];
        Vector3 assignPos = Vector3.zero;
        // z = 10 places the level in the same depth plane that NewPlayerCtrl.SetDefaultPosition
        // uses for the player.
        assignPos.z = 10;
        Quaternion assignRotion = Quaternion.identity;
        // The integer Range has an exclusive upper bound, so zValue is 0 or 1 and zRandom runs
        // from 0 to 30.
        int zValue = UnityEngine.Random.Range(0, 2);
        Vector3 eulerValue = Vector3.zero;
        if (zValue == 0)
        {
            //从正-15到15
            int zRandom = UnityEngine.Random.Range(0, 15 + 15 + 1);
            // Values above 15 map to negatives: zRandom 20 gives 15 - 20 = -5, so this branch
            // tilts between -15 and 15 degrees.
            if (zRandom > 15)
            {
                eulerValue.z = 15 - zRandom;
            }
            else
            {
                eulerValue.z = zRandom;
            }

        }
        else
        {
            //从正165到180
            int zRandom = UnityEngine.Random.Range(0, 15 + 15 + 1);
            // This branch gives 165 + 0 to 30, so between 165 and 195 degrees, which is roughly
            // upside down.
            eulerValue.z = 165 + zRandom;
        }

        assignRotion = Quaternion.Euler(eulerValue);
        GameObject objInstante = GameObject.Instantiate(objModel, assignPos, assignRotion, BlockRoot);
        //动画控制三个方块
        Animator[] animsator = objInstante.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animsator.Length; i++)
        {
            m_Animator.Add(animsator[i]);
        }
        // The level prefab needs at least one Animator in its children; the timing is that
        // animator's current state length, or the second one's if it is longer.
        m_AniTimeLength = animsator[0].GetCurrentAnimatorStateInfo(0).length;
        if (animsator.Length > 1)
        {
            //防止不同步的状况
            if (animsator[0].GetCurrentAnimatorStateInfo(0).length < animsator[1].GetCurrentAnimatorStateInfo(0).length)
            {
                m_AniTimeLength = animsator[1].GetCurrentAnimatorStateInfo(0).length;
                Debug.LogError("重新设置了动画的时长。" + m_AniTimeLength);
            }
            else
            {
                Debug.LogError("不需要重新设置了动画的时长。" + m_AniTimeLength);
            }
        }
        m_Levels.Add(objInstante);

    }

    void FixedUpdate()
    {
        // The state machine runs on the physics tick, and NewPlayerCtrl's slow and fast modes
        // change Time.fixedDeltaTime, so they also change how often this runs.
        SimpleStateMachine(m_State);
    }
    /// <summary>
    /// 简单的状态机
    /// </summary>
    /// <param name="state"></param>
    void SimpleStateMachine(GameState state)
    {
        switch (state)
        {
            // Idle and Pause do nothing, so no level is spawned or timed in those states.
            case GameState.Idle:
                break;
            case GameState.Running:
                GameRunning();
                break;
            case GameState.Pause:
                break;
            case GameState.Over:
                GameOverRunning();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 游戏结束动画运行
    /// </summary>
    void GameOverRunning()
    {
        // Time.deltaTime inside FixedUpdate equals the fixed step, so with WaitTime 2 the results
        // appear after two seconds of fixed steps; WaitTime is then reset to 2 for the next game.
        if (m_StartDeathCountDown)
        {
            WaitTime -= Time.deltaTime;
            if (WaitTime <= 0)
            {
                m_StartDeathCountDown = false;
                WaitTime = 2;
                ShowOverUI();
            }
        }

    }
    /// <summary>
    /// 游戏重新开始
    /// </summary>
    public void RestartGame()
    {
        //重置随机数据，保证不会出现重复的关卡、
        CreateRandomList();
        // The level the player died on is forced as the first level of the new run and taken out
        // of the fresh pool so that it is not drawn again in the same cycle.
        LevelIndex = m_DeathLevel;
        //重置关卡
        m_CurrentLevel = 0;
        //重置时间
        m_RecordTime = 0;
        //将当前关卡剔除随机列表
        for (int i = 0; i < m_RandomList.Count; i++)
        {
            if (m_RandomList[i] == m_DeathLevel)
            {
                m_RandomList.RemoveAt(i);
                break;
            }
        }
        //转换UI界面
        SimpleUIFrame.UIManager.Instance.PopPanel();
        SimpleUIFrame.UIManager.Instance.PushPanel(UIPanelType.InGameUI);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void TapToMain()
    {

    }

    /// <summary>
    /// 游戏运行中
    /// </summary>
    void GameRunning()
    {
        //检查动画是否结束
        if (m_Animator.Count > 0)
        {
            // The next level spawns 0.5 s before the animation ends, e.g. a 3 s animation is
            // replaced after 2.5 s of accumulated fixed steps.
            m_RecordTime += Time.fixedDeltaTime;
            if (m_RecordTime >= m_AniTimeLength - 0.5f)
            {
                //此时关卡显示完毕
                m_RecordTime = 0;
                // Clearing the forced index makes only the first level after a restart fixed;
                // later levels are random again.
                LevelIndex = -1;
                RandomCreateLevel();
            }
        }

    }
    /// <summary>
    /// 修改游戏状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeState(GameState state)
    {
        // Setting Running this way does not spawn a level; only NormalModelMove and GameRunning
        // call RandomCreateLevel.
        m_State = state;
    }
    /// <summary>
    /// 开启死亡运行
    /// </summary>
    public void GameOverShow()
    {
        //游戏状态转换
        m_State = GameState.Over;
        //开启死亡倒计时
        m_StartDeathCountDown = true;
        //角色隐藏
        PlayerSp.gameObject.SetActive(false);
        //角色重新设置默认位置
        PlayerCtrl.SetDefaultPosition();
        //脑死亡变换
        Animator m_BrainAni = BrainSp.GetComponent<Animator>();
        // The Death parameter on the brain's Animator is set while the countdown in
        // GameOverRunning runs.
        m_BrainAni.SetBool("Death", true);
    }
    /// <summary>
    /// 清除当前关卡 
    /// </summary>
    public void ClearCurrentLevel()
    {
        // Hides the stored levels and schedules their destruction after 0.2 s; emptying m_Animator
        // stops GameRunning from spawning further levels.
        if (m_Levels.Count > 0)
        {
            for (int i = 0; i < m_Levels.Count; i++)
            {
                GameObject objLast = m_Levels[i];
                objLast.SetActive(false);
                m_Levels.RemoveAt(i);
                GameObject.DestroyObject(objLast, 0.2f);
            }
            m_Animator.Clear();
            m_Levels.Clear();
        }
    }
    /// <summary>
    /// 重置游戏关卡数据
    /// </summary>
    public void ResetGameData()
    {
        // Refills the pool and clears the level counter, the animation timer and any forced level,
        // so the next run starts from level 1 with a random level.
        CreateRandomList();
        //初始化关卡
        m_CurrentLevel = 0;
        //时间记录
        m_RecordTime = 0;
        //去掉关卡
        LevelIndex = -1;
    }
    /// <summary>
    /// 设置记录时间
    /// </summary>
    /// <param name="time"></param>
    public void SetGameInfo(float time)
    {
        // Stores the time that ShowOverUI later passes to the results panel.
        m_Time = time;
    }
    /// <summary>
    /// 展示结束面板
    /// </summary>
    private void ShowOverUI()
    {
        // Hides the play area and replaces the top UI panel with the results panel before filling
        // in the recorded time.
        GameRoot.SetActive(false);
        SimpleUIFrame.UIManager.Instance.PopPanel();
        SimpleUIFrame.UIManager.Instance.PushPanel(UIPanelType.Over);
        SimpleUIFrame.UIManager.Instance.GetOVerPanel(m_Time);
    }

    #endregion
    //以下为未启动
    public void UpdateGetItemInfo()
    {
    }
}
