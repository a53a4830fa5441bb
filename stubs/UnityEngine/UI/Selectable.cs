// Stand-in for UnityEngine.UI.Selectable (Unity UI): the interactable flag shared by buttons, sliders and fields.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] protected bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // Unity 的 targetGraphic：这里就是同一物体上的 Image
        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }
    }
}
