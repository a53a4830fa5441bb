/*
 * Routes named messages to callbacks through a static dictionary shared by every instance.
 * Registering appends a Notification to that message's delegate chain, and sending invokes the
 * chain with null or the given param.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NotifyManager : MonoBehaviour
{
    /// <summary>
    /// Entries are never removed here, so registered callbacks last for the app's lifetime, across
    /// scene loads.
    /// </summary>
    static Dictionary<string, Notification> callbacks = new Dictionary<string, Notification>();

    // Use this for initialization
    void Start()
    {

    }

    public static void RegisterNotification(string message, Notification method)
    {
        if (callbacks.ContainsKey(message))
        {
            callbacks[message] += method;
        }
        else
        {
            callbacks.Add(message, method);
        }
    }

    public static void SendNotification(string message)
    {
        if (callbacks.ContainsKey(message))
        {
            // Messages with no registration are ignored.
            callbacks[message](null);
        }
    }

    public static void SendNotification(string message, object param)
    {
        if (callbacks.ContainsKey(message))
        {
            callbacks[message](param);
        }
    }
}
