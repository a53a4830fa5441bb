// Stand-in for UnityEngine.AndroidJavaProxy (Unity's Android JNI bridge): a Java interface implemented in C#; the bridge stand-in calls its methods by name.
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        // As Unity does for a Java call: the C# method of that name, public or not, gets the arguments.
        internal object Invoke(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null)
            {
                Debug.LogWarning("AndroidJavaProxy: no method " + methodName + " on " + GetType().Name);
                return null;
            }
            return method.Invoke(this, args);
        }
    }
}
