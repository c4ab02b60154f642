/*
 * Runs the classic play mode. Init reads the board width and the old or new theme from
 * PlayerPrefs, seeding them from remote config on a first launch, then builds a ClassicModeGrid
 * after a timer delay and calls StartPlay. Until that callback runs, m_Grid is null, which is why
 * Update checks it. StartPlay and EndPlay add and remove the touch observer and the bonus-item
 * event handler as a pair. Taps, bonus clicks, restarts and level changes are forwarded to the
 * grid, while score and level events go out through EventSystem.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using Ixberex;
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class ClassicModeMgr : TMonoSingleton<ClassicModeMgr>,IPlayModeMgr,IMgr,IInputObserver
    {
        public List<GameObject> itemPrefabList = new List<GameObject>();
        public List<GameObject> itemPrefabListNew = new List<GameObject>();
        [SerializeField]
        private List<GameObject> gearList = new List<GameObject>();
        [SerializeField]
        private List<GameObject> gearListNew = new List<GameObject>();

        /// <summary>
        /// Picks the prefab set by m_ThemeNew, which Init sets, so before Init runs it returns the
        /// old-theme list.
        /// </summary>
        public List<GameObject> GetItemPrefabList()
        {
            return m_ThemeNew ? itemPrefabListNew : itemPrefabList;
        }
        /// <summary>
        /// Follows the same theme switch as GetItemPrefabList, for the gear objects used by
        /// RotateGear and ShowGear.
        /// </summary>
        private List<GameObject> GetGearList()
        {
            return m_ThemeNew ? gearListNew : gearList;
        }

        private IMatchChecker m_MatchChecker;

        private ClassicModeGrid m_Grid;
        
        private bool m_IsCommitBonusMissionToServer;
        private bool m_IsLevelComplete = false;

        private MonoBehaviour m_Mono;

        private bool m_IsUsingClickClearProp = false;
        private bool m_IsUsingClickToChangeProp = false;
        public bool IsUsingClickClearProp
        {
            get { return m_IsUsingClickClearProp; }
            set { m_IsUsingClickClearProp = value; }
        }
        public bool IsUsingClickToChangeProp
        {
            get { return m_IsUsingClickToChangeProp; }
            set { m_IsUsingClickToChangeProp = value; }
        }
        public ClassicModeGrid Grid
        {
            get { return m_Grid; } set { m_Grid = value; }
        }

        public bool IsCommitLevelCompleteBonusMissionToServer
        {
            get { return m_IsCommitBonusMissionToServer; } set { m_IsCommitBonusMissionToServer = value; }
        }

        public bool IsLevelComplete
        {
            get { return m_IsLevelComplete; } set { m_IsLevelComplete = value; }
        }
        /// <summary>
        /// Defaults for an 11-wide, 9-high board. Init overwrites them from PlayerPrefs before the
        /// grid is built.
        /// </summary>
        int m_Width = 11;
        int m_Height = 9;

        float m_FixX = 0f;
        private float m_ItemSizeRate = 1f;

        void Awake()
        {
            TSingleton<GameWorldMgr>.S.SetPlayMode(this);
        }

        /// <summary>
        /// The grid setup runs inside a delayed timer callback rather than right away, so nothing
        /// may use Grid until it has fired. The remote pop setting is read by a second, later
        /// callback.
        /// </summary>
        public void Init()
        {
            TMonoSingleton<Timer>.S.Post2Scale((int i) =>
            {
                // Seeds the row count only when the key is unset and strPt parses to 0. A
                // non-numeric strPt makes int.Parse throw and stops the rest of this callback.
                if (!PlayerPrefs.HasKey("new_player_of_game") && int.Parse(DataClassHandler<CreditLocalData>.data.strPt) == 0)
                {
                    PlayerPrefs.SetInt("new_player_of_game", TSingleton<CreditRemoteConfMgr>.S.rowCountHandler.GetRowCount());
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("row_count", PlayerPrefs.GetInt("new_player_of_game").ToString());
                }
                if (!PlayerPrefs.HasKey("new_player_of_game_theme") && int.Parse(DataClassHandler<CreditLocalData>.data.strPt) == 0)
                {
                    PlayerPrefs.SetInt("new_player_of_game_theme", TSingleton<CreditRemoteConfMgr>.S.imgHandler.GetImgType());
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("theme", PlayerPrefs.GetInt("new_player_of_game_theme") == 0 ? "old" : "new");
                }
                // Fallback for players who skipped the seeding above: the theme defaults to 0, the
                // old theme. Stored value 1 means the new theme.
                if (!PlayerPrefs.HasKey("new_player_of_game_theme"))
                {
                    PlayerPrefs.SetInt("new_player_of_game_theme", 0);
                    m_ThemeNew = false;
                }
                else
                {
                    m_ThemeNew = PlayerPrefs.GetInt("new_player_of_game_theme") == 1;
                }
                if (!PlayerPrefs.HasKey("new_player_of_game"))
                {
                    PlayerPrefs.SetInt("new_player_of_game", 11);
                    m_Width = 11;
                }
                else
                {
                    m_Width = PlayerPrefs.GetInt("new_player_of_game");
                }
                // Height comes from width. Width 9 gives height 7 with a 0.1 x offset and items
                // scaled 1.2. Any other width, including the default 11, gives height 9, no offset
                // and scale 1.
                m_Height = (m_Width == 9) ? 7 : 9;

                if (m_Width == 9)
                {
                    m_FixX = 0.1f;
                    m_ItemSizeRate = 1.2f;
                }
                else
                {
                    m_FixX = 0f;
                    m_ItemSizeRate = 1f;
                }
                m_Grid = new ClassicModeGrid(m_Width, m_Height, m_MatchChecker);
                m_Grid.initX = m_FixX;
                m_Grid.sizeRate = m_ItemSizeRate;
                StartPlay();
            }, 0.1f);
            TMonoSingleton<Timer>.S.Post2Scale((int i) =>
            {
                PullRemoteConf();
            }, 0.5f);
        }

        private bool m_ThemeNew = false;

        int gearTimer = 0;

        public void Update()
        {
            if(m_Grid!=null){
                m_Grid.Update();
            }
        }

        /// <summary>
        /// If the classic data is not a new game, only the tutorial panel opens and the grid is not
        /// started here. The grid is started only on the isNewGame path.
        /// </summary>
        public void StartPlay()
        {
            m_IsLevelComplete = false;
            TSingleton<InputMgr>.S.AddTouchObserver(this);
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ClassicModeGamePanel);
            if (!TSingleton<GameDataMgr>.S.GetClassicModeData().isNewGame)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ClassicModeTutorialPanel);
            }else{
                m_Grid.Start();
            }
            TSingleton<EventSystem>.S.Register(EventID.OnBonusItemClicked, HandleEvent);
        }
        /// <summary>
        /// Undoes the observer and event registration that StartPlay made. Without it, touches and
        /// bonus clicks would keep reaching the grid.
        /// </summary>
        public void EndPlay()
        {
            TSingleton<InputMgr>.S.RemoveTouchObserver(this);
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.ClassicModeGamePanel);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBonusItemClicked, HandleEvent);
        }

        public void OnLevelFinished()
        {
            Log.i("Level finished");
            m_IsLevelComplete = true;
            TSingleton<EventSystem>.S.Send(EventID.OnClassicModeLevelFinish);
        }

        /// <summary>
        /// Resets the stored classic data before the grid, so the grid's Reset sees the cleared
        /// state. Resume resets only the grid and keeps the data.
        /// </summary>
        public void Restart()
        {
            m_IsLevelComplete = false;
            TSingleton<GameDataMgr>.S.GetClassicModeData().Reset();
            m_Grid.Reset();
            TSingleton<EventSystem>.S.Send(EventID.OnClassicModeGameRestart);
        }
        public void Resume()
        {
            m_Grid.Reset();
        }
        /// <summary>
        /// Lazily caches this component as the MonoBehaviour the IPlayModeMgr interface hands out.
        /// </summary>
        public MonoBehaviour Mono()
        {
            if (m_Mono == null)
            {
                m_Mono = this;
            }
            return m_Mono;
        }

        public void AddScore(int delta)
        {
            TSingleton<GameDataMgr>.S.GetClassicModeData().AddScore(delta);
            TSingleton<EventSystem>.S.Send(EventID.OnAddScore);
        }

        public void StartNextLevel()
        {
            m_IsLevelComplete = false;
            m_IsCommitBonusMissionToServer = false;
            m_Grid.Reset();
            TSingleton<EventSystem>.S.Send(EventID.OnClassicModeNextLevel);
            // The red-packet rain check runs on a delayed timer after the next level begins.
            TMonoSingleton<Timer>.S.Post2Scale((int i) =>
            {
                int n = TSingleton<CreditRemoteConfMgr>.S.rainIntervalHandler.interval;
                // A remote interval below 2 is raised to 2. This keeps the modulo below meaningful
                // and avoids dividing by 0.
                if (n < 2)
                    n = 2;
                // Example: with an interval of 3 and a daily bonus count of 6, 6 > 1 and 6 % 3 ==
                // 0. The rain panel then opens if daily red plays are under 4 and the rain switch
                // is 1. A count of 1 never qualifies.
                if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyLevelCompleteBonusCount > 1
                && TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyLevelCompleteBonusCount % n == 0
                && TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyPlayRedGameTimes < 4
                && TSingleton<CreditRemoteConfMgr>.S.rainHandler.value == 1)
                {
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.RedPacRainPanel);
                }
            }, 1);
        }

        public void RefreshItem()
        {
            m_Grid.Refresh();
        }

        public void ClickClear()
        {
            m_IsUsingClickClearProp = true;
        }
        public void ClickToChange()
        {
            m_IsUsingClickToChangeProp = true;
        }

        /// <summary>
        /// Each call tweens every gear another 60 degrees beyond its current local z over the given
        /// time, so repeated calls keep turning them.
        /// </summary>
        public void RotateGear(float time)
        {
            if (null == GetGearList())
                return;
            GetGearList().ForEach((GameObject item) =>
            {
                item.transform.DOLocalRotate(new Vector3(0, 0, item.transform.localEulerAngles.z + 60f), time);
            });
        }

        public void ShowGear(bool show)
        {
            if (null == GetGearList())
                return;
            GetGearList().ForEach((GameObject gear) =>
            {
                // Scales the gears with the item size, so they grow to 1.2 on the 9-wide board.
                gear.transform.localScale = Vector3.one * m_ItemSizeRate;
            });
            // The last gear shows only on the 11-wide board, yet the timers below still move and
            // reset it.
            GetGearList()[GetGearList().Count - 1].SetActive(m_Width == 11);
            if (show)
            {
                // The callback indexes with i - 1, so it relies on the timer counting i from 1 up
                // to the gear count. Example on the 9-wide board: gear 2 goes to x = 1.2 * 1.2 * 2
                // + 0.1 = 2.98.
                gearTimer = TMonoSingleton<Timer>.S.Post2Scale((int i) =>
                {
                    GetGearList()[i - 1].transform.DOMove(new Vector3((1.2f * m_ItemSizeRate) * (i - 1) + m_FixX, -0.31f, 0), 0.2f);
                }, 0.08f, GetGearList().Count);
            }
            else
            {
                // On hide, each gear in turn plays a sound and effect at its spot, then jumps to
                // (-5, 2, 0).
                gearTimer = TMonoSingleton<Timer>.S.Post2Scale((int i) =>
                {
                    TMonoSingleton<AudioMgr>.S.PlaySoundShoot("clear_normal");
                    TSingleton<EffectMgr>.S.ShowEffect("yellow-1", GetGearList()[i - 1].transform.position);
                    GetGearList()[i - 1].transform.position = new Vector3(-5, 2, 0);
                }, 0.09f, GetGearList().Count);
            }
        }

        /// <summary>
        /// Touches over GUI or a UI element are dropped, so tapping panels doesn't reach the board.
        /// Other touches pass their start position to the grid.
        /// </summary>
        public void On_TouchStart(Gesture gesture)
        {
            if (gesture.isOverGui || gesture.IsOverUIElement())
            {
                return;
            }
            m_Grid.OnTapped(gesture.startPosition);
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

        /// <summary>
        /// param[0] is cast straight to Transform, so an event sent with any other first argument
        /// throws here.
        /// </summary>
        private void HandleEvent(int key, params object[] param)
        {
            if (key == (int)EventID.OnBonusItemClicked && param.Length > 0)
            {
                var target = (Transform)param[0];
                m_Grid.OnBonusItemClicked(target);
            }
        }
        public int RcPopTimes = 0;
        /// <summary>
        /// Runs 0.5 after Init, through the second timer in Init. RcPopTimes stays 0 until then.
        /// </summary>
        private void PullRemoteConf(){
            RcPopTimes = TSingleton<CreditRemoteConfMgr>.S.popRedHandler.popTimes;
        }
    }
}
