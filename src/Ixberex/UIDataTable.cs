using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Registered panels: id (int value of any enum) to prefab path under Resources.
    /// </summary>
    public static class UIDataTable
    {
        public class PanelData
        {
            public int id;
            public Type panelType;
            public string prefabPath;
            public bool isABMode;
        }

        private static Dictionary<int, PanelData> s_Panels = new Dictionary<int, PanelData>();
        private static bool s_IsABMode;

        /// <summary>
        /// AB mode is only recorded on the panels added after it: there are no asset bundles,
        /// every prefab loads from Resources.
        /// </summary>
        public static void SetABMode(bool isABMode)
        {
            s_IsABMode = isABMode;
        }

        /// <summary>
        /// panelType, when given, is added to a prefab that has no panel component. Every panel is
        /// kept after its first open, so cache changes nothing.
        /// </summary>
        public static void AddPanelData<T>(T uiID, Type panelType, string prefabPath, bool cache = true) where T : IConvertible
        {
            PanelData data = new PanelData();
            data.id = uiID.ToInt32(null);
            data.panelType = panelType;
            data.prefabPath = prefabPath;
            data.isABMode = s_IsABMode;
            s_Panels[data.id] = data;
        }

        public static PanelData Get(int uiID)
        {
            PanelData data;
            s_Panels.TryGetValue(uiID, out data);
            return data;
        }
    }
}
