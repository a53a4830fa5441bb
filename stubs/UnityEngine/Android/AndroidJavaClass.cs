// Stand-in for UnityEngine.AndroidJavaClass (Unity's Android JNI bridge): a Java class, answered by the AndroidJavaObject stand-in.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
