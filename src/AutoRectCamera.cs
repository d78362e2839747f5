/*
 * At start, sets the camera viewport to full height and a width equal to height divided by width;
 * for example, a 1920x1080 screen gives a width of 0.5625, anchored left.
 */
using UnityEngine;

public class AutoRectCamera : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Camera>().rect = new Rect(0f, 0f, (float)Screen.height / Screen.width, 1f);
    }

    private void Update()
    {
    }
}
