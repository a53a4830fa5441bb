// Stand-in for UnityEngine.UI.Slider (Unity UI): a value kept between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // Unlike Unity, no onValueChanged event fires here, and minValue has no setter.
            m_Value = input < m_MinValue ? m_MinValue : input > m_MaxValue ? m_MaxValue : input;
        }
    }
}
