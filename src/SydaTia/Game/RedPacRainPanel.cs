/*
 * Runs the red-packet rain mini-game panel: a start page, a 3-2-1-GO countdown, a timed rain of
 * pooled items the player taps for points, and a hand-off to the result panel. Opening the panel
 * registers the start, click and end events, counts a daily play and resets the view. The start
 * button runs the countdown, whose last tick calls OnGameStart, which starts SpawnItems. Spawning
 * and the 15-second clock share one timer. When that timer runs out, OnGameEnd recycles the live
 * items and opens RedRainOverPanel with the score, then closes this panel.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Collections.Generic;



namespace SydaTia.Game
{
    public class RedPacRainPanel : AbstractAnimPanel
    {
        [SerializeField] private Transform m_TransStartPage;
        [SerializeField] private Button m_BtnStart;
        [SerializeField] private Text m_TxtDesc;
        [SerializeField] private Transform m_TransCountDown;
        [SerializeField] private Transform m_TransRedPackItem;
        [SerializeField] private Transform m_TransRainRoot;

        public Action onClickBtnStart;
        private int m_Score ;
        private int m_RedpackClickTimes = 0;
        /// <summary>
        /// This is the pool of rain items; each allocated item stays in m_LstRedpackInScene until
        /// it is recycled.
        /// </summary>
        private GameObjectPool m_PoolRed;

        [SerializeField]private Image m_ImgCoutDown;
        [SerializeField]private Image m_ImgeWord;
        [SerializeField]private Text m_TxtCountDown;
        [SerializeField]private GameObject m_GoSlider;
        [SerializeField]private GameObject m_GoCD;
        [SerializeField]private Image m_ImgFill;
        [SerializeField]private Button m_BtnClose;
        [SerializeField]private Image m_ImgFloatMessage;
        [SerializeField]private Image m_ImgScoreFill;
        [SerializeField]private GameObject[] m_GoStars;

        /// <summary>
        /// Tracks the items currently falling, so OnGameEnd can stop their tweens and return them
        /// to the pool in one pass.
        /// </summary>
        List<RedPackItem> m_LstRedpackInScene = new List<RedPackItem>();
        private bool m_GameOver = false;
        private Sequence m_SeqFloatMessage;

        /// <summary>
        /// Seconds left in a round. SpawnItems lowers it by 0.5 per tick. Apart from its
        /// initializer, only InitPanel sets it back to 15; OnGameStart does not.
        /// </summary>
        private float countDown = 15.0f;
        /// <summary>
        /// These are timer handles; OnGameEnd and SpawnItems treat a value above 0 as a timer to
        /// cancel.
        /// </summary>
        private int spawnTimer;
        private int countDownTimer;

        private void Awake()
        {
            m_BtnStart.onClick.AddListener(OnClickBtnStart);
            // Unity calls this Awake, so the base Awake is invoked here explicitly to keep its
            // setup.
            base.Awake();
        }
        
        public bool GameOver => m_GameOver;

        protected override void OnUIInit()
        {
            m_PoolRed = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("RedPackItem", m_TransRedPackItem.gameObject, 50 , 15 );
            m_BtnClose.onClick.AddListener(() => {
                CloseSelfPanel();
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(EventID.OnRainGameStart, OnGameStart);
            RegisterEvent(EventID.OnRainItemClick, OnRedItemClick);
            RegisterEvent(EventID.OnRainGameEnd, OnGameEnd);

            // This runs before InitPanel, so the remaining-plays text that InitPanel shows already
            // reflects this open.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDailyPlayRedTimes();
            InitPanel();
        }

        protected override void OnOpen()
        {

            
        }

        protected override void OnPanelHideComplete()
        {
        }

        protected override void OnClose()
        {
            // Closing stops the countdown and the rain; the next open starts from the start page.
            TMonoSingleton<Timer>.S.Cancel(countDownTimer);
            TMonoSingleton<Timer>.S.Cancel(spawnTimer);
        }

        //游戏开始
        private void OnGameStart(int key, params object[] param)
        {
            // OnGameStart is reached through the event and also directly, with key 0, from the
            // countdown's last tick.
            m_Score=0;
            m_RedpackClickTimes=0;
            m_GameOver=false;
            SpawnItems();
            m_GoSlider.SetActive(true);
            m_GoCD.SetActive(true);
        }

        //游戏结束
        private void OnGameEnd(int key, params object[] param)
        {
            // The spawn timer is cancelled first so no further tick adds an item after the items
            // below are recycled.
            if (spawnTimer > 0) {
                TMonoSingleton<Timer>.S.Cancel(spawnTimer);
            }
            m_GameOver = true;
            if(m_LstRedpackInScene!=null && m_LstRedpackInScene.Count>0)
            {
                m_LstRedpackInScene.ForEach(i => {
                    // Each item's tweens are killed before it goes back to the pool, so a reused
                    // object does not keep moving from the old round.
                    i.transform.DOKill();
                    m_PoolRed.Recycle(i.gameObject);
                });
                m_LstRedpackInScene.Clear();
            }
            ShowGameOver();
        }

        //点击物件
        private void OnRedItemClick(int key, params object[] param)
        {
            // param[0] must be a boxed int; any other type throws InvalidCastException here.
            int score = (int)param[0];

            m_Score += score;
            m_RedpackClickTimes++;
            ShowCombo( m_RedpackClickTimes );  

            // The bar fills against 40 points, so 20 points give 0.5. Stars light at 5, 15 and 25
            // points, and Image clamps the fill once the score passes 40.
            m_ImgScoreFill.fillAmount = m_Score/40.0f;          
            m_GoStars[0].SetActive( m_Score>=5 );
            m_GoStars[1].SetActive( m_Score>=15 );
            m_GoStars[2].SetActive( m_Score>=25 );
        }

//红包随机生成
        private void SpawnItems()
        {
            int startPos = -300;
            int endPos = 300;

            if (spawnTimer > 0) {
                TMonoSingleton<Timer>.S.Cancel(spawnTimer);
            }
            // The timer has 36 ticks 0.5 s apart, but countDown reaches 0 on the 30th tick (15 /
            // 0.5). That tick ends the game, and OnGameEnd cancels this timer from inside its own
            // callback.
            spawnTimer = TMonoSingleton<Timer>.S.Post2Scale((i) => {
                countDown -= 0.5f;
                if (countDown <= 0) {
                    countDown = 0;
                    // GameOver keeps a late tick from ending the game a second time.
                    if (!GameOver) {
                        this.OnGameEnd(0);
                    }
                    return;
                }
                // Shows whole seconds by truncation, so 14.5 displays as 14秒.
                m_TxtCountDown.text = string.Format("{0}秒", (int)countDown);
                m_ImgFill.fillAmount = countDown / 15.0f;

                GameObject go = m_PoolRed.Allocate();
                go.transform.SetParent(m_TransRainRoot);
                go.ResetTrs();
                RedPackItem itemRedpack = go.GetComponent<RedPackItem>();
                if (itemRedpack != null) {
                    // For tick indices 6, 11, 16 and so on, Born receives 1 instead of 0, so every
                    // fifth item from index 6 onward is born differently.
                    if (i> 5 && (i - 6) % 5 == 0) {
                        itemRedpack.Born(new Vector3(RandomHelper.Range(startPos, endPos), 75, 0), 1);
                    } else {
                        itemRedpack.Born(new Vector3(RandomHelper.Range(startPos, endPos), 75, 0), 0);
                    }
                }
                m_LstRedpackInScene.Add(itemRedpack);

            }, 0.5f, 36);
        }

        //回收物件
        public void RecycleItem(GameObject go)
        {
            // Removing the item from the list keeps OnGameEnd from recycling the same object a
            // second time.
            m_PoolRed.Recycle( go );
            if(m_LstRedpackInScene!=null && m_LstRedpackInScene.Count>0)
            {
                m_LstRedpackInScene.Remove( go.GetComponent<RedPackItem>() );
            }
        }

        //游戏结束
        private void ShowGameOver()
        {
            // The score is passed to the result panel as its argument before this panel closes
            // itself.
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.RedRainOverPanel, null, m_Score);

            CloseSelfPanel();

        }

        //开始界面
        private void InitPanel()
        {
            m_GameOver = false;
            m_TransStartPage.gameObject.SetActive(true);
            ShowCountDown(false);
            // Shows 4 minus the plays counted today, so one counted play shows 3.
            m_TxtDesc.text = string.Format("今日红包雨剩余:{0}次", 4-TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyPlayRedGameTimes);
            countDown = 15.0f;
            m_TxtCountDown.text = countDown.ToString();
            m_ImgFill.fillAmount = 1.0f;
            m_ImgScoreFill.fillAmount = 0.0f;
            m_GoSlider.SetActive(false);
            m_GoCD.SetActive(false);
            // The combo message starts fully transparent, and FloatMessageAnim makes it opaque
            // when a combo shows.
            m_ImgFloatMessage.color = new Color(1,1,1,0);
            m_GoStars[0].SetActive(false);
            m_GoStars[1].SetActive(false);
            m_GoStars[2].SetActive(false);
        }

        //点击开始
        private void OnClickBtnStart()
        {
            m_TransStartPage.gameObject.SetActive(false);
            ShowCountDown(true);
        }

        //倒计时动画
        private void ShowCountDown(bool show)
        {
            m_TransCountDown.gameObject.SetActive(show);
            if(show)
            {
                m_ImgeWord.gameObject.SetActive(true);
                m_ImgCoutDown.sprite = FindSprite("RedGame_3",false);
                m_ImgCoutDown.gameObject.SetActive(true);

                m_ImgCoutDown.transform.DOKill();
                // DOKill runs first so a new punch does not stack on one still running; each tick
                // repeats this for the next sprite.
                m_ImgCoutDown.transform.DOPunchScale(Vector3.one, 0.2f,1, 1);

                // The countdown has four ticks 1 s apart. Ticks 1 to 3 swap the sprite to 2, 1 and
                // GO, and tick 4 hides the countdown and starts the game. Play therefore begins
                // about four seconds after the start button is pressed.
                countDownTimer = TMonoSingleton<Timer>.S.Post2Scale((i) => {
                    if(i==1)
                    {
                        m_ImgCoutDown.sprite = FindSprite("RedGame_2",false);
                        m_ImgCoutDown.transform.DOKill();
                        m_ImgCoutDown.transform.DOPunchScale(Vector3.one, 0.2f,1, 1);
                    }
                    if(i==2)
                    {
                        m_ImgCoutDown.sprite = FindSprite("RedGame_1",false);
                        m_ImgCoutDown.transform.DOKill();
                        m_ImgCoutDown.transform.DOPunchScale(Vector3.one, 0.2f,1, 1);
                    }
                    if(i==3)
                    {
                        m_ImgeWord.gameObject.SetActive(false);
                        m_ImgCoutDown.sprite = FindSprite("RedGame_GO",false);
                        m_ImgCoutDown.transform.DOKill();
                        m_ImgCoutDown.transform.DOPunchScale(Vector3.one, 0.2f,1, 1);
                    }
                    if(i==4)
                    {
                        ShowCountDown(false);
                        OnGameStart(0);
                    }
                    // The image is resized on every tick to match whichever sprite is now set.
                    m_ImgCoutDown.SetNativeSize();
                }, 1.0f, 4);



            }
        }

        //播放MESSAGE
        private Sequence FloatMessageAnim()
        {
            m_ImgFloatMessage.color = new Color(1,1,1,1);  

            // Appended tweens run one after another: a 0.2 s punch, then a 0.2 s fade to
            // transparent.
            var sequence = DOTween.Sequence(); 

            sequence.Append(m_ImgFloatMessage.transform
                    .DOPunchScale(Vector3.one * 1.2f, 0.2f,1, 1));
            sequence.Append(m_ImgFloatMessage.DOFade(0f, 0.2f)); 


            return sequence;
        }

        //显示连击
        private void ShowCombo(int count)
        {
            // Only counts 2 to 20 are shown, using sprite names RedGame_2combo to RedGame_20combo.
            // A first click or a run above 20 shows nothing.
            if(count>1 && count<21)
            {
                m_ImgFloatMessage.sprite = FindSprite("RedGame_"+count+"combo",false);
                m_ImgFloatMessage.SetNativeSize();

                // The previous combo animation is killed so quick clicks restart the message
                // instead of overlapping it.
                if(m_SeqFloatMessage!=null)
                {
                    m_SeqFloatMessage.Kill();
                    m_SeqFloatMessage = null;
                }
                m_SeqFloatMessage = FloatMessageAnim();
            }
        }



      
    }
}
