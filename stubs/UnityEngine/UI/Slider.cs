// Stand-in for UnityEngine.UI.Slider: holds its range and value, raising onValueChanged when the value changes; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [NonSerialized] SliderEvent m_OnValueChanged;

        public SliderEvent onValueChanged
        {
            get => m_OnValueChanged ??= new SliderEvent();
            set => m_OnValueChanged = value;
        }

        public float maxValue
        {
            get => m_MaxValue;
            // Unity re-clamps value to a new maximum; here it is only stored, so value may exceed
            // it.
            set => m_MaxValue = value;
        }

        public float value
        {
            get => m_Value;
            set
            {
                float clamped = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == clamped) return;
                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
