// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): a value kept between 0 and 1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
