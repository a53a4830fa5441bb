// Stand-in for UnityEngine.YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation (Unity engine): coroutines stepped once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // 场景异步加载：进度几帧内升到 0.9，允许激活后才加载
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unlike Unity's AsyncOperation, this one has no completed event and no priority.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal bool done;
        private object wait;
        private float resumeAt;
        private int frame;

        private Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
        }

        // 第一步在 StartCoroutine 里立即执行，与 Unity 相同
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
                return null;
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, method);
            running.Add(c);
            c.Step();
            return c;
        }

        private void Step()
        {
            frame = Time.frameCount;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Lifecycle.LogException(e);
                done = true;
                return;
            }
            wait = routine.Current;
            if (wait is IEnumerator nested)
                wait = Start(owner, nested, null);
            else if (wait is WaitForSeconds w)
                resumeAt = Time.time + w.seconds;
        }

        private bool Ready
        {
            get
            {
                if (wait is WaitForSeconds)
                    return Time.time >= resumeAt;
                if (wait is Coroutine c)
                    return c.done;
                if (wait is AsyncOperation a)
                    return a.isDone;
                return true;   // null、数字等：下一帧
            }
        }

        internal static void RunAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                    continue;
                if (c.owner.destroyed)
                    c.done = true;
                else if (c.frame != Time.frameCount && c.Ready)
                    c.Step();
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
                if (ReferenceEquals(c.owner, owner) && match(c))
                    c.done = true;
        }
    }
}
