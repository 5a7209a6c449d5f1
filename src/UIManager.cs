using System.Collections.Generic;
using UnityEngine;

namespace SimpleUIFrame
{
    /// <summary>
    /// Sits on the canvas and keeps the open panels on a stack. Each panel is made on first use
    /// from the prefab at Resources "UIPanel/" + its type, under this transform, and kept after.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        private Stack<BasePanel> m_PanelStack = new Stack<BasePanel>();
        private Dictionary<UIPanelType, BasePanel> m_PanelDict = new Dictionary<UIPanelType, BasePanel>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Pauses the top panel, then enters the new one and puts it on top.
        /// </summary>
        public void PushPanel(UIPanelType type)
        {
            if (m_PanelStack.Count > 0)
            {
                m_PanelStack.Peek().OnPause();
            }
            BasePanel panel = GetPanel(type);
            panel.OnEnter();
            m_PanelStack.Push(panel);
        }

        /// <summary>
        /// Exits the top panel and resumes the one under it.
        /// </summary>
        public void PopPanel()
        {
            if (m_PanelStack.Count <= 0)
            {
                return;
            }
            m_PanelStack.Pop().OnExit();
            if (m_PanelStack.Count > 0)
            {
                m_PanelStack.Peek().OnResume();
            }
        }

        private BasePanel GetPanel(UIPanelType type)
        {
            BasePanel panel;
            if (!m_PanelDict.TryGetValue(type, out panel))
            {
                GameObject prefab = Resources.Load<GameObject>("UIPanel/" + type);
                panel = Instantiate(prefab, transform).GetComponent<BasePanel>();
                m_PanelDict.Add(type, panel);
            }
            return panel;
        }

        public void SetLevelNum(int level)
        {
            ((InGamePanel)GetPanel(UIPanelType.InGameUI)).SetLevelShow(level);
        }

        public void GetOVerPanel(float time)
        {
            ((GameOverPanel)GetPanel(UIPanelType.Over)).ShowOverInfo(time);
        }

        public MainUIPanel GetMainUIPanel()
        {
            return (MainUIPanel)GetPanel(UIPanelType.MainMenu);
        }

        /// <summary>
        /// Ads were removed: the menu's remove-ads button stops taking clicks.
        /// </summary>
        public void BuyADSuccessCallBack()
        {
            GetMainUIPanel().CloseADBtnClick();
        }

        public void UpdateMainUIItemTimes()
        {
            GetMainUIPanel().AddWatchItemTimes();
        }

        public void UpdateShopUIItemTimes()
        {
            ((ShopUIPanel)GetPanel(UIPanelType.Shop)).AddWatchAdTimes();
        }
    }
}
