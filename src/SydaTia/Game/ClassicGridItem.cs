/*
 * Represents one pooled, colored grid cell animated with Spine. Init clears the match, bonus and
 * dead flags when a cell is taken into use, and it caches the sprite renderer that ChangeType
 * needs, so Init must run before ChangeType. PrepareMoveTarget stores a destination and starts a
 * DOTween move at once, which ends in a punch and a wiggle. Once Kill marks the cell dead, move
 * requests are ignored until Init runs again. Kill also removes any child bonus and returns the
 * object to the pool.
 */
using UnityEngine;
using DG.Tweening;
using Ixberex;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ClassicGridItem : GridItem
    {
        public bool isChecked;
        public bool isMatched;
        public bool isContainBonus;//这个格子是否有红包

        /// <summary>
        /// 动画
        /// </summary>
        [SerializeField] protected SkeletonAnimation m_Anim;

        /// <summary>
        /// 是否正在移动
        /// </summary>
        bool m_IsMoving;

        /// <summary>
        /// 是否准备进行移动
        /// </summary>
        bool m_MoveTargetPrepared;

        Vector2 m_MoveTarget = Vector2.zero;

        float m_MoveDuration;
        public float MoveDuration { get => m_MoveDuration; set => m_MoveDuration = value; }

        float m_MoveSpeed;

        /// <summary>
        /// 死亡标志位，死亡之后要做限制处理，例如不再监听移动事件
        /// </summary>
        bool m_IsDead = false;

        SpriteRenderer m_SpriteRenderer;

        bool m_MoveLeft;
        public ClassicGridItem(int x, int y , GridItemType itemType)
            : base(x, y, itemType)
        {
            
        }

        public void Init()
        {
            m_IsDead = false;
            m_IsMoving = false;
            isChecked = false;
            isMatched = false;
            isContainBonus = false;
            m_SpriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void Idle()
        {
            PlayAnim(1);
        }

        public void Kill(bool playSound = true)
        {
            if(playSound)
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("clear_normal");
            m_IsDead = true;

            // DestroyImmediate removes the child bonus before the cell goes back to the pool, so a
            // reused cell never carries an old bonus.
            BonusItem bonus = GetComponentInChildren<BonusItem>();
            if (bonus != null)
            {
                GameObject.DestroyImmediate(bonus.gameObject);
            }
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        public void PrepareMoveTarget(Vector2 moveTarget, float moveSpeed ,bool left)
        {
            if (m_IsDead)
                return;

            m_MoveTarget = moveTarget;
            m_MoveSpeed = moveSpeed;
            m_MoveTargetPrepared = true;
            CalculateMoveDuration();
            m_MoveLeft = left;
            StartMoveToTarget();
        }

        public void StartMoveToTarget()
        {
            if (m_IsDead)
                return;

            if (m_MoveTargetPrepared)
            {
                m_IsMoving = true;
                m_MoveTargetPrepared = false;
                //只要开始移动，就直接杀掉位置修改相关的动画
                transform.DOKill(false);
                // Killing the running transform tweens first keeps an earlier move or punch from
                // fighting the new DOMove.
                transform.DOMove(m_MoveTarget, m_MoveDuration).OnComplete(() =>
                {
                    m_IsMoving = false;
                    transform.DOKill(false);
                    // On arrival, a cell moving left punches 0.3 along x and any other cell
                    // punches 0.4 along y, for 0.22 seconds with vibrato 4; then it wiggles once.
                    transform.DOPunchPosition(m_MoveLeft ? new Vector3(0.3f, 0, 0) : new Vector3(0, 0.4f, 0), 0.22f, 4);
                    PlayAnim(1);
                });
            }
        }

        void CalculateMoveDuration()
        {
            float distance = Vector2.Distance(new Vector2(transform.localPosition.x, transform.localPosition.y), m_MoveTarget);
            m_MoveDuration = distance / m_MoveSpeed;
            m_MoveDuration = 0.15f;
        }

        /// <summary>
        /// The hint wiggles five times, while ShowClearTipEffect below wiggles twice.
        /// </summary>
        public void ShowTipEffect()
        {
           PlayAnim(5);
        }

        public void ShowClearTipEffect()
        {
            PlayAnim(2);
        }

        public void ChangeType( GridItemType itemType, Sprite sprite)
        {
            // The same type returns early and leaves the sprite and skin untouched.
            if (this.itemType == itemType)
                return;
            this.itemType = itemType;
            m_SpriteRenderer.sprite = sprite;
            //根据不同的颜色切换不同的皮肤
            m_Anim.Skeleton.SetSkin(GetSkinByType(itemType));
            // Resetting to the setup pose makes the new skin's attachments show at once.
            m_Anim.Skeleton.SetToSetupPose();
        }

        string GetSkinByType(GridItemType itemType)
        {
            switch (itemType)
            {
                case GridItemType.Blue:
                    return "1";
                case GridItemType.Green:
                    return "2";
                case GridItemType.Purple:
                    return "3";
                case GridItemType.Red:
                    return "4";
                case GridItemType.Yellow:
                    return "5";
                // Any other type logs an error and falls back to skin "1", the same skin as Blue.
                default:
                    Log.e("type错误");
                    return "1";
            }
        }

        /// <summary>
        /// Plays "Wiggle" the given number of times by restarting it from its own completion
        /// callback: PlayAnim(5) plays five wiggles, and any count of 1 or less plays one.
        /// </summary>
        void PlayAnim(int times)
        {
            SpineHelper.PlayAnim(m_Anim, "Wiggle", false, () =>
            {
                times--;
                if (times > 0)
                {
                    PlayAnim(times);
                }
            });
        }
    }
}
