/*
 * A falling, clickable item in the red-pack rain panel, meant to be reused. Born resets it, picks
 * a sprite by kind and tweens it downward. A click before game over sends its score, shows an
 * effect, plays a sound and hands the object back to the panel. The recycled flag keeps the end of
 * the fall from recycling an item that was already clicked.
 */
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
        /// <summary>
        /// Stays 1 until Born sets it from the kind.
        /// </summary>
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
            // Added once in Start, so one listener serves every reuse of the object.
            m_BtnClick.onClick.AddListener(()=> {
                // After game over, clicks are ignored and the item keeps falling.
                if( m_Panel.GameOver )
                {
                    return;
                }
                // score is kind + 1, so a red pack (kind 0) sends 1 and kind 1 sends 2.
                TSingleton<EventSystem>.S.Send(EventID.OnRainItemClick, score);

                // One above the panel's highest sorting order, so the effect draws over it.
                TSingleton<EffectMgr>.S.ShowUIEffectInPanel("yellow-1", transform.position, 2f, m_Panel.transform, m_Panel.maxSortingOrder + 1);

                m_Panel.RecycleItem(gameObject);
                this.recycled = true;
                // Stopping the fall means its completion callback never runs for a clicked item.
                transform.DOKill();
                TMonoSingleton<AudioMgr>.S.PlaySound("clickred");

            });

        }

        public void Born(Vector3 pos, int kind = 0)
        {
            // Cleared for each reuse so the new fall can recycle the item.
            recycled = false;
            score = kind + 1;
            // Kind 0 gives "RedGame_Red", and any other kind gives "RedGame_Yellow".
            GetComponent<Image>().sprite = m_Panel.FindSprite("RedGame_" + (kind == 0 ? "Red" : "Yellow"));
            transform.localPosition = pos;
            // Clears a tween left over from an earlier use before the new fall starts.
            transform.DOKill();
            // Falls 1500 units; kind 1 takes 2–3 s, otherwise 3–4 s.
            transform.
                DOLocalMoveY(pos.y - 1500f, 
                kind == 1 ? RandomHelper.Range(2f, 3f) : RandomHelper.Range(3f, 4f)).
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
