// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems (Unity 2018): UnityEvent (with its
// persistent calls), the UI controls (Graphic, Image, Selectable, Button, Toggle and its group, Slider, Dropdown,
// Scrollbar) keeping their values and calling their listeners. Written from the project's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>The inspector's persistent calls, then the runtime listeners (not serialized, so a copied control
    /// starts without them).</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        public void Invoke()
        {
            foreach (var c in m_PersistentCalls) c.Invoke();
            foreach (var l in _listeners.ToList()) l();
        }
    }

    /// <summary>A call set in the inspector: the target's public method of that name, with one int argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] Object m_Target;
        [SerializeField] string m_MethodName;
        [SerializeField] int m_IntArgument;
        internal void Invoke() { m_Target.GetType().GetMethod(m_MethodName, new[] { typeof(int) }).Invoke(m_Target, new object[] { m_IntArgument }); }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized] readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in _listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>The target graphic as an Image: the one on this object (added if the object has none).</summary>
        public Image image
        {
            get { return m_TargetGraphic as Image ?? (Image)(m_TargetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>()); }
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group = null;
        public ToggleEvent onValueChanged = new ToggleEvent();
        /// <summary>Setting a new value calls the onValueChanged listeners; switched on, it switches off the others of its group.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null)
                    foreach (Toggle t in FindObjectsOfType<Toggle>()) if (t != this && t.m_Group == m_Group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>The toggles whose group it is: one of them switched on switches the others off.</summary>
    public class ToggleGroup : UIBehaviour { }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; this.value = m_Value; } }
        /// <summary>Clamped to min..max (rounded with wholeNumbers); a change calls the onValueChanged listeners.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_WholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value
        {
            get { return m_Value; }
            set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] List<string> m_Options = new List<string>();
        [SerializeField] int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public void AddOptions(List<string> options) { m_Options.AddRange(options); }
        /// <summary>Clamped to the options; a change calls the onValueChanged listeners.</summary>
        public int value
        {
            get { return m_Value; }
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1)); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }
}
