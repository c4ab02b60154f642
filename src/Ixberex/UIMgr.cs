/*
 * Keeps one panel per int id in m_Panels and creates it on demand from its UIDataTable entry. Each
 * open passes a sorting order 10 above the previous one, so the panel opened last draws over the
 * rest. OnSingletonInit must build the camera, canvas and panel parent before any open, since
 * CreatePanel instantiates under uiRoot.panelRoot. Closing only calls the panel's Close, and
 * m_Panels keeps the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Opens panels by id (the int value of UIID, CreditUI, EngineUI ...). There is one instance per
    /// id: the first open loads the prefab registered in UIDataTable and instantiates it under
    /// uiRoot.panelRoot; opening an open panel brings it to the top and opens it again. A closed
    /// panel is hidden and kept for its next open.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private UIRoot m_UIRoot;
        private Dictionary<int, AbstractPanel> m_Panels = new Dictionary<int, AbstractPanel>();
        /// <summary>
        /// Grows by 10 on each open and is never lowered in this class.
        /// </summary>
        private int m_SortingOrder;

        public UIRoot uiRoot
        {
            get { return m_UIRoot; }
        }

        public override void OnSingletonInit()
        {
            m_UIRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
            m_UIRoot.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            m_UIRoot.uiCamera.transform.SetParent(m_UIRoot.transform);
            m_UIRoot.rootCanvas = new GameObject("Canvas").AddComponent<Canvas>();
            m_UIRoot.rootCanvas.transform.SetParent(m_UIRoot.transform);
            m_UIRoot.rootCanvas.gameObject.AddComponent<CanvasScaler>();
            m_UIRoot.panelRoot = new GameObject("PanelRoot").transform;
            m_UIRoot.panelRoot.SetParent(m_UIRoot.rootCanvas.transform);
            // Registered here so the mask panel exists without any game registration.
            UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "EngineUI/MaskPanel", true);
        }

        public void OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            Open(uiID.ToInt32(null), null, args);
        }

        public void OpenPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args) where T : IConvertible
        {
            Open(uiID.ToInt32(null), listener, args);
        }

        /// <summary>
        /// Opens the panel above every other; listener gets the panel once it is open.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            // Takes the same path as OpenPanel, since every open already becomes the last sibling
            // with the highest order.
            Open(uiID.ToInt32(null), listener, args);
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            // The null test also catches a panel Unity has destroyed, whose reference compares
            // equal to null.
            if (m_Panels.TryGetValue(uiID.ToInt32(null), out panel) && panel != null)
            {
                ClosePanel(panel);
            }
        }

        public void ClosePanel(AbstractPanel panel)
        {
            if (panel != null)
            {
                panel.Close();
            }
        }

        private void Open(int uiID, Action<AbstractPanel> listener, object[] args)
        {
            AbstractPanel panel;
            // A destroyed panel left in the map is created again from its prefab.
            if (!m_Panels.TryGetValue(uiID, out panel) || panel == null)
            {
                panel = CreatePanel(uiID);
                if (panel == null)
                {
                    // For an unregistered id or a missing prefab, nothing opens and the listener
                    // is not called; CreatePanel has already logged it.
                    return;
                }
                m_Panels[uiID] = panel;
            }
            panel.transform.SetAsLastSibling();
            m_SortingOrder += 10;
            // For example, the first open passes 10 and a second panel 20; reopening the first
            // passes 30 and puts it above the second.
            panel.Open(m_SortingOrder, args);
            if (listener != null)
            {
                listener(panel);
            }
        }

        private AbstractPanel CreatePanel(int uiID)
        {
            UIDataTable.PanelData data = UIDataTable.Get(uiID);
            // data is null when the id was never added to UIDataTable.
            GameObject prefab = data == null ? null : Resources.Load<GameObject>(data.prefabPath);
            if (prefab == null)
            {
                Log.e("Panel {0} not registered or its prefab is missing", uiID);
                return null;
            }
            GameObject go = Instantiate(prefab, m_UIRoot.panelRoot);
            // Drops the "(Clone)" suffix that Instantiate adds.
            go.name = prefab.name;
            AbstractPanel panel = go.GetComponent<AbstractPanel>();
            if (panel == null)
            {
                // A prefab without the component gets the registered panelType, or plain
                // AbstractPanel when none was given.
                panel = (AbstractPanel)go.AddComponent(data.panelType ?? typeof(AbstractPanel));
            }
            return panel;
        }
    }
}
