// Stand-in for Unity's Canvas and CanvasGroup: state only, no drawing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        /// <summary>A root canvas covers the screen: one unit per pixel.</summary>
        internal override void OnAttached()
        {
            if (transform.parent == null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}
