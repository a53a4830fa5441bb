// Stand-in for UnityEngine.Input and KeyCode (Unity engine): there is no keyboard or mouse; touches come from the text commands.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A = 97
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }
}
