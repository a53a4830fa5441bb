// Stand-in for Unity's script lifecycle (Unity engine internals): message lookup, Awake/OnEnable/OnDisable on activation, Start/Update, end-of-frame Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        internal static int deferDepth;                                             // 场景构建中：不发消息
        internal static readonly List<Component> pending = new List<Component>();  // 构建中加上的组件，按创建顺序
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();   // 已 Awake 的，按 Awake 顺序
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        // 按名字找消息方法：先找最派生的类（含私有），找到即止；参数个数优先匹配 argc，否则无参的
        internal static MethodInfo FindMessage(Type type, string name, int argc)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, name, argc), out m))
                return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo zero = null;
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition)
                        continue;
                    int n = mi.GetParameters().Length;
                    if (n == argc)
                        m = mi;
                    else if (n == 0)
                        zero = mi;
                }
                m = m ?? zero;
            }
            messages[(type, name, argc)] = m;
            return m;
        }

        // 异常只记录，帧继续
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        // 只留栈的前几行游戏和替身代码（去掉 .NET 自己的几层）；内层异常也列出
        internal static void LogException(Exception e)
        {
            string text = string.Empty;
            for (Exception x = e; x != null; x = x.InnerException)
            {
                List<string> lines = new List<string>(Array.FindAll((x.StackTrace ?? string.Empty).Split('\n'), l => !l.Contains(" System.") && !l.Contains(" InvokeStub_")));
                text += (text.Length > 0 ? "\n ---> " : string.Empty) + x.GetType().Name + ": " + x.Message + "\n" + string.Join("\n", lines.GetRange(0, Math.Min(3, lines.Count)));
            }
            Debug.LogError(text);
        }

        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, args.Length);
            // IEnumerator Start() 之类作为协程运行，与 Unity 相同
            if (m != null && Call(mb, m, m.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
                Coroutine.Start(mb, routine, null);
        }

        // AddComponent 之后
        internal static void Added(Component c)
        {
            if (deferDepth > 0)
                pending.Add(c);
            else if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                Serialized.Fill(mb);
                Wake(mb);
            }
        }

        // Instantiate 出来的一棵树进入场景
        internal static void Entered(GameObject root, List<Component> added)
        {
            if (deferDepth > 0)
                pending.AddRange(added);
            else if (root.activeInHierarchy)
                Activate(root);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was && !now)
                Deactivate(go.transform);
            else if (!was && now && deferDepth == 0)
                Activate(go);
        }

        // 先给整棵（激活的）子树补空引用，再逐个 Awake + OnEnable
        private static void Activate(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go.transform, list);
            foreach (MonoBehaviour mb in list)
                Serialized.Fill(mb);
            foreach (MonoBehaviour mb in list)
                Wake(mb);
        }

        private static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeSelf)
                return;
            foreach (Component c in t.gameObject.components)
                if (c is MonoBehaviour mb)
                    list.Add(mb);
            foreach (Transform child in t.children)
                Collect(child, list);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                live.Add(mb);
                Send(mb, "Awake");
            }
            if (!mb.enableSent && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        // 变为未激活：OnDisable，并停掉协程（与 Unity 相同）
        private static void Deactivate(Transform t)
        {
            foreach (Component c in t.gameObject.components.ToArray())
                if (c is MonoBehaviour mb)
                    Disable(mb);
            foreach (Transform child in t.children.ToArray())
                Deactivate(child);
        }

        private static void Disable(MonoBehaviour mb)
        {
            Coroutine.Stop(mb, c => true);
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (mb.enabled)
                Wake(mb);
            else if (mb.enableSent)
            {
                mb.enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        // 场景构建结束：先补空引用（新造的子物体也算进来），再按创建顺序 Awake + OnEnable
        internal static void ActivatePending()
        {
            // Scripts wake here in creation order; Unity promises no order between scripts unless
            // a script execution order is set.
            deferDepth++;
            try
            {
                for (int i = 0; i < pending.Count; i++)
                    Serialized.Fill(pending[i]);
            }
            finally
            {
                deferDepth--;
            }
            Component[] list = pending.ToArray();
            pending.Clear();
            foreach (Component c in list)
                if (c is MonoBehaviour mb)
                    Wake(mb);
        }

        internal static void StartAndUpdate()
        {
            MonoBehaviour[] list = live.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (mb.enableSent && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in list)
                if (mb.enableSent && mb.started && !mb.destroyed)
                    Send(mb, "Update");
        }

        internal static void SendToAll(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in live.ToArray())
                if (!mb.destroyed)
                    Send(mb, name, args);
        }

        internal static void QueueDestroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !toDestroy.Contains(o))
                toDestroy.Add(o);
        }

        internal static void FlushDestroy()
        {
            for (int i = 0; i < toDestroy.Count; i++)
                DestroyNow(toDestroy[i]);
            toDestroy.Clear();
            live.RemoveAll(mb => mb.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            // A Transform is skipped silently; Unity also refuses to destroy a Transform, but logs
            // an error saying so.
            if (o.destroyed || o is Transform)
                return;
            if (o is GameObject go)
            {
                Deactivate(go.transform);
                List<Object> all = new List<Object>();
                Gather(go.transform, all);
                foreach (Object x in all)
                    if (x is MonoBehaviour mb && mb.awoken)
                        Send(mb, "OnDestroy");
                foreach (Object x in all)
                    x.destroyed = true;
                Transform p = go.transform.parentT;
                (p != null ? p.children : Transform.roots).Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken)
                        Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                o.destroyed = true;
        }

        private static void Gather(Transform t, List<Object> all)
        {
            all.Add(t.gameObject);
            all.AddRange(t.gameObject.components);
            foreach (Transform child in t.children)
                Gather(child, all);
        }
    }
}
