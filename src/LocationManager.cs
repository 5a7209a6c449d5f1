/*
 * Loads localized UI sprites and skin sprite lists from Resources. Awake reads the device's system
 * language and picks a folder under mutilanguage/, falling back to English for any language not
 * listed. LoadAllSprite then assigns each sprite to a public field by a substring of its name.
 * Start loads four skin folders and sorts their sprites into BackList, BrainList, ProtectorList
 * and BgIconList, again by name substring, so those lists stay empty until this object's Start has
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LocationManager : MonoBehaviour
{
    private SystemLanguage m_Language;

    /// <summary>
    /// This is the root folder under Resources. Each language method appends its own subfolder with
    /// a trailing slash, giving paths such as "mutilanguage/French/".
    /// </summary>
    private const string m_LanguageURL = "mutilanguage/";
    
    //分数纹理
    public Sprite TaptoPlay;
    public Sprite m_RemoveAD;
    public Sprite MainUIBest;
    public Sprite Best_02;
    public Sprite Logo;
    public Sprite NewItem;
    public Sprite Over;
    public Sprite ShopCancel;
    public Sprite TapToReturn;
    /// <summary>
    /// This field is named Time, so inside this class the bare name Time refers to this Sprite, not
    /// UnityEngine.Time.
    /// </summary>
    public Sprite Time;
    public Sprite m_BuyRAD;
    public Sprite m_RestartSp;


    // brain Skin
    public List<Sprite> BrainList = new List<Sprite>();
    public List<Sprite> ProtectorList = new List<Sprite>();

    public List<Sprite> BackList = new List<Sprite>();

    // 字体
    public Font m_Arial;
    public Font m_Arts;


    // Bg Icon
    public List<Sprite> BgIconList = new List<Sprite>();

   
    private void Awake()
    {
        // The language is read once, when the component wakes, and the sprites are not reloaded if
        // it changes later.
        m_Language = Application.systemLanguage;
        SetLanguage(m_Language);

     
    }


    // Use this for initialization
    void Start()
    {
        LoadSkinInfo("BackBgSkin/");
        LoadSkinInfo("BrainSkin/");
        LoadSkinInfo("ProtectorSkin/");
        LoadSkinInfo("BgIcon/");

    }



    private void SetLanguage(SystemLanguage language)
    {
        switch (language)
        {
            // Both Chinese and ChineseSimplified load the Chinese/ folder.
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                ChineseSimplified();
                break;
            case SystemLanguage.English:
                English();
                break;
            case SystemLanguage.ChineseTraditional:
                ChineseTraditionl();
                break;
            case SystemLanguage.French:
                French();
                break;
            case SystemLanguage.German:
                German();
                break;
            case SystemLanguage.Japanese:
                Japanese();
                break;
            case SystemLanguage.Korean:
                Korean();
                break;
            case SystemLanguage.Portuguese:
                Portuguese();
                break;
            case SystemLanguage.Russian:
                Russian();
                break;
            case SystemLanguage.Spanish:
                Spanish();
                break;
            case SystemLanguage.Ukrainian:
                Ukrainian();
                break;
            // Any other value, including SystemLanguage.Unknown, loads the English/ folder.
            default:
                English();
                break;
        }
    }

    // 乌克兰
    private void Ukrainian()
    {
        string url = m_LanguageURL + "Ukrainian/";
        LoadAllSprite(url);

    }

    // 西班牙
    private void Spanish()
    {
        string url = m_LanguageURL + "Spanish/";
        LoadAllSprite(url);
    }

    // 俄罗斯
    private void Russian()
    {
        string url = m_LanguageURL + "Russian/";
        LoadAllSprite(url);
      
    }
    //葡萄牙
    private void Portuguese()
    {
        string url = m_LanguageURL + "Portuguese/";
        LoadAllSprite(url);
    }
    // 韩国
    private void Korean()
    {
        string url = m_LanguageURL + "Korean/";
        LoadAllSprite(url);
    }
    // 日本
    private void Japanese()
    {
        string url = m_LanguageURL + "Japanese/";
        LoadAllSprite(url);
    }

    // 德国
    private void German()
    {
        string url = m_LanguageURL + "German/";
        LoadAllSprite(url);
    }
    // 法国
    private void French()
    {
        string url = m_LanguageURL + "French/";
        LoadAllSprite(url);
    }
    // 中国
    private void Chinese()
    {
        string url = m_LanguageURL + "chinese/";
        LoadAllSprite(url);
    }
    // 英语
    private void English()
    {
        string url = m_LanguageURL + "English/";
        LoadAllSprite(url);
    }
    // 简体中文
    private void ChineseSimplified()
    {
        string url = m_LanguageURL + "Chinese/";
        LoadAllSprite(url);
    }
    //繁体中文
    private void ChineseTraditionl()
    {

        string url = m_LanguageURL + "TraditionCN/";
        LoadAllSprite(url);
    }
   
    private void LoadAllSprite(string path)
    {
        // If the folder holds no sprites, the array is empty and no field changes, so each field
        // keeps whatever was assigned in the Inspector.
        Sprite[] allSp = Resources.LoadAll<Sprite>(path);
        for (int i = 0; i < allSp.Length; i++)
        {
            // Branches are tested in order, and each sprite fills at most one field. Contains is
            // case-sensitive, so a name holding two of these patterns goes to the first one
            // listed. If several sprites match one pattern, the last one in the array wins.
            // Sprites matching no pattern are ignored.
            if (allSp[i].name.Contains("Taptoplay"))
            {
                TaptoPlay = allSp[i];
              
            }
            else if (allSp[i].name.Contains("restart_btn"))
            {
                m_RestartSp = allSp[i];
            }
            else if(allSp[i].name.Contains("removead"))
            {
                m_RemoveAD = allSp[i];
            }
            else if (allSp[i].name.Contains("Best1"))
            {
                Best_02 = allSp[i];
            }
            else if (allSp[i].name.Contains("Best2"))
            {
                MainUIBest = allSp[i];
            }
            else if (allSp[i].name.Contains("Logo"))
            {
                Logo = allSp[i];
            }
            else if (allSp[i].name.Contains("Newitem"))
            {
                NewItem = allSp[i];
            }
            else if (allSp[i].name.Contains("Over"))
            {
                Over = allSp[i];
            }

            else if (allSp[i].name.Contains("shop_cancleads_btn"))
            {
                ShopCancel = allSp[i];
            }
            else if (allSp[i].name.Contains("Taptoreturn"))
            {
                TapToReturn = allSp[i];
            }
            else if (allSp[i].name.Contains("Time"))
            {
                // This assigns the Sprite field named Time declared above.
                Time = allSp[i];
            }
            else
            {
               
            }
        }
    }


    private void LoadSkinInfo(string path)
    {
        // The four folders loaded in Start all use the same rules, so the list a sprite joins
        // depends only on its name, not its folder. The order of priority is: "race" to BackList,
        // "shop" to BrainList, any "C" or "c" to ProtectorList, then "BB" to BgIconList. For
        // example, a name such as "BBc" goes to ProtectorList.
        Sprite[] allSp = Resources.LoadAll<Sprite>(path);
        for (int i = 0; i < allSp.Length; i++)
        {
            if (allSp[i].name.Contains("race"))
            {
                if (!BrainList.Contains(allSp[i]))
                {
                    BackList.Add(allSp[i]);
                }
            }
            else if (allSp[i].name.Contains("shop"))
            {
                if (!BrainList.Contains(allSp[i]))
                {
                    BrainList.Add(allSp[i]);
                }
            }

            else if (allSp[i].name.Contains("C") || allSp[i].name.Contains("c"))
            {
                if (!BrainList.Contains(allSp[i]))
                {
                    ProtectorList.Add(allSp[i]);
                }
            }
            else if(allSp[i].name.Contains("BB"))
            {
                if (!BgIconList.Contains(allSp[i]))
                {
                    BgIconList.Add(allSp[i]);
                }
            }
            else
            {
            }
        }
        // Dropping the local array does not unload the sprites, since the lists still reference
        // them.
        allSp = null;
    }
}
