/*
 * Passes its opening arguments to the UIClipImage in its children, which shows a clip around a
 * target. The arguments must be a Transform, a float radius and a Vector3 start position, in that
 * order.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class UIClipPanel : AbstractPanel
    {
        UIClipImage m_ClipImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            // Looked up once at init and reused on every open.
            m_ClipImage = GetComponentInChildren<UIClipImage>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Fewer than three arguments, or arguments of other types, make these reads throw.
            var target = (Transform)args[0];
            var radius = (float)args[1];
            var fromPos = (Vector3)args[2];
            var targetRect = target.GetComponent<RectTransform>();
            m_ClipImage.ShowClip(targetRect, radius, fromPos);
        }
    }
}
