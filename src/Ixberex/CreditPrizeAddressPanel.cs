/*
 * Lets the player edit prize delivery details (name, phone, address and a comment), which are
 * stored in PlayerPrefs. Opening the panel fills the four fields from the stored values. Confirm
 * writes all four back and closes the panel. Back, or the device back key, closes without saving.
 * Both buttons play the default button sound first.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditPrizeAddressPanel : AbstractPanel
    {
        [SerializeField] private InputField m_InputName;
        [SerializeField] private InputField m_InputPhoneNum;
        [SerializeField] private InputField m_InputAddr;
        [SerializeField] private InputField m_InputComment;
        [SerializeField] private Button m_BtnConfirm;
        [SerializeField] private Button m_BtnBack;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnConfirm.onClick.AddListener(OnClickConfirm);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel((int) EngineUI.MaskPanel);
            // An empty string is the default, so the fields start blank until something has been
            // confirmed once.
            m_InputName.text = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_NAME, "");
            m_InputPhoneNum.text = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_PHONE, "");
            m_InputAddr.text = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_ADDR, "");
            m_InputComment.text = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_COMMENT, "");
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickConfirm()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            // Text is stored as entered, so a field left empty overwrites any earlier saved value
            // with an empty string.
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_NAME, m_InputName.text);
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_PHONE, m_InputPhoneNum.text);
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_ADDR, m_InputAddr.text);
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_COMMENT, m_InputComment.text);
            CloseSelfPanel();
        }

        private void OnClickBack()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            CloseSelfPanel();
        }

        /// <summary>
        /// The device back key takes the same path as the back button, so nothing is saved.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
