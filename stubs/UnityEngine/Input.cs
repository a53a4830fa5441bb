// Stand-in for UnityEngine.Input and KeyCode (Unity engine): there is no keyboard; the touch commands press and release the mouse button for the next frame.
namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97
    }

    public static class Input
    {
        // 触摸命令按下、抬起后的那一帧（命令在两帧之间执行）
        internal static int downFrame = -1, upFrame = -1;

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Time.frameCount == downFrame;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Time.frameCount == upFrame;
        }
    }
}
