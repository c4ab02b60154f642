using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel UIMgr opens and closes. OnUIInit runs once before the first open; OnPanelOpen(args)
    /// and OnOpen run on every open, also when an open panel is opened again; OnClose on close.
    /// Events registered with RegisterEvent and the panels opened with OpenDependPanel end with
    /// the panel's close. A panel needing no behaviour of its own uses this class as it is.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        private int m_SortingOrder;
        private bool m_IsUIInit;
        private bool m_IsOpen;
        private List<KeyValuePair<int, OnEvent>> m_Events = new List<KeyValuePair<int, OnEvent>>();
        private List<AbstractPanel> m_DependPanels = new List<AbstractPanel>();
        private List<AbstractPanel> m_DependOwners = new List<AbstractPanel>();

        /// <summary>
        /// The panel's sorting order; UI effects shown above it use more.
        /// </summary>
        public int maxSortingOrder
        {
            get { return m_SortingOrder; }
        }

        /// <summary>
        /// Nothing to do; panels that have their own Awake call it.
        /// </summary>
        protected void Awake()
        {
        }

        internal void Open(int sortingOrder, object[] args)
        {
            m_SortingOrder = sortingOrder;
            gameObject.SetActive(true);
            if (!m_IsUIInit)
            {
                m_IsUIInit = true;
                OnUIInit();
            }
            m_IsOpen = true;
            OnPanelOpen(args ?? new object[0]);
            OnOpen();
        }

        internal void Close()
        {
            if (!m_IsOpen)
            {
                return;
            }
            m_IsOpen = false;
            for (int i = 0; i < m_Events.Count; i++)
            {
                TSingleton<EventSystem>.S.UnRegister(m_Events[i].Key, m_Events[i].Value);
            }
            m_Events.Clear();
            OnClosing();
            OnClose();
            gameObject.SetActive(false);

            AbstractPanel[] depends = m_DependPanels.ToArray();
            m_DependPanels.Clear();
            for (int i = 0; i < depends.Length; i++)
            {
                depends[i].m_DependOwners.Remove(this);
                if (depends[i] != null && depends[i].m_DependOwners.Count == 0)
                {
                    TMonoSingleton<UIMgr>.S.ClosePanel(depends[i]);
                }
            }
        }

        /// <summary>
        /// The framework's own work on close, before OnClose (which overrides need not pass on).
        /// </summary>
        internal virtual void OnClosing()
        {
        }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        /// <summary>
        /// Opens a panel just below this one that stays open while this one (or another owner) is
        /// open and closes with it.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(uiID, panel =>
            {
                if (!panel.m_DependOwners.Contains(this))
                {
                    panel.m_DependOwners.Add(this);
                    m_DependPanels.Add(panel);
                }
                panel.m_SortingOrder = m_SortingOrder - 1;
                panel.transform.SetSiblingIndex(transform.GetSiblingIndex());
            }, args);
        }

        /// <summary>
        /// Registers with EventSystem until the panel closes.
        /// </summary>
        public void RegisterEvent<T>(T key, OnEvent fun) where T : IConvertible
        {
            int id = key.ToInt32(null);
            m_Events.Add(new KeyValuePair<int, OnEvent>(id, fun));
            TSingleton<EventSystem>.S.Register(id, fun);
        }

        /// <summary>
        /// A sprite from Resources by name (a named blank when the art is missing).
        /// </summary>
        public Sprite FindSprite(string spriteName, bool global = false)
        {
            return Resources.Load<Sprite>(spriteName);
        }

        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NONE;
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }
    }
}
