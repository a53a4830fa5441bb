// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are build functions registered by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();
        private static string queued;

        // 替身专用：场景的内容由 build 造出
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // 与 Unity 相同，在下一帧开始时加载
        public static void LoadScene(string name)
        {
            queued = name;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            loading.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        // 每帧开始：进度每帧加 0.3 直到 0.9；允许激活后加载场景并完成
        internal static void Tick()
        {
            if (queued != null)
            {
                string name = queued;
                queued = null;
                Load(name);
            }
            foreach (KeyValuePair<string, AsyncOperation> pair in loading.ToArray())
            {
                AsyncOperation op = pair.Value;
                // Unity's progress follows real loading. Here, starting from 0, three Ticks give
                // 0.3, 0.6 and 0.9, and the scene loads on the next Tick once allowSceneActivation
                // is true.
                if (op.progress < 0.9f)
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loading.Remove(pair);
                    Load(pair.Key);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        // 销毁当前场景（DontDestroyOnLoad 的除外），构建新场景时不发消息，之后补引用、Awake、OnEnable
        private static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (Transform root in Transform.roots.ToArray())
                if (!root.gameObject.dontDestroy)
                    Lifecycle.DestroyNow(root.gameObject);
            Lifecycle.deferDepth++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Lifecycle.LogException(e);
            }
            finally
            {
                Lifecycle.deferDepth--;
            }
            Lifecycle.ActivatePending();
        }
    }
}
