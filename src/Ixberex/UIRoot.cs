using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The UI's root: its camera, the root canvas and the transform panels are put under.
    /// UIMgr creates it.
    /// </summary>
    public class UIRoot : MonoBehaviour
    {
        public Camera uiCamera;
        public Canvas rootCanvas;
        public Transform panelRoot;
    }
}
