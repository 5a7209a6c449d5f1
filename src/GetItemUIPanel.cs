/*
 * A popup that shows one acquired item's icon, chosen from LocationCtrl's sprite lists by item
 * type and index. SetImageInfo keeps the dictionary it is given. When the close button is clicked,
 * the popup hides, passes that dictionary to NewGameCtrl.CreateGetItemPanel and destroys its
 * GameObject half a second later.
 */
using System.Collections.Generic;
using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;

public class GetItemUIPanel : MonoBehaviour
{
    public Image ItemImg;
    public Button ClosePanel;
    public Image TitleImg;
    public Image ReturnToImg;

    // Use this for initialization
    void Start()
    {
        TitleImg.sprite = NewGameCtrl.Instance.LocationCtrl.NewItem;
        TitleImg.SetNativeSize();
        ReturnToImg.sprite = NewGameCtrl.Instance.LocationCtrl.TapToReturn;
        ReturnToImg.SetNativeSize();
        ClosePanel.onClick.AddListener(ClosePanelFunc);
    }

    private Dictionary<string, ItemType> m_NeedCreateDict = new Dictionary<string, ItemType>();

    public void SetImageInfo(ItemType type, int index, Dictionary<string, ItemType> dict = null)
    {
        // Clears whichever dictionary was stored by the previous call, then stores the reference
        // to dict itself, which may be null.
        m_NeedCreateDict.Clear();
        m_NeedCreateDict = dict;
        switch (type)
        {
            case ItemType.Brain:
                // An index at or beyond the list's end leaves the previous sprite in place. For
                // example, index 3 with three brain sprites changes nothing.
                if (index < NewGameCtrl.Instance.LocationCtrl.BrainList.Count)
                {
                    ItemImg.sprite = NewGameCtrl.Instance.LocationCtrl.BrainList[index];
                }
                break;
            case ItemType.Protector:
                if (index < NewGameCtrl.Instance.LocationCtrl.ProtectorList.Count)
                {
                    ItemImg.sprite = NewGameCtrl.Instance.LocationCtrl.ProtectorList[index];
                }
                break;
            case ItemType.Bg:
                if (index < NewGameCtrl.Instance.LocationCtrl.BgIconList.Count)
                {
                    ItemImg.sprite = NewGameCtrl.Instance.LocationCtrl.BgIconList[index];
                }
                break;
            default:
                Debug.LogError("设置获取道具出错 : " + type + " Index: " + index);
                break;
        }

        // Resizes to whichever sprite is now set, whether new or kept from before.
        ItemImg.SetNativeSize();
    }

    public void ClosePanelFunc()
    {
        gameObject.SetActive(false);
        // The stored dictionary goes back to NewGameCtrl first; Destroy with a 0.5 delay removes
        // the hidden object afterwards.
        NewGameCtrl.Instance.CreateGetItemPanel(m_NeedCreateDict);
        Destroy(gameObject, 0.5f);
    }
}
