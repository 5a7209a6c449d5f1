/*
 * Holds the PlayerPrefs key names for the save data, plus thin wrappers that read and write ints
 * and floats. Per-item ownership keys are built from a prefix and an item index, e.g. Item_Brain +
 * 3 gives "BrainItems_3". InitItemInfo writes a fresh save: item 0 of each category is owned and
 * selected, music is on, the ad-click time is set to now, and one random unowned brain index from
 * Reward is stored under FirstGetSkin. GetRewardList must run after the ownership loop, because it
 * filters on the values that loop writes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CommonValue
{
    /// <summary>
    /// 最高分数value键
    /// </summary>
    public const string BestScore = "BestScore";

    /// <summary>
    /// 标记是否第一次游戏
    /// </summary>
    public const string FirstGame = "FirstGame";


    //  物品信息开头 + 对应物品索引  == key 
    // bool 类型
    public const string Item_Brain = "BrainItems_";
    public const string Item_Protector = "ProtectorItems_";
    public const string Item_GameBg = "GameBgItems_";
    // 物品信息结束

    // 物品数量
    public const int ItemCount = 20;

    // 脑子选择物品对应索引 == key
    public const string Brain_Select = "SelectBrain";
    public const string Protector_Select = "ProtectorSelect";
    public const string GameBg_Select = "GameBgSelect";
    // 脑子选择物品对应索引 == key 结束

    // 是否打开声音
    public const string IsOpenMusic = "OpenMusic";

    // 主界面广告上次点击时间
    public const string LastClickMainAdClick = "LastMainAdClick";

    // 游戏进入次数
    public const string GameCount = "GameCountSSA";

    // 第一次获得皮肤，来弹出获得物品提示界面，直接获得一个皮肤
    public const string FirstGetSkin = "FirstGetSkin";

    // 观看广告物品标识开头 + 物品对应索引 == key
    public const string Watch_Brain = "BrainWatch_";
    public const string Watch_Protector = "ProtectorWatch_";
    public const string Watch_GameBg = "GameBgWatch_";
    // 观看广告获得物品标识结尾


    // 记录广告是否下架
    public const string RemoveAD = "RemoveAD";
    // 广告轮播测试 0 是准备时播放激励 1 是死亡时播放激励
    public const string PlayADType = "ADTypes";


    #region 读写功能

    public static void SetIntValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    //  奖励方式 === 0 死亡阶段 1 准备阶段
    public static int GetRewardType()
    {
        // Returns 0 when the ad-type key has never been written.
        return CommonValue.GetInt(PlayADType, 0);
    }

    public static int GetInt(string key, int defValue = 0)
    {
        return PlayerPrefs.GetInt(key, defValue);
    }

    public static void SetFloatValue(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static float GetFloat(string key, float defValue = 0)
    {
        return PlayerPrefs.GetFloat(key, defValue);
    }

    #endregion

    #region 物品信息


    public static void InitItemInfo()
    {

        // Index 0 is the starting item in all three categories, so it is stored as owned (1).
        // Every other index up to ItemCount - 1 (19) is stored as not owned (0).
        for(int i = 0; i < ItemCount; i++)
        {
            if (i != 0)
            {
                SetIntValue(Item_Brain + i, 0);
                SetIntValue(Item_Protector + i, 0);
                SetIntValue(Item_GameBg + i, 0);
            }
            else
            {
               
                SetIntValue(Item_Brain + i, 1);
                SetIntValue(Item_Protector + i, 1);
                SetIntValue(Item_GameBg + i, 1);
            }
            
        }

        // 默认选择初始皮肤
        CommonValue.SetIntValue(CommonValue.Brain_Select, 0);
        CommonValue.SetIntValue(CommonValue.Protector_Select, 0);
        CommonValue.SetIntValue(CommonValue.GameBg_Select, 0);

        // 默认设置音效播放 
        CommonValue.SetIntValue(CommonValue.IsOpenMusic, 1);

        // 初始化上次点击广告时间为0
        CommonValue.SetFloatValue(LastClickMainAdClick, Tools.GetFloatTimeStamp());


        // 获取可获得的list 集合
        List<int> tempList = GetRewardList();

        // Random.Range with int arguments excludes the upper bound, so this picks a list position
        // from 0 to Count - 1, and the next line turns that position into the item index itself.
        // The ownership loop has just written 0 for indices 5 to 14, so all ten Reward entries
        // qualify and the list is not empty here.
        int index = UnityEngine.Random.Range(0, tempList.Count);
        index = tempList[index];

        SetIntValue(FirstGetSkin, index);

    }

    // 获取初刚开始时候的 随机物品
    public static List<int> GetRewardList()
    {
        List<int> tempReward = new List<int>();

        // Keeps each Reward index whose brain ownership value reads 0, which includes keys never
        // written since the default is 0. Only the brain category is checked.
        for (int i = 0; i < Reward.Length; i++)
        {
            if (GetInt(Item_Brain + Reward[i], 0) == 0)
            {
                tempReward.Add(Reward[i]);
            }
        }

        return tempReward;


    }

    // 首次游戏选择的类型
    public static int[] Reward = { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };


    #endregion
    // end
}
