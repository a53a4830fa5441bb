// Stand-in for UnityEngine.UI.GridLayoutGroup (Unity UI): its layout settings; places the active children in rows from the upper left.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] private Vector2 m_CellSize = new Vector2(100, 100);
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

        // Unity 在布局重建时排；这里每帧排一次
        private void Update()
        {
            int k = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                    continue;
                // With constraintCount 2, 100-unit cells and spacing (10,5), the third active
                // child sits at (0,-105); unlike Unity, there is no padding or resizing.
                child.localPosition = new Vector3(k % m_ConstraintCount * (m_CellSize.x + m_Spacing.x), -(k / m_ConstraintCount) * (m_CellSize.y + m_Spacing.y), 0);
                k++;
            }
        }
    }
}
