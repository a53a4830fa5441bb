/*
 * Lazily creates one instance per type T on first Instance access, under a lock, by invoking T's
 * non-public parameterless constructor through reflection.
 */
using System;
using System.Reflection;

public class Singleton<T>  where T : Singleton<T>
{
    private static object lockItem = new object();

    private static T instance;

    public static T Instance
    {
        get
        {
            lock (lockItem)
            {
                if (instance == null)
                {
                    // Only non-public instance constructors are searched. Without a parameterless
                    // one, the getter throws an exception saying a private one is required.
                    ConstructorInfo[] cs = typeof(T).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance);
                    ConstructorInfo c = Array.Find(cs, item => item.GetParameters().Length == 0);
                    if (c == null)
                    {
                        throw new Exception(typeof(T).Name + "必须含有私有无参构造函数");
                    }


                    instance = c.Invoke(null) as T;
                }
                return instance;
            }
        }
    }

}
