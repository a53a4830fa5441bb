/*
 * Creates and registers the handler paired with a view when this object wakes.
 */
using System;
using UnityEngine;

public class HandlerCreator : MonoBehaviour
{
    public string HandlerName;
    public UIBase ViewComponent;

    void Awake()
    {
        if (!string.IsNullOrEmpty(HandlerName))
        {
            // HandlerName plus "Handler" must name a type with a UIBase constructor:
            // "AchievementView" yields AchievementViewHandler.
            UIHandler handler = Activator.CreateInstance(Type.GetType(HandlerName + "Handler"), new object[] { ViewComponent }) as UIHandler;
            UIManager.Instance.RegisterHandler(HandlerName, handler);
        }
    }
}
