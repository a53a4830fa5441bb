// Stand-in for UnityEngine.UI.Button (Unity UI): a tap invokes onClick when active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // 运行时添加的监听不随 Instantiate 复制（与 Unity 相同）
        [NonSerialized] private ButtonClickedEvent m_OnClick;

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            onClick.Invoke();
        }
    }
}
