/*
 * Drives the in-game HUD for classic mode: score, level target, prop counters, power red pack,
 * credit balance and wheel button, and the one-shot guide hints. OnUIInit builds object pools and
 * wires every button once; OnPanelOpen then subscribes to the shared EventSystem and fills the UI,
 * and OnClose unsubscribes, so the two subscription lists must stay mirror images. Almost all
 * later updates arrive as events routed through HandleEvent, which reads the current values back
 * from GameDataMgr's classic mode data rather than from event payloads. World-space positions from
 * the board are turned into panel-local positions through Camera.main to get a screen point, then
 * through the UI camera against this panel's RectTransform.
 */
using HedgehogTeam.EasyTouch;
using Ixberex;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// HUD panel for classic mode. It implements IInputObserver, but every gesture callback is
    /// empty, so it takes no action on touches.
    /// </summary>
    public class ClassicModeGamePanel : AbstractPanel, IInputObserver
    {
        [SerializeField] Text m_LevelText;
        [SerializeField] Text m_ScoreText;
        [SerializeField] Text m_TargetScoreText;
        [SerializeField] Text m_LevelCompleteText;
        [SerializeField] Image m_ScoreProgressBar;
        [SerializeField] Button m_PauseBtn;
        [SerializeField] Button m_ClaimBtn;
        [SerializeField] GameObject m_ScoreItemPrefab;
        [SerializeField] SkeletonAnimation m_Spine;
        [SerializeField] GameObject m_ClickSpinePrefab;
        [SerializeField] SelectGridItem m_SelectGridItem;
        [SerializeField] Button m_RefreshItemBtn;
        [SerializeField] Button m_ClickClearItemBtn;
        [SerializeField] Button m_ClickChangeColorBtn;
        [SerializeField] Button m_ActBtn;
        [SerializeField] Text m_RefreshPropText;
        [SerializeField] Text m_ClickClearPropText;
        [SerializeField] Text m_ClickChangeText;
        [SerializeField] GameObject m_RefreshAdd;
        [SerializeField] GameObject m_ClickClearPropAdd;
        [SerializeField] GameObject m_ClickChangeAdd;
        //Guide
        [SerializeField] GameObject m_GuideHand;
        [SerializeField] Transform m_GuideObj;
        //Redpack
        [SerializeField]Button m_RedPackBtn;
        [SerializeField] Image m_RedpackPowerProgress;
        [SerializeField] CanvasGroup m_RedpackTips;
        [SerializeField] SkeletonGraphic m_RedpackSpine;
        [SerializeField] CanvasGroup m_RedpackProgressTransform;
        //Credit
        [SerializeField] Button m_InfoBtn;
        [SerializeField] Image m_PortraitImageDefault;
        [SerializeField] Text m_NameText;
        [SerializeField] NetImageView m_PortraitImage;
        [SerializeField] Text m_BonusValueText;
        [SerializeField] CanvasGroup m_LevelFinishGroup;
        [SerializeField] GameObject m_GoMaskTip;
        [SerializeField] Text m_TxtTipInfo;
        /// <summary>
        /// This panel's own RectTransform. It is the parent and reference rectangle for every
        /// world-to-UI conversion and for pooled score items.
        /// </summary>
        RectTransform m_Rt;
        /// <summary>
        /// World-space position of the score label, captured once at init. Each flying score item
        /// moves here.
        /// </summary>
        Vector3 m_ScoreTextPos;
        /// <summary>
        /// Camera of the UIRoot. RectTransformUtility needs it to map screen points into the
        /// panel's local space.
        /// </summary>
        Camera m_UICamera;
        /// <summary>
        /// Red pack power as a fraction of the full amount, clamped to at most 1.
        /// </summary>
        float m_RedpackProgress;
        /// <summary>
        /// True while the red pack is shown as full. It makes the full and not-full visual switch
        /// happen only on a crossing, and the red pack button only acts when it is set.
        /// </summary>
        bool m_PowerRedpackFull;
        /// <summary>
        /// Guards the "great" animation so it plays once per level. It is cleared on restart and on
        /// next level.
        /// </summary>
        bool m_IsLevelCompleteSpineShowed = false;

        /// <summary>
        /// One-time setup. Registers object pools keyed by prefab name, so Allocate calls must use
        /// the same names, and attaches all button listeners.
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Rt = GetComponent<RectTransform>();
            m_ScoreTextPos = m_ScoreText.GetComponent<RectTransform>().position;
            // Finds the UIRoot in the scene. Init needs one present, or this line fails.
            m_UICamera = GameObject.FindObjectOfType<UIRoot>().uiCamera;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool(m_ScoreItemPrefab.name, m_ScoreItemPrefab, 30, 20);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool(m_ClickSpinePrefab.name, m_ClickSpinePrefab, 4, 4);
            // The same skeleton serves both the cheer and the level-complete animations, so it
            // starts hidden and each play hides it again when done.
            m_Spine.gameObject.SetActive(false);
            m_PauseBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.Pause);
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
            });
            m_ClaimBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GiftBoard);
            });
            // Refresh prop: with stock left, it reshuffles through ClassicModeMgr, spends one and
            // redraws the counters. With none left, it opens the out-of-props cover with index 0.
            // The clear and change buttons use 1 and 2.
            m_RefreshItemBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                if(TSingleton<GameDataMgr>.S.GetClassicModeData().refreshPropCount > 0)
                {
                    TMonoSingleton<ClassicModeMgr>.S.RefreshItem();
                    TSingleton<GameDataMgr>.S.GetClassicModeData().AddRefreshPropCount(-1);
                    SetPropCount();
                }
                else
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.NoMorePropCover,0);
                }                
            });
            // The clear prop is spent as soon as the button is pressed. The mask prompt then asks
            // for a target, and OnStarItemClick hides it again.
            m_ClickClearItemBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                if(TSingleton<GameDataMgr>.S.GetClassicModeData().clickClearPropCount>0)
                {
                    ShowMaskTips(true, true);
                    TMonoSingleton<ClassicModeMgr>.S.ClickClear();
                    TSingleton<GameDataMgr>.S.GetClassicModeData().AddClickClearPropCount(-1);
                    SetPropCount();
                }
                else
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.NoMorePropCover, 1);
                }                
            });
            m_ClickChangeColorBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                if(TSingleton<GameDataMgr>.S.GetClassicModeData().clickToChangePropCount > 0)
                {
                    ShowMaskTips(true, false);
                    TMonoSingleton<ClassicModeMgr>.S.ClickToChange();
                }
                else
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.NoMorePropCover, 2);
                }                
            });
            m_InfoBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.MyInfoPanel);
            });
            m_ActBtn.onClick.AddListener(() =>
            {
                m_GuideHand.SetActive(false);
                TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditWheelPanel);
            });
            // Every press is counted for stats. The reward panel opens only when the power bar is
            // full, and the stored power is then reset. The bar redraws on the next
            // OnAddRedPackPower event, so m_PowerRedpackFull stays set until then.
            m_RedPackBtn.onClick.AddListener(() =>
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddPowerRedpackClickCount();
                if (m_PowerRedpackFull)
                {
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GetRedPackPanel, null, RedpackType.powerRedPack);
                    TSingleton<GameDataMgr>.S.GetClassicModeData().ResetRedpackPower();
                }
            });
            
        }
            
        /// <summary>
        /// Subscriptions made on open. Most ids share HandleEvent. The two credit events go to
        /// UpdatePt and OnUserInfoUpdate. Any id added here needs a matching line in
        /// UnregisterEvent.
        /// </summary>
        void RegisterEvent()
        {
            TSingleton<EventSystem>.S.Register((int)EventID.OnAddScore, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnSpawnScoreItem, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnShowCheerSpine, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnClassicModeGameRestart, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnClassicModeNextLevel, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnClassicModeLevelFinish, HandleEvent);
            TSingleton<EventSystem>.S.Register<CreditEventID>(CreditEventID.OnCreditPtUpdate, UpdatePt);
            TSingleton<EventSystem>.S.Register((int)EventID.OnChangePropItemTapped, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnClassicModeRefreshPropCount, HandleEvent);
            TSingleton<EventSystem>.S.Register<CreditEventID>(CreditEventID.OnCreditUserInfoFetched, OnUserInfoUpdate);
            TSingleton<EventSystem>.S.Register((int)EventID.OnStartClassicModeClearGuide, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnStartClassicModeGameRedpackGuide, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnStarItemClick, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnWheelTaskUpdate, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnAddDrawTimes, HandleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnAddRedPackPower, HandleEvent);
            
        }

        /// <summary>
        /// Mirror of RegisterEvent, called from OnClose so a closed panel stops reacting to game
        /// events.
        /// </summary>
        void UnregisterEvent()
        {
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnAddScore, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnSpawnScoreItem, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnShowCheerSpine, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnClassicModeGameRestart, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnClassicModeNextLevel, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnClassicModeLevelFinish, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister<CreditEventID>(CreditEventID.OnCreditPtUpdate, UpdatePt);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnChangePropItemTapped, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnClassicModeRefreshPropCount, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister<CreditEventID>(CreditEventID.OnCreditUserInfoFetched, OnUserInfoUpdate);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnStartClassicModeClearGuide, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnStartClassicModeGameRedpackGuide, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnStarItemClick, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnWheelTaskUpdate, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnAddDrawTimes, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnAddRedPackPower, HandleEvent);
        }

        /// <summary>
        /// Shows or hides the "pick a star" overlay. The second argument chooses the prompt: the
        /// clear prop when true, the colour-change prop when false. Because it defaults to false, a
        /// call that hides the overlay also resets the text to the colour-change prompt.
        /// </summary>
        void ShowMaskTips(bool show , bool clear = false)
        {
            m_GoMaskTip.SetActive(show);
            m_TxtTipInfo.text = clear? "请点击需要清除的六边星星" : "请选择一个要变化颜色的六边星星";
        }

        /// <summary>
        /// Order matters here. Events are registered before the UI is filled, so changes during
        /// opening are not missed. The wheel button and guide hand start hidden and are only
        /// revealed in the Timer callback.
        /// </summary>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            RegisterEvent();
            SetUI();
            SetBonusValueText();
            RefreshRedpackPowerImg();
            m_SelectGridItem.Hide();
            TSingleton<MusicMgr>.S.PlayBgMusic("classic_mode_bgm");
            // Fills the portrait and name right away from cached credit data. The key argument is
            // ignored.
            OnUserInfoUpdate(0);
            m_ActBtn.gameObject.SetActive(false);
            m_GuideHand.SetActive(false);
            // The wheel button is shown only when the integer value of strPt is strictly greater
            // than the wheel threshold. The guide hand is shown at most once per install: the
            // PlayerPrefs key is set on the first occasion the button is visible, and none of the
            // three places that check it will show the hand again.
            Timer.S.Post2Scale((int i) =>
            {                
                m_ActBtn.gameObject.SetActive(int.Parse(DataClassHandler<CreditLocalData>.data.strPt) > CreditRemoteConfMgr.S.wheelHandler.value);
                if (m_ActBtn.gameObject.activeSelf && !PlayerPrefs.HasKey("firstcanopenact"))
                {
                    PlayerPrefs.SetInt("firstcanopenact", 1);
                    m_GuideHand.SetActive(CheckGuideHand());
                }
            }, 1f);
            // "idle_2" marks that some wheel task can still be claimed today, "idle_1" that none
            // can. The button was just hidden, so its skeleton is looked up among inactive objects.
            m_ActBtn.GetComponentInChildren<SkeletonGraphic>(true).AnimationState.SetAnimation(0, CheckWheelTask()?"idle_2":"idle_1",true);
        }

        /// <summary>
        /// Resets the HUD for the current level. Score text comes from stored data, the progress
        /// bar starts at 0, and the target comes from the level table.
        /// </summary>
        void SetUI()
        {
            SetPropCount();
            m_LevelCompleteText.gameObject.SetActive(false);
            m_ScoreText.text = TSingleton<GameDataMgr>.S.GetClassicModeData().score.ToString();
            m_ScoreProgressBar.fillAmount = 0;
            int level = TSingleton<GameDataMgr>.S.GetClassicModeData().level;
            m_LevelText.text = level.ToString();
            m_TargetScoreText.text = TDClassicModeLevelTable.GetData(level).score.ToString();
            ShowMaskTips(false);
        }

        /// <summary>
        /// For each of the three props, a count of exactly zero shows the "add" marker and blanks
        /// the number. Any other value hides the marker and prints the count.
        /// </summary>
        void SetPropCount()
        {
            if (TSingleton<GameDataMgr>.S.GetClassicModeData().refreshPropCount == 0)
            {
                m_RefreshAdd.SetActive(true);
                m_RefreshPropText.text = "";
            }
            else
            {
                m_RefreshAdd.SetActive(false);
                m_RefreshPropText.text = TSingleton<GameDataMgr>.S.GetClassicModeData().refreshPropCount.ToString();
            }
            if (TSingleton<GameDataMgr>.S.GetClassicModeData().clickClearPropCount == 0)
            {
                m_ClickClearPropAdd.SetActive(true);
                m_ClickClearPropText.text = "";
            }
            else
            {
                m_ClickClearPropAdd.SetActive(false);
                m_ClickClearPropText.text = TSingleton<GameDataMgr>.S.GetClassicModeData().clickClearPropCount.ToString();
            }
            if (TSingleton<GameDataMgr>.S.GetClassicModeData().clickToChangePropCount == 0)
            {
                m_ClickChangeAdd.SetActive(true);
                m_ClickChangeText.text = "";
            }
            else
            {
                m_ClickChangeAdd.SetActive(false);
                m_ClickChangeText.text = TSingleton<GameDataMgr>.S.GetClassicModeData().clickToChangePropCount.ToString();
            }
        }

        /// <summary>
        /// Undoes the event subscriptions made in OnPanelOpen and detaches this panel from
        /// InputMgr's touch observers.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            UnregisterEvent();
            TSingleton<InputMgr>.S.RemoveTouchObserver(this);
        }

        /// <summary>
        /// Level-finished banner. It appears fully opaque at y 240 and holds for 2 seconds. Then,
        /// for about 1 second, it fades at 0.5 alpha per second and rises 80 units per second, so
        /// it ends near alpha 0.5 and y 320 before alpha is snapped to 0.
        /// </summary>
        IEnumerator ShowLevelFinishImg()
        {
            m_LevelFinishGroup.alpha = 1;
            m_LevelFinishGroup.rectTransform().anchoredPosition = new Vector2(0, 240);
            float timer = 1;
            yield return new WaitForSeconds(2);
            while (timer >0)
            {
                timer -= Time.deltaTime;
                yield return null;
                m_LevelFinishGroup.alpha -= Time.deltaTime*0.5f;
                m_LevelFinishGroup.rectTransform().anchoredPosition += 80*Vector2.up*Time.deltaTime;
            }
            m_LevelFinishGroup.alpha = 0;
        }

        /// <summary>
        /// Central dispatcher for EventSystem ids. Payloads are cast positionally from param, so
        /// senders must pass the types each case expects, in that order.
        /// </summary>
        void HandleEvent(int id, params object[] param)
        {
            switch ((EventID)id)
            {
                // Progress is score over the level target, e.g. 750 of 1000 gives a fill of 0.75.
                // Reaching or passing the target shows the complete label, and the flag inside
                // ShowLevelCompleteSpine keeps its animation to one play.
                case EventID.OnAddScore:
                    m_ScoreText.text = TSingleton<GameDataMgr>.S.GetClassicModeData().score.ToString();
                    int maxScore = TDClassicModeLevelTable.GetData(TSingleton<GameDataMgr>.S.GetClassicModeData().level).score;
                    m_ScoreProgressBar.fillAmount = (float)TSingleton<GameDataMgr>.S.GetClassicModeData().score / maxScore;
                    if (TSingleton<GameDataMgr>.S.GetClassicModeData().score >= maxScore)
                    {
                        if (!m_LevelCompleteText.gameObject.activeSelf)
                        {
                            m_LevelCompleteText.gameObject.SetActive(true);
                        }
                        ShowLevelCompleteSpine();
                    }
                    break;
                // Expects a world position and an int score. The item spawns later through the
                // coroutine.
                case EventID.OnSpawnScoreItem:
                    Vector3 pos = (Vector3)param[0];
                    int score = (int)param[1];
                    StartCoroutine(SpawnScoreItem(pos, score));
                    break;
                case EventID.OnShowCheerSpine:
                    int count = (int)param[0];
                    ShowCheerSpine(count);
                    break;
                // Both restart and next level clear the level-complete guard and rebuild the HUD
                // for the level now stored.
                case EventID.OnClassicModeGameRestart:
                case EventID.OnClassicModeNextLevel:
                    m_IsLevelCompleteSpineShowed = false;
                    SetUI();
                    break;
                case EventID.OnClassicModeLevelFinish:
                    StopCoroutine(ShowLevelFinishImg());
                    StartCoroutine(ShowLevelFinishImg());
                    break;
                // Expects a world position and the tapped ClassicGridItem, and opens the colour
                // picker next to it.
                case EventID.OnChangePropItemTapped:
                    Vector3 worldPos = (Vector3)param[0];
                    ClassicGridItem item = (ClassicGridItem)param[1];
                    ShowSelectGridItem(worldPos, item);
                    break;
                case EventID.OnClassicModeRefreshPropCount:
                    SetPropCount();
                    break;
                // The position payload is optional. When given, the guide object is moved over
                // that board position, and it keeps its old place if the screen point falls
                // outside the panel's rectangle.
                case EventID.OnStartClassicModeClearGuide:
                case EventID.OnStartClassicModeGameRedpackGuide:
                    if (param.Length > 0)
                    {
                        Vector3 objPos = (Vector3)param[0];
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(objPos);
                        Vector2 localPos;
                        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Rt, screenPos, m_UICamera, out localPos))
                        {
                            m_GuideObj.rectTransform().anchoredPosition = localPos;
                        }                            
                    }
                    break;
                case EventID.OnStarItemClick:
                    ShowMaskTips(false);
                    break;
                case EventID.OnAddRedPackPower:
                    RefreshRedpackPowerImg();
                    break;
                // Same animation and one-time guide check as in OnPanelOpen, redone when wheel
                // task progress changes.
                case EventID.OnWheelTaskUpdate:
                    m_ActBtn.GetComponentInChildren<SkeletonGraphic>(true).AnimationState.SetAnimation(0, CheckWheelTask() ? "idle_2" : "idle_1", true);
                    if (m_ActBtn.gameObject.activeSelf && !PlayerPrefs.HasKey("firstcanopenact"))
                    {
                        PlayerPrefs.SetInt("firstcanopenact", 1);
                        m_GuideHand.SetActive(CheckGuideHand());
                    }
                    break;
            }
        }

        /// <summary>
        /// True when any of wheel tasks 0, 2 or 3 can still be claimed today. Task 0 only needs an
        /// unused daily chance. Tasks 2 and 3 also need the daily clear count or play time to be
        /// strictly above their goal: with a goal of 5, a count of 5 fails and 6 passes.
        /// </summary>
        bool CheckWheelTask()
        {            
            if (!TDWheelTaskTable.GetData(0).DailyChanceUseOut())
            {
                return true;
            }
            if (TSingleton<GameDataMgr>.S.GetClassicModeData().dailyClearCount > TDWheelTaskTable.GetData(2).GetTarGoal() && !TDWheelTaskTable.GetData(2).DailyChanceUseOut())
            {
                return true;
            }
            if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyPlayTimeRecord > TDWheelTaskTable.GetData(3).GetTarGoal() && !TDWheelTaskTable.GetData(3).DailyChanceUseOut())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The guide hand is only warranted by task 0 having a daily chance left.
        /// </summary>
        bool CheckGuideHand()
        {
            if (!TDWheelTaskTable.GetData(0).DailyChanceUseOut())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Credit user info callback, also called directly on open. An empty portrait URL shows the
        /// default image. The name prefers wxnickname and falls back to nickname, then one fixed
        /// word is replaced before display.
        /// </summary>
        void OnUserInfoUpdate(int key, params object[] args)
        {
            m_PortraitImage.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
            m_PortraitImageDefault.gameObject.SetActive(string.IsNullOrEmpty(m_PortraitImage.imageUrl));
            var name = string.Format("{0}", string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wxnickname) ? DataClassHandler<CreditLocalData>.data.nickname : DataClassHandler<CreditLocalData>.data.wxnickname);
            Debug.Log("name ==" + name);
            m_NameText.text = name.Replace("游客", "用户");
        }

        /// <summary>
        /// Maps stored power to a bar fill. For example, 30 of 50 gives 0.6, and 60 of 50 gives
        /// 1.2, clamped to 1. On the crossing to full it switches the skeleton to animation "2",
        /// swaps the progress group for the tip group, and records the full count and an analytics
        /// event once. On falling back below full it restores animation "1" and the progress view.
        /// </summary>
        void RefreshRedpackPowerImg()
        {
            m_RedpackProgress = (float)TSingleton<GameDataMgr>.S.GetClassicModeData().redpackPower / TSingleton<BonusMgr>.S.GetRedpackPowerCount();
            m_RedpackProgress = Mathf.Min(1f, m_RedpackProgress);
            m_RedpackPowerProgress.fillAmount = m_RedpackProgress;
            if (m_RedpackProgress >= 1f)
            {
                if (!m_PowerRedpackFull)
                {
                    Log.i("power full");
                    m_PowerRedpackFull = true;
                    m_RedpackSpine.AnimationState.SetAnimation(0, "2", true);
                    m_RedpackProgressTransform.alpha = 0;
                    m_RedpackTips.alpha = 1;
                    TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddPowerRedpackFullCount();
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("EnergyRedpackFull");
                } 
            }
            else
            {
                if (m_PowerRedpackFull)
                {
                    m_PowerRedpackFull = false;
                    m_RedpackSpine.AnimationState.SetAnimation(0, "1", true);
                    m_RedpackProgressTransform.alpha = 1;
                    m_RedpackTips.alpha = 0;
                }
            }
        }

        /// <summary>
        /// Positions the colour picker over the tapped star in panel space. x is clamped to plus or
        /// minus 157, so 200 becomes 157, and y is raised by 100 to sit above the tap. If the
        /// conversion fails, the picker keeps its last position but is still shown.
        /// </summary>
        void ShowSelectGridItem(Vector3 worldPos, ClassicGridItem item)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
            RectTransform pickerRect = m_SelectGridItem.gameObject.GetComponent<RectTransform>();
            pickerRect.SetParent(m_Rt);
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Rt, screenPos, m_UICamera, out localPos))
            {
                localPos.x = Mathf.Clamp(localPos.x, -157, 157);
                localPos.y = localPos.y + 100;
                pickerRect.anchoredPosition = localPos;
            }
            m_SelectGridItem.Show(item);
        }

        /// <summary>
        /// After 0.5 seconds, takes a pooled score item, parents it to this panel at the board
        /// position and sets its value. After another 0.5 seconds it sends the item toward the
        /// score label.
        /// </summary>
        IEnumerator SpawnScoreItem(Vector3 pos,int score)
        {
            yield return new WaitForSeconds(0.5f);
            Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
            RectTransform scoreRect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(m_ScoreItemPrefab.name).GetComponent<RectTransform>();
            scoreRect.SetParent(m_Rt);
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Rt, screenPos, m_UICamera, out localPos))
            {
                scoreRect.anchoredPosition = localPos;
            }
            ScoreItem scoreItem = scoreRect.GetComponent<ScoreItem>();
            scoreItem.SetScoreValue(score);
            yield return new WaitForSeconds(0.5f);
            scoreItem.Move(m_ScoreTextPos);
        }

        /// <summary>
        /// Combo feedback. Counts under 5 show nothing. 5, 6 and 7 pick "cool", "excellent" and
        /// "fantyastic", and 8 or more picks "good". The play is deferred through CallWithDelay
        /// with 0.6f, and the skeleton hides itself when the clip ends.
        /// </summary>
        void ShowCheerSpine(int count)
        {
            if (count < 5)
            {
                return;
            }
            this.CallWithDelay(() => 
            {
                m_Spine.gameObject.SetActive(true);
                string anim = string.Empty;
                if(count == 5)
                {
                    anim = "cool";
                }
                else if(count == 6)
                {
                    anim = "excellent";
                }
                else if(count == 7)
                {
                    anim = "fantyastic";
                }
                else if(count >= 8)
                {
                    anim = "good";
                }
                SpineHelper.PlayAnim(m_Spine, anim, false, () =>
                {
                    m_Spine.gameObject.SetActive(false);
                });
            }, 0.6f);
        }

        /// <summary>
        /// Level-complete "great" animation, deferred the same way as the cheer. It shares m_Spine
        /// with the cheer, so a cheer played at the same moment uses the same skeleton.
        /// </summary>
        void ShowLevelCompleteSpine()
        {
            if(m_IsLevelCompleteSpineShowed)
            {
                return;
            }
            m_IsLevelCompleteSpineShowed = true;
            this.CallWithDelay(() =>
            {
                m_Spine.gameObject.SetActive(true);
                SpineHelper.PlayAnim(m_Spine, "great", false, () =>
                {
                    m_Spine.gameObject.SetActive(false);
                });
            }, 0.6f);
        }

        /// <summary>
        /// Credit points changed: redraws the money text, then reapplies the wheel button
        /// visibility and the one-time guide check used on open.
        /// </summary>
        void UpdatePt(int key, params object[] args)
        {
            SetBonusValueText();
            m_ActBtn.gameObject.SetActive(int.Parse(DataClassHandler<CreditLocalData>.data.strPt) > CreditRemoteConfMgr.S.wheelHandler.value);
            if (m_ActBtn.gameObject.activeSelf && !PlayerPrefs.HasKey("firstcanopenact"))
            {
                PlayerPrefs.SetInt("firstcanopenact", 1);
                m_GuideHand.SetActive(CheckGuideHand());
            }
        }

        /// <summary>
        /// strPt is read as hundredths, e.g. "1234" displays as ￥12.34.
        /// </summary>
        void SetBonusValueText()
        {
            m_BonusValueText.text = "￥" + (float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100).ToString();
        }

        /// <summary>
        /// Reports whether the colour picker is hidden, based on its GameObject's active state.
        /// </summary>
        public bool IsSelectGridClosed()
        {
            return !m_SelectGridItem.gameObject.activeSelf;
        }

        public Transform guideObj
        {
            get { return m_GuideObj; }
        }

        /// <summary>
        /// Moves the guide object to a world position, delegating the conversion to PositionHelper
        /// with the UI camera and this panel's rectangle.
        /// </summary>
        public void SetGuideObjPos(Vector3 worldPos)
        {
            Vector2 pos = PositionHelper.ConverWorldPosToUIAnchorPos(m_UICamera, m_Rt, worldPos);
            m_GuideObj.GetComponent<RectTransform>().anchoredPosition = pos;
        }

        public void On_TouchStart(Gesture gesture)
        {
        }

        public void On_TouchDown(Gesture gesture)
        {
        }

        public void On_TouchUp(Gesture gesture)
        {
        }

        public void On_Swipe(Gesture gesture)
        {
        }

        public void On_Drag(Gesture gesture, bool isTouchStartFromUI)
        {
        }

        public void On_LongTap(Gesture gesture)
        {
        }
    }
}
