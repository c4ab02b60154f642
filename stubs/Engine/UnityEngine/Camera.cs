// Stand-in for Unity's UnityEngine.Camera (orthographic mapping only) and RectTransformUtility.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal static Camera s_Main;

        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first active camera tagged MainCamera; created (size 5 at (0,0,-10)) when the scene has none.</summary>
        public static Camera main
        {
            get
            {
                if (s_Main != null && s_Main.isActiveAndEnabled && s_Main.gameObject.tag == "MainCamera")
                {
                    return s_Main;
                }
                foreach (Object o in EngineLoop.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return s_Main = c;
                    }
                }
                // With no camera found this stub creates one, unlike Unity, which returns null.
                GameObject go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                go.transform.position = new Vector3(0, 0, -10);
                return s_Main = go.AddComponent<Camera>();
            }
        }

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // This ignores rotation and perspective, unlike Unity, which applies the camera's full
            // projection.
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * HalfHeight, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1f) * 0.5f * Screen.width, ((p.y - c.y) / HalfHeight + 1f) * 0.5f * Screen.height, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>UI space: one unit per pixel with the canvas centred on the screen, whatever the camera.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 ui = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0f);
            localPoint = rect.InverseTransformPoint(ui);
            // This is always true here; Unity can return false.
            return true;
        }
    }
}
