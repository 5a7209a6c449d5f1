/*
 * Drives one slot of the shop grid: it reads ownership and current selection from CommonValue
 * integer keys built from the item type and ItemIndex, and shows a lock, a selection mark and a
 * default or selected background sprite. Awake finds the child objects, OnEnable refreshes the
 * visuals through CheckState, and Start hooks the child button to ClickItemBtn. A click persists
 * the selection for owned items, applies the skin through NewGameCtrl.Instance, and then reports
 * the item to ShopUIPanel, which resets the previous slot. UnlockItem writes the owned flag and
 * re-runs the same refresh.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具信息
/// </summary>
public class ItemInfo : MonoBehaviour
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public ItemType ItemTypes;
    /// <summary>
    /// 道具资源的索引
    /// </summary>
    [Header("道具的索引")]
    public int ItemIndex = 0;
    /// <summary>
    /// 道具配置的ID
    /// </summary>
    [Header("配置的ID")]
    public int ConfigID;
    /// <summary>
    /// 观看次数
    /// </summary>
    [Header("观看广告的次数")]
    public int ADTimes = 0;
    /// <summary>
    /// 获取方式
    /// </summary>
    public GetItemType getType = GetItemType.WatchAD;

    /// <summary>
    /// 获取方式的显示状态
    /// </summary>
    [SerializeField]
    private GameObject m_Lock;
    /// <summary>
    /// 选中状态的显示状态
    /// </summary>
    [SerializeField]
    private GameObject m_Select;
    /// <summary>
    /// 道具头像的显示图片
    /// </summary>
    private Image m_Bg;

    /// <summary>
    /// 是否已拥有
    /// </summary>
    private bool m_IsOwn = false;
    /// <summary>
    /// 道具价格
    /// </summary>
    [Header("道具价格")]
    public int Prices = -1;
    /// <summary>
    /// 商店管理脚本
    /// </summary>
    [SerializeField]
    private ShopUIPanel m_ShopCtrl;
    /// <summary>
    /// 道具按钮
    /// </summary>
    private Button m_ItemBtn;

    #region 初始化
    /// <summary>
    /// 设置道具配置信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="prices"></param>
    /// <param name="adtimes"></param>
    public void SetConfigInfo(int id,int prices,int adtimes)
    {
        // -1000 marks a missing price or ad count; the ad check runs last, so with both set
        // WatchAD wins, e.g. (id 5, 200, 3) gives WatchAD and (id 5, 200, -1000) gives Price; with
        // both at -1000 getType keeps its previous value.
        ConfigID = id;
        Prices = prices;
        ADTimes = adtimes;
        if(prices != -1000)
        {
            getType = GetItemType.Price;
        }
        if(adtimes != -1000)
        {
            getType = GetItemType.WatchAD;
        }
    }
    /// <summary>
    /// Transform.Find returns null for a missing child, so a slot prefab without lock_img,
    /// btn_choice or itembtn fails here with a NullReferenceException.
    /// </summary>
    void Awake()
    {
        //获取锁显示物体
        m_Lock = transform.Find("lock_img").gameObject;
        //获取选中显示物体
        m_Select = transform.Find("btn_choice").gameObject;
        //获取图片
        m_Bg = this.transform.GetComponent<Image>();
        //获取按钮
        m_ItemBtn = transform.Find("itembtn").GetComponent<Button>();
    }
    // Use this for initialization
    void Start()
    {
        //注册点击事件
        m_ItemBtn.onClick.AddListener(this.ClickItemBtn);
    }

    /// <summary>
    /// 点击道具按钮
    /// </summary>
    public void ClickItemBtn()
    {
        //注意顺序，SetSelectItem中对上一按钮进行还原做了处理！
        SetSelectItem();
        // m_IsOwn is the value from the last CheckState run, so ownership written elsewhere shows
        // up here only after a refresh.
        m_ShopCtrl.SetCurrentClickInfo(ItemTypes, ItemIndex, getType, ADTimes, Prices, m_IsOwn);
    }
    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    public void UpdateBtnState()
    {
        // Re-sends the same info as a click but leaves the selection and the persisted keys
        // untouched.
        m_ShopCtrl.SetCurrentClickInfo(ItemTypes, ItemIndex, getType, ADTimes, Prices, m_IsOwn);
    }

    public void OnEnable()
    {
        CheckState();
    }
    /// <summary>
    /// 检查状态
    /// </summary>
    private void CheckState()
    {
        // value stays 0 in the default branch, so a slot with no type set and ItemIndex 0 still
        // shows as selected, and m_IsOwn keeps its previous value.
        int value = 0;
        switch (ItemTypes)
        {
            case ItemType.Brain:
                value = CommonValue.GetInt("SelectBrain", 0);
                // The key is the type prefix plus the index, e.g. ItemIndex 3 reads BrainItems_3;
                // only a stored 1 counts as owned.
                m_IsOwn = CommonValue.GetInt("BrainItems_" + ItemIndex, 0) == 1 ? true : false;
                break;
            case ItemType.Protector:
                value = CommonValue.GetInt("ProtectorSelect", 0);
                m_IsOwn = CommonValue.GetInt("ProtectorItems_" + ItemIndex, 0) == 1 ? true : false;
                break;
            case ItemType.Bg:
                value = CommonValue.GetInt("GameBgSelect", 0);
                m_IsOwn = CommonValue.GetInt("GameBgItems_" + ItemIndex, 0) == 1 ? true : false;
                break;
            default:
                Debug.LogError("信息刷新错误，未设置道具类型.道具ID： "+ ItemIndex);
                break;
        }
        // The selected index for this type is compared with this slot's index, e.g. SelectBrain 2
        // highlights only the Brain slot with ItemIndex 2.
        if (value == ItemIndex)
        {
            m_Select.SetActive(true);
            m_Bg.sprite = NewGameCtrl.Instance.ItemSelectBg;
        }
        else
        {
            m_Select.SetActive(false);
            m_Bg.sprite = NewGameCtrl.Instance.ItemDefaultBg;
        }
        if (m_IsOwn)
        {
            m_Lock.SetActive(false);
        }
        else
        {
            m_Lock.SetActive(true);

        }
        // Each slot makes this call when it is refreshed, so the score display ends up in the
        // state set by the last slot that ran CheckState.
        switch (getType)
        {
            case GetItemType.WatchAD:
                m_ShopCtrl.HideScoreShow(false);
                break;
            case GetItemType.Price:
                m_ShopCtrl.HideScoreShow(true);
                break;
        }
    }
    /// <summary>
    /// 获取配置观看次数
    /// </summary>
    /// <returns></returns>
    private int GetWatchTimes()
    {
        // Reads the per-item watch count from keys such as BrainWatch_3; an unknown type yields 0
        // and logs the ConfigID.
        int adtimes=0;
        switch (ItemTypes)
        {
            case ItemType.Brain:
                adtimes = CommonValue.GetInt("BrainWatch_" + ItemIndex, 0);
                break;
            case ItemType.Protector:
                adtimes = CommonValue.GetInt("ProtectorWatch_" + ItemIndex, 0);
                break;
            case ItemType.Bg:
                adtimes = CommonValue.GetInt("GameBgWatch_" + ItemIndex, 0);
                break;
            default:
                adtimes = 0;
                Debug.LogError("获取次数出错ID： " + ConfigID);
                break;
        }
        return adtimes;
    }
    /// <summary>
    /// 解锁道具
    /// </summary>
    public void UnlockItem()
    {
        // Writes the same owned key that CheckState reads, so the OnEnable call below immediately
        // hides the lock.
        switch (ItemTypes)
        {
            case ItemType.Brain:
                CommonValue.SetIntValue("BrainItems_" + ItemIndex, 1);
                break;
            case ItemType.Protector:
                CommonValue.SetIntValue("ProtectorItems_" + ItemIndex, 1);
                break;
            case ItemType.Bg:
                CommonValue.SetIntValue("GameBgItems_" + ItemIndex, 1);
                break;
            default:
                Debug.LogError("解锁出错。");
                break;
        }
        //刷新
        OnEnable();
    }
    /// <summary>
    /// 选中该道具，自动关闭掉之前选中的道具
    /// </summary>
    public void SetSelectItem()
    {
        #region 修改道具状态选择
        // Only owned items change the persisted selection and the live skin; an unowned item is
        // just highlighted so the shop can preview it.
        if (m_IsOwn)
        {
            //存储选择道具信息
            int beforeSelect = 0;
            //存储上一次选中的信息
            switch (ItemTypes)
            {
                case ItemType.Brain:
                    beforeSelect = CommonValue.GetInt("SelectBrain", 0);
                    // The old selection is read before it is overwritten so that CloseBeforeSelect
                    // can clear that slot's mark.
                    CommonValue.SetIntValue("SelectBrain", ItemIndex);
                    NewGameCtrl.Instance.ChangeBrainSkin(ItemIndex);
                    break;
                case ItemType.Protector:
                    beforeSelect = CommonValue.GetInt("ProtectorSelect", 0);
                    CommonValue.SetIntValue("ProtectorSelect", ItemIndex);
                    NewGameCtrl.Instance.ChangePlaySkin(ItemIndex);
                    break;
                case ItemType.Bg:
                    beforeSelect = CommonValue.GetInt("GameBgSelect", 0);
                    CommonValue.SetIntValue("GameBgSelect", ItemIndex);
                    NewGameCtrl.Instance.ChangeBackBgSkin(ItemIndex);
                    break;
                default:
                    break;
            }
            //关闭上一次的选中背景
            m_ShopCtrl.CloseBeforeSelect(ItemTypes, beforeSelect, m_IsOwn);

            m_Select.SetActive(true);
        }
        else
        {
            //没有拥有处理
        }
        //关闭上一次点击
        m_ShopCtrl.CloseBeforeClickItem(m_IsOwn);
        //设置点击状态
        Sprite selectBg = NewGameCtrl.Instance.ItemSelectBg;
        // The background is fetched again with GetComponent here instead of using m_Bg, which
        // Awake set from the same Image.
        this.transform.GetComponent<Image>().sprite = selectBg;
        selectBg = null;
        // For owned items the mark is set again after CloseBeforeClickItem, so the reset of the
        // previous click cannot leave this slot unmarked.
        if (m_IsOwn)
        {
            m_Select.SetActive(true);
        }
        #endregion
        //修改下面的展示道具
        m_ShopCtrl.ChangeShwoItem(ItemTypes, ItemIndex);

    }
    /// <summary>
    /// 关闭选中图标
    /// </summary>
    public void CloseSelectIcon(bool isown)
    {
        // The selection mark is hidden only for owned items, but the background always returns to
        // the default sprite.
        if (isown)
        {
            m_Select.SetActive(false);
        }
        //设置点击状态
        Sprite selectBg = NewGameCtrl.Instance.ItemDefaultBg;
        this.transform.GetComponent<Image>().sprite = selectBg;
        selectBg = null;
    }
    #endregion
    #region 测试
    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion
}
