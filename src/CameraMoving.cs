/*
 * Makes the camera follow the tagged Player vertically, keeping the offset measured at Start and
 * moving only upward through AIMoving.getArriveY. The caller drives it each frame with either
 * updateCamera, which chases the player, or doStop, which eases to a halt. The two share stopY:
 * updateCamera clears it, and the first doStop call afterward records the target height.
 */
using UnityEngine;

public class CameraMoving : MonoBehaviour
{
    private GameObject followGo;

    private float stopY;

    private float stopSY;

    private float moveSpeed = 0.015f;

    private Vector3 oSet = Vector3.zero;

    private float maxAddNum = 0.05f;

    private float minAddNum = -0.01f;

    private bool isFirst = true;

    private float stopMove = 2f;

    private void Start()
    {
        followGo = GameObject.FindGameObjectWithTag("Player");
        // Offset between camera and player at scene start, kept for every later target height.
        oSet = transform.localPosition - followGo.transform.localPosition;
    }

    public void doStop(float dt)
    {
        float num = followGo.transform.localPosition.y + oSet.y;
        // stopY is used as a "not yet recorded" marker, so the first doStop call after following
        // only records the target and does not move the camera.
        if (stopY != 0f)
        {
            // When the recorded height is above 2, the camera drifts up at most 2 more units in
            // total: stopSY accumulates each eased step, and the remaining distance is 2 minus
            // stopSY. For example, after 1.5 units it aims 0.5 above its current height.
            if (stopY > stopMove)
            {
                num = stopMove - stopSY;
                float arriveY = AIMoving.getArriveY(dt, gameObject.transform.localPosition.y, gameObject.transform.localPosition.y + num, true);
                stopSY += arriveY;
                transform.localPosition += arriveY * Vector3.up;
            }
            else
            {
                transform.localPosition += AIMoving.getArriveY(dt, gameObject.transform.localPosition.y, num, true) * Vector3.up;
            }
        }
        else
        {
            stopY = num;
            stopSY = 0f;
        }
    }

    public void updateCamera(float dt)
    {
        float targetY = followGo.transform.localPosition.y + oSet.y;
        transform.localPosition += AIMoving.getArriveY(dt, gameObject.transform.localPosition.y, targetY) * Vector3.up;
        // Marks that following has happened at least once, which allows restart() to reposition
        // the camera.
        isFirst = false;
        stopY = 0f;
    }

    public void restart()
    {
        // Leaves the camera where the scene placed it until updateCamera has run at least once.
        if (isFirst)
        {
            return;
        }
        transform.localPosition = new Vector3(0f, 0f, -10f);
    }

    public void addSpeed()
    {
        // Grows by 10% per call, for example from 0.015 to 0.0165, capped at
        // GameControl.Max_Move_Speed.
        moveSpeed *= 1.1f;
        if (moveSpeed > GameControl.Max_Move_Speed)
        {
            moveSpeed = GameControl.Max_Move_Speed;
        }
    }
}
