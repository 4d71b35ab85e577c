// Stands in for Unity's InputField (UnityEngine.UI): setting text to a new string fires onValueChanged; onEndEdit fires when editing ends (typing is the player stand-in's `type`).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        private string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value ?? "";
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
