// Stand-in for the engine's UI controls (UnityEngine.UI): buttons, toggles, input fields, dropdowns and scrollbars keep
// their state and raise their events when code sets their value or a test calls them; no input is read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// ColorBlock keeps only normalColor, where Unity's also has the highlighted, pressed, selected
    /// and disabled colours, a multiplier and a fade duration; no control here changes any colour
    /// or visual.
    /// </summary>
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white };

        /// <summary>A change of the value raises the event with the new value.</summary>
        protected void Change<T>(ref T field, T value, UnityEvent<T> changed)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            changed.Invoke(value);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        ToggleGroup m_Group;
        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group?.Unregister(this);
                m_Group = value;
                m_Group?.Register(this);
                if (m_Group != null && m_IsOn) m_Group.TurnOthersOff(this);
            }
        }

        bool m_IsOn;
        /// <summary>A change raises onValueChanged; turning on turns the other toggles of the group off, and the last
        /// one on in a group that does not allow all off stays on.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.OthersOn(this)) return;
                m_IsOn = value;
                if (value) m_Group?.TurnOthersOff(this);
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>A click flips the toggle, as isOn's setter allows.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        List<Toggle> m_Toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }

        internal void Register(Toggle t) { if (!m_Toggles.Contains(t)) m_Toggles.Add(t); }
        internal void Unregister(Toggle t) => m_Toggles.Remove(t);
        internal bool OthersOn(Toggle t) => m_Toggles.Any(o => o != t && o != null && o.isOn);
        internal void TurnOthersOff(Toggle on)
        {
            foreach (var t in m_Toggles.ToArray()) if (t != on && t != null) t.isOn = false;
        }

        public IEnumerable<Toggle> ActiveToggles() => m_Toggles.Where(t => t != null && t.isOn).ToArray();
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        string m_Text = "";
        public string text { get => m_Text; set => Change(ref m_Text, value ?? "", onValueChanged); }
        public bool readOnly { get; set; }
        /// <summary>
        /// Always false here, as nothing takes focus; in Unity it is true while the field is being
        /// edited.
        /// </summary>
        public bool isFocused => false;
    }

    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public string text { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();

        int m_Value;
        /// <summary>
        /// With no options the value is stored as given and onValueChanged is raised; Unity's
        /// Dropdown ignores the set while it has no options.
        /// </summary>
        public int value { get => m_Value; set => Change(ref m_Value, options.Count > 0 ? Mathf.Clamp(value, 0, options.Count - 1) : value, onValueChanged); }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        float m_Value;
        public float value { get => m_Value; set => Change(ref m_Value, Mathf.Clamp01(value), onValueChanged); }
    }
}
