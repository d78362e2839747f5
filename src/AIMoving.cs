/*
 * Computes how far an object should move upward in one frame to close in on a target height, with
 * faster tiers when far behind and optional easing when stopping.
 */
using UnityEngine;

public class AIMoving
{
    public static float arrivalDistance = 5f;

    public static float slowDownDistance = 1f;

    private static float min = 0.01f;

    /// <summary>
    /// Set once, when the class is first used, to 80% of GameControl.Max_Move_Speed.
    /// </summary>
    private static float maxSpeeds = GameControl.Max_Move_Speed * 0.8f;

    public GameObject target;

    private static Vector3 desiredVelocity;

    /// <summary>
    /// Returns zero when the target is at or below curPY. With m = maxSpeeds: a distance of 15
    /// gives m*(1.7+3)*dt, a distance of 8 gives 1.2*m*dt, and a distance of 2 with isStop gives
    /// m*2/3*dt. In every other case it steps m*dt only if that step stays short of the target, and
    /// otherwise returns zero rather than snapping.
    /// </summary>
    public static float getArriveY(float dt, float curPY, float targetPY, bool isStop = false)
    {
        float moveY = 0f;
        float distance = targetPY - curPY;
        if (distance > 0f)
        {
            if (distance > 12f)
            {
                moveY = maxSpeeds * (1.7f + (distance - 12f)) * dt;
            }
            else if (distance > 7f)
            {
                moveY = maxSpeeds * 1.2f * dt;
            }
            else if (distance < 3f && isStop)
            {
                moveY = maxSpeeds * distance / 3f * dt;
            }
            else if (distance > maxSpeeds * dt)
            {
                moveY = maxSpeeds * dt;
            }
        }
        return moveY;
    }
}
