/*
 * Every frame, turns this transform by 1.5 degrees around targetObject's vertical axis and moves
 * targetAngle toward zero by the same amount; the sign of targetAngle picks the direction.
 */
using UnityEngine;

public class RotateCamera1 : MonoBehaviour
{
    // Declare the object you want to rotate around
    public GameObject targetObject;

    // Declare the rotation step (in degrees per frame)
    private const float rotationAmount = 1.5f;

    public float targetAngle = 90.0f;

    // Update is called once per frame
    void Update()
    {
        Rotate();

    }

    protected void Rotate()
    {
        // Starting from 90, the counter reaches exactly 0 after 60 frames, and the rotation then
        // stops.
        if (targetAngle > 0)
        {
            transform.RotateAround(targetObject.transform.position, Vector3.up, -rotationAmount);
            targetAngle -= rotationAmount;
        } else if(targetAngle < 0)
        {
            transform.RotateAround(targetObject.transform.position, Vector3.up, rotationAmount);
            targetAngle += rotationAmount;
        }
    }
}
