/*
 * Turns this object about the world Y axis in 90-degree steps in response to the static
 * giroDerecha and giroIzda flags of UIManagerScriptDesign. When check is true, a set flag starts a
 * turn and clears the opposite flag. The flag itself is cleared once the angle is within 3 degrees
 * of the target without passing it, and that frees check for the next turn. Every frame the
 * current angle eases toward the target.
 */
using UnityEngine;

public class RotateCamera4 : MonoBehaviour
{
    public float wantedRotationAngle;
    public float currentRotationAngle;
    public float speed = 0.1f;

    public bool check = true;

    private void Start()
    {
        check = true;
    }

    private void Update()
    {
        if (UIManagerScriptDesign.giroDerecha == true)
        {
            if (check == true)
            {
                // Each step starts from the previous target, not from the eased angle. This keeps
                // targets 90 apart even when the last turn ended up to 3 degrees short.
                currentRotationAngle = wantedRotationAngle;
                wantedRotationAngle = currentRotationAngle + 90;

                check = false;
                UIManagerScriptDesign.giroIzda = false;
            }
            else
            {
                // Example: a target of 90 and a current angle of 88.5 leave a gap of 1.5, so the
                // turn counts as done.
                if (wantedRotationAngle - currentRotationAngle < 3 && wantedRotationAngle >= currentRotationAngle)
                {
                    UIManagerScriptDesign.giroDerecha = false;
                    check = true;
                }
                else
                {
                    check = false;

                }
            }
        }

        if (UIManagerScriptDesign.giroIzda == true)
        {
            if (check == true)
            {
                currentRotationAngle = wantedRotationAngle;
                wantedRotationAngle = currentRotationAngle - 90;

                check = false;
                UIManagerScriptDesign.giroDerecha = false;
            }
            else
            {
                if (wantedRotationAngle - currentRotationAngle > -3 && wantedRotationAngle <= currentRotationAngle)
                {
                    UIManagerScriptDesign.giroIzda = false;
                    check = true;
                }
                else
                {
                    check = false;

                }
            }
        }



        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, speed * Time.deltaTime);
        transform.rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
    }
}
