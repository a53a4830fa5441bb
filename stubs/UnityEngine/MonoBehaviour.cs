// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script component with messages, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableSent, started;

        private struct Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        private static readonly List<Pending> invokes = new List<Pending>();

        /// <summary>
        /// There is no check for an inactive GameObject here; Unity refuses to start a coroutine on
        /// an inactive GameObject and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Lifecycle.FindMessage(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutine.Start(this, Lifecycle.Call(this, m, null) as IEnumerator, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(this, c => c.routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, c => c.method == methodName);
        }

        // 到时按名字调用（对象未激活或脚本禁用也照样调用，与 Unity 相同）
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Pending { owner = this, method = methodName, at = Time.time + time });
        }

        internal static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (p.at > Time.time)
                    continue;
                invokes.Remove(p);
                if (p.owner.destroyed)
                    continue;
                MethodInfo m = Lifecycle.FindMessage(p.owner.GetType(), p.method, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                else
                    Lifecycle.Call(p.owner, m, null);
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
