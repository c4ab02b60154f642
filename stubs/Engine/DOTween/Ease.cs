// Stand-in for DOTween's DG.Tweening.Ease: the curves in use (OutQuad is DOTween's default).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad,
        InOutCubic
    }
}
