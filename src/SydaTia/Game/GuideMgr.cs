/*
 * Three events on the shared event system drive two one-time guides, each remembered as an int
 * flag in PlayerPrefs so it outlasts the session. The start event moves the classic panel's guide
 * object to the sent position first, then opens the mask panel and the clip panel, which is opened
 * around that object with CLIP_RADIUS.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Keeps the finished guides in PlayerPrefs. The classic clear guide masks the screen around
    /// the tip tile until the first tile is cleared; the red packet guide ends on the first bonus
    /// pick.
    /// </summary>
    public class GuideMgr : TMonoSingleton<GuideMgr>
    {
        private const float CLIP_RADIUS = 100f;

        /// <summary>
        /// One handler serves all three events and tells them apart by the key it receives.
        /// </summary>
        public override void OnSingletonInit()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnStartClassicModeClearGuide, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnAddScore, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnBonusItemClicked, HandleEvent);
        }

        public bool IsGuideFinish(int guideId)
        {
            // An unset key reads as 0, so a guide that was never finished reports false.
            return PlayerPrefs.GetInt("guide_finish_" + guideId, 0) == 1;
        }

        private void FinishGuide(GuideID guideId)
        {
            PlayerPrefs.SetInt("guide_finish_" + (int)guideId, 1);
        }

        private void HandleEvent(int key, params object[] args)
        {
            switch ((EventID)key)
            {
                case EventID.OnStartClassicModeClearGuide:
                    var panel = FindObjectOfType<ClassicModeGamePanel>();
                    // With no classic panel open or no position sent, the guide does not start.
                    if (panel == null || args.Length == 0)
                    {
                        return;
                    }
                    panel.SetGuideObjPos((Vector3)args[0]);
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GuideMaskPanel, null);
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.UIClipPanel, null, panel.guideObj, CLIP_RADIUS, panel.guideObj.position);
                    break;
                case EventID.OnAddScore:
                    // The flag check makes the panels close only once; later scores just read the
                    // flag.
                    if (!IsGuideFinish((int)GuideID.ClassicModeClear))
                    {
                        FinishGuide(GuideID.ClassicModeClear);
                        TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.UIClipPanel);
                        TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.GuideMaskPanel);
                    }
                    break;
                case EventID.OnBonusItemClicked:
                    FinishGuide(GuideID.ClassicModeRedpack);
                    break;
            }
        }
    }
}
