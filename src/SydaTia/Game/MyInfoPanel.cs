/*
 * Shows the player's credit profile, with balance, portrait, name, user id and invite code all
 * read from the shared CreditLocalData, plus buttons that open the withdraw, invitation and
 * settings panels. OnUIInit wires the buttons and binds the ad view once. Each OnPanelOpen
 * registers the credit and SDK events, then calls the update handlers directly so the labels are
 * filled before any event arrives. The embedded ad is hidden when another panel opens, the panel
 * closes, the player goes offline or the ad is clicked. It is shown again on open and when the
 * settings event comes back.
 */
using UnityEngine;
using Ixberex;

using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace SydaTia.Game
{
    public class MyInfoPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtCredits;
        [SerializeField] private Text m_TxtName;
        [SerializeField] private Text m_TxtUid;
        [SerializeField] private NetImageView m_ImgPortrait;
        [SerializeField] private Image m_ImgPortraitDefualt;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Button m_BtnWithdraw;
        [SerializeField] private Button m_BtnWithdraw1;
        [SerializeField] private Button m_BtnShare;
        [SerializeField] private Button m_BtnSetting;
        [SerializeField] private Text m_TxtInviteCode;
        [SerializeField] private Button m_BtnCopy;
        [SerializeField] private Button m_BtnGetInvite;
        [SerializeField] private AdMixViewView m_AdView;
        /// <summary>
        /// Ad placement name handed to BindAdInterface; it is read only in OnUIInit.
        /// </summary>
        private string m_MixViewName = "PauseMixView";

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnWithdraw.onClick.AddListener(OnClickWithdraw);
            m_BtnWithdraw1.onClick.AddListener(OnClickWithdraw);
            m_BtnBack.onClick.AddListener(OnClickClose);
            m_BtnShare.onClick.AddListener(OnClickShare);
            m_BtnSetting.onClick.AddListener(OnClickSettings);
            m_BtnCopy.onClick.AddListener(OnClickCopy);
            m_BtnGetInvite.onClick.AddListener(OnClickGetInvite);
            m_AdView.BindAdInterface(m_MixViewName);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            // Handlers are registered on every open, and the calls with key 0 below run the same
            // handlers at once, from data already stored.
            RegisterEvent(CreditEventID.OnOfflineBack, OnOfflineBack);
            RegisterEvent(CreditEventID.OnCreditPtUpdate, OnTokenUpdate);
            RegisterEvent(CreditEventID.OnCreditSettingBack, ShowAd);
            RegisterEvent(CreditEventID.OnCreditUserInfoFetched, OnUserInfoUpdate);
            RegisterEvent(SDKEventID.OnMixViewViewClicked, OnAdClick);
            OnTokenUpdate(0);
            OnUserInfoUpdate(0);
            ShowAd(0);
        }

        private void ShowAd(int key, params object[] args)
        {            
            // The ad is anchored at the view's anchored y, negated and truncated, so a y of -300.5
            // gives an anchor of 300.
            int anchor = (int)(m_AdView.GetComponent<RectTransform>().anchoredPosition.y * -1.0f);
            m_AdView.ShowAd(0, anchor);
        }
        

        protected override void OnClose()
        {
            base.OnClose();
            
        }

        private void OnClickWithdraw()
        {
            AudioMgr.S.PlaySoundShoot();
            m_AdView.HideAd();
            // The ad is hidden before another panel opens; the share, settings and invite handlers
            // follow the same order.
            UIMgr.S.OpenPanel(CreditUI.CreditWithdrawPanel);
 
        }

        private void OnClickClose()
        {
            AudioMgr.S.PlaySoundShoot();
            m_AdView.HideAd();
            CloseSelfPanel();
        }

        private void OnOfflineBack(int key, params object[] args)
        {
            if (m_AdView != null)
            {
                m_AdView.HideAd();
            }
        }

        private void OnTokenUpdate(int key, params object[] args)
        {
            // strPt holds the balance in hundredths, so "123456" shows as ￥1,234.56 with N2
            // grouping; float.Parse throws if strPt is null or not numeric.
            m_TxtCredits.text = string.Format("￥{0:N2}", float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100f);
        }

        private void OnUserInfoUpdate(int key, params object[] args)
        {
            m_ImgPortrait.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
            // The default portrait is visible only while there is no URL to load.
            m_ImgPortraitDefualt.gameObject.SetActive(string.IsNullOrEmpty(m_ImgPortrait.imageUrl));
            // Prefers wxnickname and falls back to nickname; if both are null, formatting a null
            // argument yields an empty string, so Replace below still gets a string.
            string tmpName = string.Format("{0}", string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wxnickname)
                        ? DataClassHandler<CreditLocalData>.data.nickname : DataClassHandler<CreditLocalData>.data.wxnickname);
            Debug.Log("name ==" + tmpName);
            m_TxtName.text = tmpName.Replace("游客", "用户");

            m_TxtUid.text = string.Format("用户id:{0}", DataClassHandler<CreditLocalData>.data.userId);
            // With no invite code the label is hidden entirely instead of showing an empty value.
            if (!string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.inviteCode))
            {
                m_TxtInviteCode.gameObject.SetActive(true);
                m_TxtInviteCode.text = string.Format("邀请码:{0}", DataClassHandler<CreditLocalData>.data.inviteCode);
            }
            else
            {
                m_TxtInviteCode.gameObject.SetActive(false);
            }
        }

        private void OnClickShare()
        {
            AudioMgr.S.PlaySoundShoot();
            m_AdView.HideAd();
            UIMgr.S.OpenPanel(CreditUI.CreditInvitationPanel);
            
        }

        private void OnClickSettings()
        {
            AudioMgr.S.PlaySoundShoot();
            m_AdView.HideAd();
            UIMgr.S.OpenPanel(UIID.CreditSettingPanel);
        }

        private void OnClickCopy()
        {
            AudioMgr.S.PlaySoundShoot();
            // Copies the bare code without the label prefix and, unlike the other buttons, leaves
            // the ad visible.
            UniClipboard.SetText(DataClassHandler<CreditLocalData>.data.inviteCode);
        }

        private void OnClickGetInvite()
        {
            AudioMgr.S.PlaySoundShoot();
            m_AdView.HideAd();
            UIMgr.S.OpenPanel(CreditUI.CreditGetInvitationPanel);
        }
        /// <summary>
        /// The back key takes the same close path, ad hiding included.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClose();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        
        void OnAdClick(int key, params object[] param)
        {
            if (m_AdView != null)
            {
                m_AdView.HideAd();
            }
        }
    }


}
