/*
 * Lifts a Vector2 into 3D with z set to zero.
 */
using UnityEngine;

public static class VectorExtension
{
    public static Vector3 ToVector3(this Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }
}
