// Stand-in for the engine's UI members that name a Camera (UnityEngine): the canvas camera, the pointer's camera and
// RectTransformUtility, which takes a screen point as a point on the rectangle's plane (the camera is not used).
namespace UnityEngine
{
    public sealed partial class Canvas
    {
        public Camera worldCamera { get; set; }
    }

    public static partial class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public partial class PointerEventData
    {
        public Camera enterEventCamera { get; set; }
    }
}
