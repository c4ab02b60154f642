// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, ToggleGroup, InputField, ScrollRect, CanvasScaler).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_IsOn;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public ToggleGroup group { get; set; }

        /// <summary>Setting a new value raises onValueChanged; turning on first turns off the other toggles of its group.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    if (value && group != null)
                    {
                        foreach (Toggle other in group.transform.root.GetComponentsInChildren<Toggle>(true))
                        {
                            if (other != this && other.group == group)
                            {
                                other.isOn = false;
                            }
                        }
                    }
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>The group that its toggles name: one of them is on at a time.</summary>
    public class ToggleGroup : MonoBehaviour
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }
}
