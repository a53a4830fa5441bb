/*
 * Base for views: each registers with UIManager under ViewName on Awake, and Show, Close and
 * ChangeUI toggle its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(HandlerCreator))]
public class UIBase : MonoBehaviour
{
    public string ViewName;
    public delegate void OrderCallback();

    public void Awake()
    {
        UIManager.Instance.RegisterUI(ViewName, this);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        // Moving to the last sibling draws the view above its siblings under the same parent.
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换页面，将name对应的页面打开
    /// </summary>
    /// <param name="name"></param>
    /// <param name="closeSelf">是否关闭自身</param>
    public void ChangeUI(string name,bool closeSelf=false)
    {
        // The target is shown before this view closes; with closeSelf false both stay active, with
        // the target on top.
        UIManager.Instance.ShowUI(name);
        if (closeSelf)
        {
            Close();
        }
    }


}
