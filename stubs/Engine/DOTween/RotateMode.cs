// Stand-in for DOTween's DG.Tweening.RotateMode.
namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>The shortest way to the end angles.</summary>
        Fast,
        /// <summary>The plain difference, whole turns included.</summary>
        FastBeyond360,
        WorldAxisAdd,
        /// <summary>The end value is added to the start angles.</summary>
        LocalAxisAdd
    }
}
