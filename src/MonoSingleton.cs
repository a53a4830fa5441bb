/*
 * Base class that gives each subclass type one shared instance. The first Instance read looks the
 * instance up in the scene, logs an error when there are several, and creates a new GameObject
 * holding the component when there are none. OnDestroy clears the cached reference so the next
 * read looks it up again.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            lock (lockItem)
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (FindObjectsOfType<T>().Length > 1)
                    {
                        UnityEngine.Debug.LogError(typeof(T).Name + "的实例在当前场景不唯一");
                    }
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }

    public void Awake()
    {
        // This keeps the component's GameObject alive across scene loads, so the cached instance
        // outlives scene changes.
        DontDestroyOnLoad(this);
    }

    public void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Static fields of a generic type exist once per closed type, so each subclass T has its own
    /// lock.
    /// </summary>
    private static object lockItem = new object();

}
