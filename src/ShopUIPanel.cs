/*
 * Runs the skin shop's three tabs (brain, protector and background), each a GameObject in
 * ItemGroup that holds ItemInfo entries. Awake caches each tab's ItemInfo components in
 * m_AllItemInfo, and Start fills them from ResouceCtrl.AllItemInfo, 15 configs per tab.
 * ShowItemPanel shows one tab, selects its saved item, and updates the preview and tab-button
 * sprites. SetCurrentClickInfo, called from outside, records the current item and switches between
 * the ad view and the price view. AddWatchAdTimes adds one view to that item's per-type counter
 * and unlocks it with a popup once the count reaches its ADTimes.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleUIFrame;
using UnityEngine.UI;

public class ShopUIPanel : BasePanel
{
    public Button CloseBtn;             // 关闭界面按钮
    public Button BrainBtn;             // 点击变更大脑图录方法
    public Button ProtectorBtn;         // 点击变更保护器图录方法
    public Button GameBgBtn;            // 点击变更背景颜色图录的方法
    public Button MovieBtn;             // 点击观看视频按钮
    /// <summary>
    /// The price box that HideScoreShow toggles.
    /// </summary>
    public GameObject GetItemInfo;      // 获取皮肤所需要的分数
    public Text PricesText;             // 只显示积分的对象

    // 根据点击按钮显示3个界面那
    public GameObject[] ItemGroup;      // 3个皮肤物体的展示界面。按钮上下选中切换时使用
    // 根据点击按钮显示点击状态得图片，3组
    public Sprite[] BrainSp;            // 3组大脑的按钮状态
    public Sprite[] ProtectorSp;        // 3组保护器的按钮状态
    public Sprite[] GameBgSp;           // 3组背景颜色的按钮状态 

    /// <summary>
    /// Also used as the index into ItemGroup and m_AllItemInfo, and matches the tab order used in
    /// every ItemType switch.
    /// </summary>
    int m_CurrentSelect = 0;            // 记录当前点击的类型 0是大脑 1是保护器 2是背景颜色
    // 不用share 写进配置文件的话不好操作

    public Image ShowImg;               // 是上面选中之后显示选中的图片

    /// <summary>
    /// Together with m_ItemIndex, this is set by ShowItemPanel and SetCurrentClickInfo and read by
    /// AddWatchAdTimes and CloseBeforeClickItem.
    /// </summary>
    ItemType m_ItemType;                // 被点击类型
    int m_ItemIndex;                    // 被点击的index
    GetItemType m_ItemGetType;          // 被点击的获取方式

    public Text WatchAdTimes;            // 观看广告的所需次数
    [SerializeField]
    public List<ItemInfo[]> m_AllItemInfo = new List<ItemInfo[]>();                                             //  保存所有的道具

    private void Awake()
    {
        // 把每个页面下的道具存起来
        int AllLenght = ItemGroup[0].GetComponentsInChildren<ItemInfo>().Length;
        ItemInfo[] allItem = new ItemInfo[AllLenght];
        allItem = ItemGroup[0].GetComponentsInChildren<ItemInfo>();
        m_AllItemInfo.Add(allItem);

        allItem = new ItemInfo[AllLenght];
        allItem = ItemGroup[1].GetComponentsInChildren<ItemInfo>();
        m_AllItemInfo.Add(allItem);

        allItem = new ItemInfo[AllLenght];
        allItem = ItemGroup[2].GetComponentsInChildren<ItemInfo>();
        m_AllItemInfo.Add(allItem);
    }

    private void Start()
    {
        CloseBtn.onClick.AddListener(OnClickClose);
        BrainBtn.onClick.AddListener(OnClickBrain);
        ProtectorBtn.onClick.AddListener(OnClickProtector);
        GameBgBtn.onClick.AddListener(OnClickBg);
        MovieBtn.onClick.AddListener(OnClickAD);          // 获取视频广告

        // m_AllItemInfo holds three arrays, so ItemGroup must have no more than three entries.
        for (int j = 0; j < ItemGroup.Length; j++)
        {
            ConfigItemInfo(m_AllItemInfo[j], j);
        }
    }

    /// <summary>
    /// Reads the view counter for the given type; a type outside the three cases leaves it at 0.
    /// </summary>
    public void SetCurrentClickInfo(ItemType types,int index, GetItemType gettype,int adtimes,int scores,bool isown)
    {
        m_ItemType = types;
        m_ItemIndex = index;

        int tempWatch = 0;

        switch (m_ItemType)
        {
            case ItemType.Brain:
                tempWatch = CommonValue.GetInt("BrainWatch_" + m_ItemIndex, 0);
                break;
            case ItemType.Protector:
                tempWatch = CommonValue.GetInt("ProtectorWatch_"+m_ItemIndex, 0);
                break;
            case ItemType.Bg:
                tempWatch = CommonValue.GetInt("GameBgWatch_"+ m_ItemIndex, 0);
                break;
        }

        switch (gettype)
        {
            case GetItemType.WatchAD:                   
                // An owned watch-video item hides the ad button, but its "views/needed" text is
                // still updated.
                if (isown)
                {
                    HideOrShowADbtn(false);
                }
                else
                {
                    HideOrShowADbtn(true);
                }                            // 隐藏可观看ad按钮
                WatchAdTimes.text = tempWatch + "/" + adtimes;                    // 显示已经拥有的道具需观看的次数

                HideScoreShow(false);        // 隐藏显示积分部分
                break;
            case GetItemType.Price:          // 获取方式是积分
                HideOrShowADbtn(false);      // 隐藏可观看ad按钮
                // For example, 30 shows as "30s". A gettype other than WatchAD or Price leaves
                // both views unchanged.
                PricesText.text = scores + "s";    // 显示
                HideScoreShow(true);         // 显示积分
                break;
        }
    }

    private void ConfigItemInfo(ItemInfo[] array,int startIndex)
    {
        // Each tab takes a block of 15 configs; for example, tab 1, item 3 reads config 18. A tab
        // with more than 15 items would read the next tab's configs.
        int startid = startIndex * 15;

        for (int j = 0; j < array.Length; j++)
        {
            GeneralConfig tempConfig = NewGameCtrl.Instance.ResouceCtrl.AllItemInfo[j + startid];
            array[j].SetConfigInfo(tempConfig.ID, tempConfig.Score, tempConfig.AdTimes);    // 设置信息
        }
    }


    public override void OnEnter()
    {
        // The shop always reopens on the brain tab.
        m_CurrentSelect = 0;
        ShowItemPanel(m_CurrentSelect);           // 进入界面自动显示第一个
        base.OnEnter();
    }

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
        base.OnExit();
        // The base exit runs first, then the panel object is hidden if it is still active.
        if (gameObject.activeSelf)              // 离开界面自动隐藏
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            // The T key adds one view to the current item, as if a video had been watched.
            AddWatchAdTimes();

        }
    }

    private void OnClickClose()
    {
        UIManager.Instance.PopPanel();          // 关闭界面
        // Closing the shop pops it and then pushes the main menu again.
        UIManager.Instance.PushPanel(UIPanelType.MainMenu);         // 重新打开菜单界面
    }

    private void OnClickBrain()
    {
        m_CurrentSelect = 0;
        ShowItemPanel(m_CurrentSelect);
    }

    private void OnClickProtector()
    {
        m_CurrentSelect = 1;
        ShowItemPanel(m_CurrentSelect);
    }

    private void OnClickBg()
    {
        m_CurrentSelect = 2;
        ShowItemPanel(m_CurrentSelect);
    }

    private void OnClickAD()
    {
        // Marks this request as the shop kind (2) before the video starts.
        CommonValue.SetIntValue("ADTypes", 2);
        UpSdkMgr.Instance().PlayRewardVideo();
    }

    /// <summary>
    /// 显示或隐藏广告观看按钮
    /// </summary>
    public void HideOrShowADbtn(bool show)
    {
        MovieBtn.gameObject.SetActive(show);
    }

    public void HideScoreShow(bool show)        // 显示积分购买按钮的显示框
    {
        GetItemInfo.SetActive(show);
    }

    /// <summary>
    /// Uses m_ItemType and m_ItemIndex, so it acts on the item last set by ShowItemPanel or
    /// SetCurrentClickInfo.
    /// </summary>
    public void  AddWatchAdTimes()  // 观看视频之后要解锁道具
    {
        int tempWatch = 0;
        ItemInfo[] m_CurrentItemInfo = new ItemInfo[15];

        switch (m_ItemType)
        {
            case ItemType.Brain:
                m_CurrentItemInfo = m_AllItemInfo[0];
                // 多获取之前保存的记录
                tempWatch = CommonValue.GetInt("BrainWatch_" + m_ItemIndex, 0);
                tempWatch++;
                // The counter is saved before the checks below, so the increment is kept even when
                // the method returns early.
                CommonValue.SetIntValue("BrainWatch_" + m_ItemIndex, tempWatch);                   // 缓存数据
                break;
            case ItemType.Protector:
                m_CurrentItemInfo = m_AllItemInfo[1];
                // 多获取之前保存的记录
                tempWatch = CommonValue.GetInt("ProtectorWatch_" + m_ItemIndex, 0);
                tempWatch++;
                CommonValue.SetIntValue("ProtectorWatch_" + m_ItemIndex, tempWatch);                   // 缓存数据
                break;
            case ItemType.Bg:
                m_CurrentItemInfo = m_AllItemInfo[2];
                tempWatch = CommonValue.GetInt("GameBgWatch_" + m_ItemIndex, 0);
                tempWatch++;
                CommonValue.SetIntValue("GameBgWatch_" + m_ItemIndex, tempWatch);                   // 缓存数据
                break;
        }

        if (m_CurrentItemInfo[m_ItemIndex].getType == GetItemType.Price)
        {
            Debug.LogError(" 积分的不能通过观看广告获取 ");
            return;
        }

        if (m_CurrentItemInfo.Length < m_ItemIndex)    // 如果索引值大于数组长度
        {
            Debug.LogError(" 解锁道具错误，索引为： " + m_ItemIndex);
            return;
        }
        else
        {
            // An ADTimes of -1000 matches neither branch. Example: ADTimes 3 with tempWatch 3
            // unlocks the item, selects it and shows the popup; tempWatch 2 shows "2/3".
            if (m_CurrentItemInfo[m_ItemIndex].ADTimes != -1000 && m_CurrentItemInfo[m_ItemIndex].ADTimes <= tempWatch)  //可以购买
            {
                m_CurrentItemInfo[m_ItemIndex].UnlockItem();

                HideOrShowADbtn(false);
                m_CurrentItemInfo[m_ItemIndex].SetSelectItem();

                GameObject m_Item = Instantiate(NewGameCtrl.Instance.GetItemPrefab);
                m_Item.transform.parent = NewGameCtrl.Instance.RootOfCanvas;
                GetItemUIPanel m_Panel = m_Item.GetComponent<GetItemUIPanel>();
                m_Panel.SetImageInfo(m_ItemType, m_ItemIndex);
                m_Item.SetActive(true);
            }
            else if (m_CurrentItemInfo[m_ItemIndex].ADTimes != -1000 && m_CurrentItemInfo[m_ItemIndex].ADTimes > tempWatch)   // 不可以购买
            {
                // Enum value 0 is the watch-video kind here; any other kind hides the ad button.
                if ((int)m_CurrentItemInfo[m_ItemIndex].getType == 0)   // 观看视频获取类型
                {
                    HideOrShowADbtn(true);
                    WatchAdTimes.text = tempWatch + "/" + m_CurrentItemInfo[m_ItemIndex].ADTimes;     // 显示获取次数
                }
                else
                {
                    HideOrShowADbtn(false);
                }
            }
        }
        m_CurrentItemInfo = null;
    }


    /// <summary>
    /// Shows only the chosen tab. The item selection is stored under "SelectBrain",
    /// "ProtectorSelect" or "GameBgSelect" by type, and that item is clicked after its tab has been
    /// activated.
    /// </summary>
    private void ShowItemPanel(int index)
    {
        ItemInfo[] m_CurrentItemInfo = new ItemInfo[15];        // 默认最多15个吧
        int currentSelect = 0;

        for (int j = 0; j < ItemGroup.Length; j++)
        {
            if (j == index)
            {
                ItemGroup[j].SetActive(true);

                switch (index)
                {
                    case 0:
                        m_CurrentItemInfo = m_AllItemInfo[0];

                        // The saved index is used directly into the cached array and the sprite
                        // list, so it must be in range for this tab.
                        currentSelect = CommonValue.GetInt("SelectBrain", 0);     // 获取皮肤ID
                        ChangeShwoItem(ItemType.Brain, currentSelect);
                        m_ItemType = ItemType.Brain;
                        m_ItemIndex = currentSelect;
                        m_CurrentItemInfo[currentSelect].ClickItemBtn();
                        break;
                    case 1:
                        m_CurrentItemInfo = m_AllItemInfo[1];

                        currentSelect = CommonValue.GetInt("ProtectorSelect", 0);
                        ChangeShwoItem(ItemType.Protector, currentSelect);
                        m_ItemType = ItemType.Protector;
                        m_ItemIndex = currentSelect;
                        m_CurrentItemInfo[currentSelect].ClickItemBtn();
                        break;
                    case 2:
                        m_CurrentItemInfo = m_AllItemInfo[2];

                        currentSelect = CommonValue.GetInt("GameBgSelect", 0);
                        ChangeShwoItem(ItemType.Bg, currentSelect);
                        m_ItemType = ItemType.Bg;
                        m_ItemIndex = currentSelect;
                        m_CurrentItemInfo[currentSelect].ClickItemBtn();
                        break;
                }
            }
            else
            {
                ItemGroup[j].SetActive(false);
            }
        }

        // 设置按钮状态
        switch (index)
        {
            case 0:
                SetSprite(BrainBtn, BrainSp, 1);
                SetSprite(ProtectorBtn, ProtectorSp, 0);
                SetSprite(GameBgBtn, GameBgSp, 0);
                break;
            case 1:
                SetSprite(BrainBtn, BrainSp, 0);
                SetSprite(ProtectorBtn, ProtectorSp, 1);
                SetSprite(GameBgBtn, GameBgSp, 0);
                break;
            case 2:
                SetSprite(BrainBtn, BrainSp, 0);
                SetSprite(ProtectorBtn, ProtectorSp, 0);
                SetSprite(GameBgBtn, GameBgSp, 1);
                break;
        }
    }

    private void SetSprite(Button btn,Sprite[] sp,int index)
    {
        // The Image is read from the button's own GameObject.
        btn.GetComponent<Image>().sprite = sp[index];
    }

    public void SetUnlockItem(ItemType type,int index)
    {
        // Items are fetched from the hierarchy again here instead of from m_AllItemInfo, hidden tabs
        // included.
        ItemInfo[] m_CurrentItemInfo = new ItemInfo[15];
        switch (type)
        {
            case ItemType.Brain:
                m_CurrentItemInfo = ItemGroup[0].GetComponentsInChildren<ItemInfo>(true);
                break;
            case ItemType.Protector:
                m_CurrentItemInfo = ItemGroup[1].GetComponentsInChildren<ItemInfo>(true);
                break;
            case ItemType.Bg:
                m_CurrentItemInfo = ItemGroup[2].GetComponentsInChildren<ItemInfo>(true);
                break;
            default:
                Debug.LogError("解锁道具出错，类型为： " +type+" ID： " + index);
                break;
        }

        // index is the item's position within its tab in hierarchy order; for example, protector 2
        // is the third ItemInfo under ItemGroup[1].
        if (m_CurrentItemInfo.Length < index)    // 如果索引值大于数组长度
        {
            Debug.LogError(" 解锁道具错误，索引为： " + index);
            return;
        }
        else
        {
            m_CurrentItemInfo[index].UnlockItem();
        }
        m_CurrentItemInfo = null;
    }

    /// <summary>
    /// Passes on the item recorded by the last ShowItemPanel or SetCurrentClickInfo call.
    /// </summary>
    public void CloseBeforeClickItem(bool isown)
    {
        CloseBeforeSelect(m_ItemType, m_ItemIndex,isown);
    }

    public void CloseBeforeSelect(ItemType type,int index ,bool isown)
    {
        // Unlike SetUnlockItem, this uses the arrays cached at Awake.
        ItemInfo[] m_CurrentItemInfo = new ItemInfo[15];
        switch (type)
        {
            case ItemType.Brain:
                m_CurrentItemInfo = m_AllItemInfo[0];
                break;
            case ItemType.Protector:
                m_CurrentItemInfo = m_AllItemInfo[1];
                break;
            case ItemType.Bg:
                m_CurrentItemInfo = m_AllItemInfo[2];
                break;
        }
        m_CurrentItemInfo[index].CloseSelectIcon(isown);
        m_CurrentItemInfo = null;
    }

    public void ChangeShwoItem(ItemType type,int index)
    {
        Sprite tempSp = null;
        switch (type)
        {
            case ItemType.Brain:
                // Shows the sprite itself, not a copy per click, at its native size.
                tempSp = NewGameCtrl.Instance.LocationCtrl.BrainList[index];
                break;
            case ItemType.Protector:
                tempSp = NewGameCtrl.Instance.LocationCtrl.ProtectorList[index];
                break;
            case ItemType.Bg:
                tempSp = NewGameCtrl.Instance.LocationCtrl.BgIconList[index];
                break;
        }
        ShowImg.sprite = tempSp;
        ShowImg.SetNativeSize();
        tempSp = null;
    }

}
