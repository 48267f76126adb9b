/*
 * Eases this transform's yaw toward a target that shifts by 90 degrees for each turn request,
 * reading UIManagerScript.giroDerecha and giroIzda as triggers. The check flag separates the frame
 * that sets a new target from the frames that wait for the angle to arrive. Every frame, LerpAngle
 * moves the current angle part of the way, and the rotation is rebuilt from it.
 */
using UnityEngine;

public class RotateCamera3 : MonoBehaviour
{
    public float wantedRotationAngle; //Rotation angle that is desired
    public float currentRotationAngle; //Current rotation angle that will change over time
    public float speed = 0.1f;
    public bool check = true;

    void Start()
    {
        check = true;
    }

    void Update()
    {
        if (UIManagerScript.giroDerecha)
        {
            if (check)
            {
                // The current angle snaps to the previous target before the new target is set, so
                // each turn starts from where the last one was headed; clearing the opposite flag
                // keeps the two directions from mixing.
                currentRotationAngle = wantedRotationAngle;
                wantedRotationAngle = currentRotationAngle + 90f;
                check = false;
                UIManagerScript.giroIzda = false;
            } else
            {
                // Counts as done when the angle is within 3 degrees below the target, for example
                // target 90 and current 87.5. The flag then drops and check re-arms for the next
                // press.
                if (wantedRotationAngle - currentRotationAngle < 3f && wantedRotationAngle >= currentRotationAngle)
                {
                    UIManagerScript.giroDerecha = false;
                    check = true;
                }
                else
                {
                    check = false;
                }
            }
            
        }
        if (UIManagerScript.giroIzda)
        {
            if (check)
            {
                currentRotationAngle = wantedRotationAngle;
                wantedRotationAngle = currentRotationAngle - 90f;
                check = false;
                UIManagerScript.giroDerecha = false;
            }
            else
            {
                // Mirror test for a left turn: the current angle must sit less than 3 degrees
                // above the target.
                if (wantedRotationAngle - currentRotationAngle > -3f && wantedRotationAngle <= currentRotationAngle)
                {
                    UIManagerScript.giroIzda = false;
                    check = true;
                }
                else
                {
                    check = false;
                }
            }
        }

        //We smoothly rotate towards the wanted angle with the Mathf.LerpAngle()
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, speed * Time.deltaTime);

        //The current euler angle is changed and converted into a quaternion
        transform.rotation = Quaternion.Euler(0, currentRotationAngle, 0);
    }
}
