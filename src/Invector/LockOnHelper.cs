/*
 * Finds a point above the center of a target's collider bounds, raised by a fraction of the
 * bounds' diagonal, in world space or in canvas coordinates.
 */
using UnityEngine;

namespace Invector
{
    public static class LockOnHelper
    {
        public static Vector2 GetScreenPointOffBoundsCenter(this Transform target, Canvas canvas, Camera cam, float _heightOffset)
        {
            Bounds b = target.GetComponent<Collider>().bounds;
            Vector3 center = b.center;
            // The diagonal scales the lift to the collider's size: a 1×2×1 box gives about 2.45,
            // so a factor of 0.5 lifts the point about 1.22.
            float Offset = Vector3.Distance(b.min, b.max);
            Vector3 worldPoint = center + new Vector3(0, Offset * _heightOffset, 0);
            var CanvasRect = canvas.transform as RectTransform;
            Vector2 viewportPoint = cam.WorldToViewportPoint(worldPoint);
            // Maps viewport 0..1 onto the canvas size with the origin at its center, so viewport
            // 0.5 gives 0.
            Vector2 screenPoint = new Vector2((viewportPoint.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f), (viewportPoint.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f));
            return screenPoint;
        }

        public static Vector3 GetPointOffBoundsCenter(this Transform target, float _heightOffset)
        {
            Bounds b = target.GetComponent<Collider>().bounds;
            Vector3 center = b.center;
            float Offset = Vector3.Distance(b.min, b.max);
            Vector3 worldPoint = center + new Vector3(0, Offset * _heightOffset, 0);
            return worldPoint;
        }
    }
}
