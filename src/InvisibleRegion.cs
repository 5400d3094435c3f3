/*
 * One invisibility zone, kept as a center and radius along x.
 */
using UnityEngine;

internal class InvisibleRegion : MonoBehaviour
{
    float Center;
    float Radius;

    internal void SetCenter(float center)
    {
        Center = center;
    }

    internal void SetRadius(float radius)
    {
        Radius = radius;
    }

    public bool IsInside(Vector3 position)
    {
        return GetVisionK(position) < 0.0001f;
    }

    public float GetVisionK(Vector3 position)
    {
        // Center 5, radius 2: x=6 gives 0, x=7.5 gives 0.5, x=9 gives 1.
        return Mathf.Clamp01(Mathf.Abs(position.x - Center) - Radius);
    }
}
