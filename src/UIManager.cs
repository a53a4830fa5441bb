/*
 * Keeps two name-keyed registries, one of UIBase views and one of UIHandler handlers, and opens,
 * closes and looks up views by name. ShowUI loads "Prefabs/UI/UI_<name>" under a Canvas when the
 * name is not registered. GetUI and GetHandler derive the key from the type name: GetUI drops its
 * first two characters, and GetHandler removes "Handler".
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 管理器——UI管理，面板切换，显示
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    /// <summary>
    /// View name to view. The first registration of a name wins.
    /// </summary>
    Dictionary<string, UIBase> UIDic = new Dictionary<string, UIBase>();

    Dictionary<string, UIHandler> HandlerDic = new Dictionary<string, UIHandler>();

    /// <summary>
    /// 注册新的UI界面，用于Awake方法
    /// </summary>
    /// <param name="name"></param>
    /// <param name="ui"></param>
    public void RegisterUI(string name, UIBase ui)
    {
        // A duplicate name is ignored, and the first registered view stays.
        if (!UIDic.ContainsKey(name))
        {
            UIDic.Add(name, ui);
        }
    }

    /// <summary>
    /// 注册新的UIHandler，用于Awake方法
    /// </summary>
    /// <param name="name"></param>
    /// <param name="handler"></param>
    public void RegisterHandler(string name, UIHandler handler)
    {
        if (!HandlerDic.ContainsKey(name))
        {
            HandlerDic.Add(name, handler);
        }
    }

    /// <summary>
    /// 去除注册的UI界面，OnDestroy方法中调用
    /// </summary>
    /// <param name="name"></param>
    public void RemoveUI(string name)
    {
        if (UIDic.ContainsKey(name))
        {
            // RemoveUI destroys the view's GameObject as well as unregistering it; RemoveHandler
            // only unregisters.
            GameObject.Destroy(UIDic[name].gameObject);
            UIDic.Remove(name);
        }
    }

    public void GenerateYinSiZhenCe()
    {
        // The prefab is instantiated only while IsOne is false, under the GameObject named
        // "Canvas".
        if (!SaveData.Instance.IsOne)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UserAgreement_Panel"), GameObject.Find("Canvas").transform);
        }
    }

    /// <summary>
    /// 去除注册的UIHandler，OnDestroy方法中调用
    /// </summary>
    /// <param name="name"></param>
    public void RemoveHandler(string name)
    {
        if (HandlerDic.ContainsKey(name))
        {
            HandlerDic.Remove(name);
        }
    }

    /// <summary>
    /// 激活UI界面
    /// </summary>
    /// <param name="name"></param>
    public void ShowUI(string name)
    {
        UIBase ui;
        // FindObjectOfType returns whichever active Canvas it finds first, which may differ from
        // the object named "Canvas" used above.
        var canvas = GameObject.FindObjectOfType<Canvas>().transform;

        //如果已经被注册
        if (UIDic.ContainsKey(name))
        {
            ui = UIDic[name];
        }
        else
        {
            print(name);
            // Example: ShowUI("BuyView") loads "Prefabs/UI/UI_BuyView". ShowUI does not add the
            // new view to UIDic itself, so a second call before that view registers creates
            // another copy.
            var uiTransform = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + "UI_" + name), canvas).transform;
            // Removing "(Clone)" makes the instance name equal the prefab name, such as
            // UI_TouristView.
            uiTransform.name = uiTransform.name.Replace("(Clone)", "");
            ui = uiTransform.GetComponent<UIBase>();
        }

        ui.Show();
    }

    /// <summary>
    /// 关闭UI界面
    /// </summary>
    /// <param name="name"></param>
    public void CloseUI(string name)
    {
        if (UIDic.ContainsKey(name))
        {
            // A name that is not registered is ignored.
            UIDic[name].Close();
        }
    }

    /// <summary>
    /// <typeparam name="T">UIBase的子类</typeparam>
    /// </summary>
    public T GetUI<T>() where T : UIBase
    {

        //自动截掉"UI"
        Debug.Log("aaa" + typeof(T).Name);
        // Example: UIPvpRankView gives "PvpRankView". A type name shorter than two characters
        // makes Substring throw.
        var name = typeof(T).Name.Substring(2);
        Debug.Log("cccc" + name);
        if (UIDic.ContainsKey(name))
        {
            return UIDic[name] as T;
        }
        return null;
    }

    /// <summary>
    /// <typeparam name="T">UIHandler的子类</typeparam>
    /// </summary>
    public T GetHandler<T>() where T : UIHandler
    {
        //自动截掉"Handler"
        var name = typeof(T).Name.Replace("Handler", "");
        // Example: MainGameViewHandler gives "MainGameView". Null is returned when the name is
        // missing or the stored handler is not a T.
        if (HandlerDic.ContainsKey(name))
        {
            return HandlerDic[name] as T;
        }
        return null;
    }
}
