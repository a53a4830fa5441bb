// Stand-in for UnityEngine.UI.GridLayoutGroup (Unity UI): remembers its layout settings (nothing is laid out).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] private int m_ConstraintCount = 2;
        [SerializeField] private Vector2 m_Spacing;

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = value < 1 ? 1 : value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }
}
