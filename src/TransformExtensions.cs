/*
 * Turns a transform about z so that a given local direction faces a target in the XY plane.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
    {
        self.LookAt2D(target.position, forward);

    }

    public static void LookAt2D(this Transform self, Vector3 target, Vector2 forward)
    {
        float forwardDiffDeg = GetForwardDiffPoint(forward);

        Vector3 look = target - self.position;
        float deg = Mathf.Atan2(look.y, look.x) * Mathf.Rad2Deg;
        // With forward up, a target straight to the right gives 0 - 90 = -90 degrees.
        self.rotation = Quaternion.AngleAxis(deg - forwardDiffDeg, Vector3.forward);
    }

    static float GetForwardDiffPoint(Vector2 forward)
    {
        // Only an exact up gets an offset; any other vector is treated as facing right.
        if (object.Equals(forward, Vector2.up))
            return 90.0f;
        else if (object.Equals(forward, Vector2.right))
            return 0.0f;
        
        return 0.0f;
    }
}
