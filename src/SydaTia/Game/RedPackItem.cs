using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class RedPackItem : MonoBehaviour
    {
        [SerializeField] private Button m_BtnClick;
        [SerializeField]
        private RedPacRainPanel m_Panel;
        int score = 1;
        bool recycled = false;

        private void OnAwake()
        {

        }

        private void Awake()
        {
            OnAwake();
        }

        void Start()
        {
            m_BtnClick.onClick.AddListener(()=> {
                // Taps after the game ends do nothing.
                if( m_Panel.GameOver )
                {
                    return;
                }
                // score is red + 1, so a red pack (red 0) sends 1 and red 1 sends 2.
                TSingleton<EventSystem>.S.Send(EventID.OnRainItemClick, score);
                var effName = "yellow-1";

                // The effect is sorted one above the panel's highest order so it draws on top.
                TSingleton<EffectMgr>.S.ShowUIEffectInPanel(effName, transform.position, 2f, m_Panel.transform, m_Panel.maxSortingOrder + 1);

                m_Panel.RecycleItem(gameObject);
                this.recycled = true;
                // Killing the fall tween stops its OnComplete from recycling the item again.
                transform.DOKill();
                TMonoSingleton<AudioMgr>.S.PlaySound("clickred");

            });

        }

        public void Born(Vector3 pos, int red = 0)
        {
            // Items are reused after recycling, so the flag is reset.
            recycled = false;
            score = red + 1;
            GetComponent<Image>().sprite = m_Panel.FindSprite("RedGame_" + (red == 0 ? "Red" : "Yellow"));
            transform.localPosition = pos;
            transform.DOKill();
            // Falls 1500 units; red 1 takes 2–3 s, otherwise 3–4 s.
            transform.
                DOLocalMoveY(pos.y - 1500f, 
                red == 1 ? RandomHelper.Range(2f, 3f) : RandomHelper.Range(3f, 4f)).
                SetEase(Ease.OutSine).
                OnComplete(() =>
            {
                if (!recycled)
                {
                    m_Panel.RecycleItem(gameObject);
                    recycled = true;
                }
            });

           
        }

    }
}
