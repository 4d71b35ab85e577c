// Stands in for Unity's Slider (UnityEngine.UI): value is kept as set and a change fires onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        private float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            if (m_Value == input)
            {
                return;
            }
            m_Value = input;
            m_OnValueChanged.Invoke(input);
        }
    }
}
