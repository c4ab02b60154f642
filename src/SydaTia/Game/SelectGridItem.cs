/*
 * Colour picker shown over one classic tile: Show stores the tile and opens the picker, and a
 * colour press gives the tile the sprite of the prefab of that colour, takes one change prop and
 * hides the picker.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Colour picker of the change prop: button i turns the tile into GridItemType i + 1, spends one
    /// change prop and ends the change mode.
    /// </summary>
    public class SelectGridItem : MonoBehaviour
    {
        [SerializeField] private Button[] m_ColorBtns;

        private ClassicGridItem m_Item;

        private void Awake()
        {
            for (int i = 0; i < m_ColorBtns.Length; i++)
            {
                // Made inside the loop so each listener keeps its own colour; button 0 gives Blue
                // and button 4 Yellow.
                var type = (GridItemType)(i + 1);
                m_ColorBtns[i].onClick.AddListener(() => OnColorPicked(type));
            }
        }

        public void Show(ClassicGridItem item)
        {
            m_Item = item;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnColorPicked(GridItemType type)
        {
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
            // Every prefab of the picked colour is applied in list order, so the tile ends with
            // the sprite of the last match.
            foreach (var go in TMonoSingleton<ClassicModeMgr>.S.GetItemPrefabList())
            {
                if (go.GetComponent<ClassicGridItem>().itemType == type)
                {
                    m_Item.ChangeType(type, go.GetComponent<SpriteRenderer>().sprite);
                }
            }
            TSingleton<GameDataMgr>.S.GetClassicModeData().AddClickToChangePropCount(-1);
            TMonoSingleton<ClassicModeMgr>.S.IsUsingClickToChangeProp = false;
            Hide();
        }
    }
}
