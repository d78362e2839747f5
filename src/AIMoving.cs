using UnityEngine;

public class AIMoving
{
    public static float arrivalDistance = 5f;

    public static float slowDownDistance = 1f;

    private static float min = 0.01f;

    private static float maxSpeeds = GameControl.Max_Move_Speed * 0.8f;

    public GameObject target;

    private static Vector3 desiredVelocity;

    public static float getArriveY(float dt, float curPY, float targetPY, bool isStop = false)
    {
        float num = 0f;
        float num2 = targetPY - curPY;
        if (num2 > 0f)
        {
            if (num2 > 12f)
            {
                num = maxSpeeds * (1.7f + (num2 - 12f)) * dt;
            }
            else if (num2 > 7f)
            {
                num = maxSpeeds * 1.2f * dt;
            }
            else if (num2 < 3f && isStop)
            {
                num = maxSpeeds * num2 / 3f * dt;
            }
            else if (num2 > maxSpeeds * dt)
            {
                num = maxSpeeds * dt;
            }
        }
        else
        {
        }
        return num;
    }
}
