/*
 * Runs a prize pop-up in a fixed sequence. On open, the show image scales in over 0.2 s. When that
 * finishes, every coin item except the last gets a small random reward at a random height, and the
 * last coin gets a larger fixed reward near the bottom. The image then scales back out after a
 * delay. A mix-view click event is forwarded to one coin's click handler, a closed-prop event
 * closes the panel, and closing hides every coin.
 */
using System;
using DG.Tweening;
using TableConfig;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditPopPrizePanel : AbstractPanel
    {
        [SerializeField] private Image m_ImgShow;
        [SerializeField] private CreditPopPrizeItemBase[] m_Coins;
        /// <summary>
        /// Index into m_Coins used by the click forwarder; it is set only here, so the fifth coin
        /// is the one clicked.
        /// </summary>
        private int m_PopCount = 5;

        protected override void OnUIInit()
        {
        }

        protected override void OnPanelOpen(params object[] args)
        {
            this.RegisterEvent((int) SDKEventID.OnMixViewViewClicked, OnMixViewViewClicked);
            this.RegisterEvent((int)CreditEventID.OnCreditGetPropClosed, OnGetPropClosed);
            // Killing tweens on the transform first stops a scale-out still pending from an
            // earlier open, so it cannot shrink the image after this scale-in starts.
            DOTween.Kill(m_ImgShow.transform);
            m_ImgShow.transform.localScale = Vector3.zero;
            m_ImgShow.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
            {
                for (int i = 0; i < m_Coins.Length; i++)
                {
                    // Every coin except the last takes this branch; the last coin gets the fixed
                    // 150 base amount instead.
                    if (i < m_Coins.Length - 1)
                    {
                        // The base amount is ten times the RandomHelper.Range(1, 4) result, then
                        // passed through GetStagedRewardAmount before being shown.
                        int amount = RandomHelper.Range(1, 4) * 10;
                        m_Coins[i].Show(CreditUtils.GetStagedRewardAmount(amount));
                        // Keeps the coin's own x and picks a new random y between -500 and -50.
                        m_Coins[i].GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(m_Coins[i].rectTransform().anchoredPosition.x, RandomHelper.Range(-500f, -50f));
                    }
                    else
                    {
                        m_Coins[i].Show(CreditUtils.GetStagedRewardAmount(150));
                        // The last coin goes low at y -680, with a random x between -200 and 200.
                        m_Coins[i].rectTransform().anchoredPosition = new Vector3(RandomHelper.Range(-200f,200f), -680f);
                    }
                }

                // The scale-out waits 2.3 s after the coins are laid out and takes 0.2 s, so the
                // image is gone about 2.5 s after the scale-in ends.
                m_ImgShow.transform.DOScale(Vector3.zero, 0.2f).SetDelay(2.3f);
            });
        }

        protected override void OnClose()
        {
            base.OnClose();
            for (int i = 0; i < m_Coins.Length; i++)
            {
                m_Coins[i].Hide();
            }
        }

        private void OnMixViewViewClicked(int key, params object[] args)
        {
            m_Coins[m_PopCount - 1].OnClickCoin();
        }

        private void OnGetPropClosed(int key, params object[] args)
        {
            CloseSelfPanel();
        }

        /// <summary>
        /// Converts a y offset to screen pixels. On screens more than twice as tall as they are
        /// wide, it first subtracts the panel root's top offset, then scales by screen width over
        /// the canvas reference width and truncates. Example: y 100, screen width 1080, reference
        /// width 720 gives 150.
        /// </summary>
        private float AppropDifferScreenY(float y)
        {
            if ((float) Screen.height / Screen.width > 2f)
            {
                var contenRect = TMonoSingleton<UIMgr>.S.uiRoot.panelRoot.GetComponent<RectTransform>();
                y -= (int) contenRect.offsetMax.y;
            }

            var canvaScaler = TMonoSingleton<UIMgr>.S.uiRoot.rootCanvas.GetComponent<CanvasScaler>();
            var yRatio = (float) Screen.width / canvaScaler.referenceResolution.x;
            return (int) (y * yRatio);
        }
    }
}
