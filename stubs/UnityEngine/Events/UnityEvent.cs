// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();

        public void RemoveAllListeners()
        {
            calls.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        // 调用时先复制一份，监听者在回调里增删不影响本次调用
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    /// <summary>
    /// This one has no AddListener or Invoke; Unity's UnityEvent&lt;T0&gt; has both, taking
    /// UnityAction&lt;T0&gt; listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
    }
}
