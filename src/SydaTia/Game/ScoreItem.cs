using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The "+score" popup of a cleared tile: flies to the score label, then goes back to its pool.
    /// </summary>
    public class ScoreItem : MonoBehaviour
    {
        [SerializeField] private Text m_ScoreText;

        public void SetScoreValue(int score)
        {
            m_ScoreText.text = "+" + score;
        }

        public void Move(Vector3 targetPos)
        {
            transform.DOMove(targetPos, 0.5f).OnComplete(() =>
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            });
        }
    }
}
