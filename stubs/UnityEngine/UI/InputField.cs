// Stand-in for UnityEngine.UI.InputField: holds its text and raises onValueChanged/onEndEdit; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social, Search }
}

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        public Text textComponent;
        public TouchScreenKeyboardType keyboardType;
        [NonSerialized] SubmitEvent m_OnEndEdit;
        [NonSerialized] OnChangeEvent m_OnValueChanged;

        public SubmitEvent onEndEdit
        {
            get => m_OnEndEdit ??= new SubmitEvent();
            set => m_OnEndEdit = value;
        }

        public OnChangeEvent onValueChanged
        {
            get => m_OnValueChanged ??= new OnChangeEvent();
            set => m_OnValueChanged = value;
        }

        public string text
        {
            get => m_Text;
            // Unlike Unity's, this setter applies no character limit or validation and writes the
            // text straight into textComponent; nothing here raises onEndEdit.
            set
            {
                string v = value ?? "";
                if (m_Text == v) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
