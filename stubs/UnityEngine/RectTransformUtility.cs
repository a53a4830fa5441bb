// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen point against a rect's stored position and sizeDelta (centred).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam, pivot, rotation and scale and always returns true; Unity casts a camera
            // ray onto the rect's plane and can return false.
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local);
            Vector2 size = rect.sizeDelta;
            return System.Math.Abs(local.x) <= size.x / 2 && System.Math.Abs(local.y) <= size.y / 2;
        }
    }
}
