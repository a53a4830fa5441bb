// Stand-in for the device's touch screen and screen (Unity input module): the text commands click, type, drag, send and show.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Commands
    {
        public static bool Execute(string line, TextWriter output)
        {
            string rest = line;
            string verb = Next(ref rest);
            string path = Next(ref rest);
            GameObject go;
            switch (verb)
            {
                case "click":
                    if ((go = Target(path, output)) != null)
                        Click(go, path, output);
                    return true;
                case "type":
                    if ((go = Target(path, output)) == null)
                        return true;
                    List<InputField> fields = Handlers<InputField>(go);
                    if (fields.Count == 0)
                        output.WriteLine("no InputField: " + path);
                    else if (!fields[0].IsInteractable())
                        output.WriteLine("not interactable: " + path);
                    else
                        fields[0].text = Unquote(rest.Trim());
                    return true;
                case "drag":
                    string toPath = Next(ref rest);
                    GameObject to;
                    if ((go = Target(path, output)) != null && (to = Target(toPath, output)) != null)
                        Drag(go, to);
                    return true;
                case "send":
                    string method = Next(ref rest);
                    string arg = Unquote(rest.Trim());
                    int n;
                    if ((go = Target(path, output)) == null)
                        return true;
                    if (arg.Length == 0)
                        go.SendMessage(method);
                    else if (int.TryParse(arg, out n))
                        go.SendMessage(method, n);
                    else
                        go.SendMessage(method, arg);
                    return true;
                case "show":
                    if (path.Length == 0)
                    {
                        foreach (Transform root in Transform.roots.ToArray())
                            Show(root, output);
                    }
                    else if ((go = Target(path, output)) != null)
                        Show(go.transform, output);
                    return true;
            }
            return false;
        }

        // 下一个词；可用双引号括起含空格的名字
        private static string Next(ref string rest)
        {
            rest = rest.TrimStart();
            bool quoted = rest.StartsWith('"');
            int start = quoted ? 1 : 0;
            int end = rest.IndexOf(quoted ? '"' : ' ', start);
            if (end < 0)
                end = rest.Length;
            string word = rest.Substring(start, end - start);
            rest = rest.Substring(Math.Min(end + 1, rest.Length));
            return word;
        }

        private static string Unquote(string s)
        {
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }

        private static GameObject Target(string path, TextWriter output)
        {
            GameObject go = Find(path);
            if (go == null)
                output.WriteLine("not found: " + path);
            else if (!go.activeInHierarchy)
                output.WriteLine("inactive: " + path);
            else
                return go;
            return null;
        }

        // ---- 查找：与 GameObject.Find 相同（"/A/B" 从根开始，"A/B" 可从任意层开始），但也找到未激活的，并且从不创建子物体；
        //      路径中的 "#N" 指上一级的第 N 个子物体（从 0 数，用于同名的克隆）

        private static GameObject Find(string path)
        {
            if (path.Trim('/').Length == 0)
                return null;
            string[] parts = path.Trim('/').Split('/');
            GameObject found = null;
            foreach (Transform root in Transform.roots.ToArray())
                found = Best(found, Search(root, parts, !path.StartsWith('/')));
            return found;
        }

        private static GameObject Search(Transform t, string[] parts, bool anyDepth)
        {
            GameObject found = Match(t, parts, 0);
            if (anyDepth)
                for (int i = 0; i < t.childCount; i++)
                    found = Best(found, Search(t.GetChild(i), parts, true));
            return found;
        }

        private static GameObject Match(Transform t, string[] parts, int k, int index = -1)
        {
            if (t.name != parts[k] && parts[k] != "#" + index)
                return null;
            if (k == parts.Length - 1)
                return t.gameObject;
            GameObject found = null;
            for (int i = 0; i < t.childCount; i++)
                found = Best(found, Match(t.GetChild(i), parts, k + 1, i));
            return found;
        }

        // 先找到的为准，但激活的优先
        private static GameObject Best(GameObject a, GameObject b)
        {
            return a == null || (b != null && b.activeInHierarchy && !a.activeInHierarchy) ? b : a;
        }

        private static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        private static void Show(Transform t, TextWriter output)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            foreach (Text text in Handlers<Text>(t.gameObject))
                if (!string.IsNullOrEmpty(text.text))
                    output.WriteLine(PathOf(t) + ": " + text.text.Replace("\r", "").Replace("\n", "\\n"));
            if (Handlers<Button>(t.gameObject).Count > 0 && !Labelled(t))
                output.WriteLine(PathOf(t) + ": [button]");
            for (int i = 0; i < t.childCount; i++)
                Show(t.GetChild(i), output);
        }

        // 物体或其子物体上有显示出来的文字
        private static bool Labelled(Transform t)
        {
            if (Handlers<Text>(t.gameObject).Exists(text => !string.IsNullOrEmpty(text.text)))
                return true;
            for (int i = 0; i < t.childCount; i++)
                if (Labelled(t.GetChild(i)))
                    return true;
            return false;
        }

        // ---- 事件：与 Unity 的 ExecuteEvents 和触摸输入模块的顺序相同

        // 物体上启用的 T 组件
        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy)
                return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (c is T && (b == null || b.enabled))
                    list.Add(c as T);
            }
            return list;
        }

        private static void Send<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> call) where T : class
        {
            foreach (T h in Handlers<T>(go))
            {
                try
                {
                    call(h, e);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex);
                }
            }
        }

        // 从 go 沿父链向上第一个有 T 的物体
        private static GameObject Handler<T>(GameObject go) where T : class
        {
            return Chain(go).Find(g => Handlers<T>(g).Count > 0);
        }

        private static GameObject SendUp<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> call) where T : class
        {
            GameObject h = Handler<T>(go);
            Send(h, e, call);
            return h;
        }

        private static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                list.Add(t.gameObject);
            return list;
        }

        // 手指移到 to 上：离开旧的、进入新的（共同父物体不收）
        private static void Hover(PointerEventData e, GameObject to)
        {
            List<GameObject> olds = Chain(e.pointerEnter), news = Chain(to);
            foreach (GameObject g in olds)
                if (!news.Contains(g))
                    Send<IPointerExitHandler>(g, e, (h, d) => h.OnPointerExit(d));
            e.pointerEnter = to;
            foreach (GameObject g in news)
                if (!olds.Contains(g))
                    Send<IPointerEnterHandler>(g, e, (h, d) => h.OnPointerEnter(d));
        }

        private static Vector2 Pos(GameObject go)
        {
            Vector3 p = go.transform.position;
            return new Vector2(p.x, p.y);
        }

        /// <summary>
        /// The press lands on the named object itself, with no raycast, and its position is the
        /// world position of its transform; Unity's touch input module raycasts from a screen point
        /// and also sends OnInitializePotentialDrag to the drag target.
        /// </summary>
        private static PointerEventData Press(GameObject go)
        {
            Input.downFrame = Time.frameCount + 1;
            PointerEventData e = new PointerEventData();
            e.position = Pos(go);
            e.eligibleForClick = true;
            Hover(e, go);
            GameObject pressed = SendUp<IPointerDownHandler>(go, e, (h, d) => h.OnPointerDown(d));
            e.pointerPress = pressed != null ? pressed : Handler<IPointerClickHandler>(go);
            e.pointerDrag = Handler<IDragHandler>(go);
            return e;
        }

        private static void Move(PointerEventData e, Vector2 p)
        {
            e.position = p;
            if (e.dragging)
                Send<IDragHandler>(e.pointerDrag, e, (h, d) => h.OnDrag(d));
        }

        // 抬起：先 PointerUp，再在同一物体上 Click 或在 over 上 Drop，触摸离开屏幕时再发 PointerExit
        private static void Release(PointerEventData e, GameObject over)
        {
            Input.upFrame = Time.frameCount + 1;
            Send<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d));
            if (e.pointerPress != null && e.pointerPress == Handler<IPointerClickHandler>(over) && e.eligibleForClick)
                Send<IPointerClickHandler>(e.pointerPress, e, (h, d) => h.OnPointerClick(d));
            else if (e.pointerDrag != null && e.dragging)
                SendUp<IDropHandler>(over, e, (h, d) => h.OnDrop(d));
            e.pointerPress = e.pointerDrag = null;
            e.dragging = false;
            SendUp<IPointerExitHandler>(e.pointerEnter, e, (h, d) => h.OnPointerExit(d));
            e.pointerEnter = null;
        }

        private static void Click(GameObject go, string path, TextWriter output)
        {
            GameObject target = Handler<IPointerClickHandler>(go);
            if (target == null)
                target = Handler<IPointerDownHandler>(go);
            if (target == null)
            {
                output.WriteLine("not clickable: " + path);
                return;
            }
            // Unity's event system still delivers the touch to a non-interactable Selectable and
            // leaves the component to ignore it; this command refuses the whole click and sends no
            // event.
            foreach (Selectable s in Handlers<Selectable>(target))
            {
                if (!s.IsInteractable())
                {
                    output.WriteLine("not interactable: " + path);
                    return;
                }
            }
            Release(Press(go), go);
        }

        private static void Drag(GameObject from, GameObject to)
        {
            PointerEventData e = Press(from);
            if (e.pointerDrag != null)
            {
                // Dragging starts at once, with no drag threshold, and no OnBeginDrag or OnEndDrag
                // is sent; Unity starts a touch drag only after the drag threshold is passed and
                // brackets the OnDrag calls with those two messages.
                e.dragging = true;
                // 拖的不是按下的物体时，按下的先抬起（Unity 的 ProcessDrag）
                if (e.pointerPress != e.pointerDrag)
                {
                    Send<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d));
                    e.eligibleForClick = false;
                    e.pointerPress = null;
                }
            }
            Vector2 a = Pos(from), b = Pos(to);
            // A real touch drag spans many frames, with OnDrag on each; here every event from
            // press to release is sent within one command, with just two moves: to the midpoint,
            // then onto the target.
            Move(e, new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2));
            Hover(e, to);
            Move(e, b);
            Release(e, to);
        }
    }
}
