/*
 * Turns this transform around centro's position, about the world up axis, whenever
 * UIManagerScript.giroDerecha or giroIzda is set, easing each turn to a stop. Each physics step
 * rotates by twice the sine of the remaining angle, so the steps shrink as the turn nears its end.
 * The turn ends, and its flag clears, once the remaining angle is 1 degree or less.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public Transform superficie;

    public Transform from;
    public Transform to;

    public GameObject centro;

    public Transform center;

    public Vector3 desiredPosition;
    public float valory;
    public float angulo;
    public float anguloOld;
    public bool primeraVez;
    public bool check1;

    public float speed = 3f;
    public Vector3 axis = Vector3.right;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;
    public static int giro = 0;

    public float targetAngle = 91f;
    public float targetAngle1 = -91f;
    public float rotationinicial = 1.5f;
    public float rotationAmount = 1.5f;

    public float ang;
    public float descenso;

    void Start()
    {
        center = centro.transform;
        radius = 2.0f;
        primeraVez = true;
        check1 = false;
        giro = 1;
    }


    void FixedUpdate()
    {
        if (UIManagerScript.giroDerecha)
        {
            // For example, at 91 the step is about 2.0 degrees and at 30 it is 1.0. The steps keep
            // shrinking, so about 90 degrees are covered before the counter falls to 1.
            if (targetAngle > 1.0f)
            {
                float sig1 = Mathf.Sin(targetAngle * Mathf.PI / 180f);
                rotationAmount = 2*sig1;

                transform.RotateAround(center.position, Vector3.up, -rotationAmount);
                targetAngle -= rotationAmount;

            }
            else
            {
                // Resetting the counter to 91 readies the next right turn, and clearing the flag
                // stops this one.
                targetAngle = 91.0f;
                UIManagerScript.giroDerecha = false;
                rotationAmount = rotationinicial;
            }
        }
        if (UIManagerScript.giroIzda)
        {
            // Mirrors the right turn: targetAngle1 is negative, so -2·sin gives a positive step
            // and the counter climbs toward -1.
            if (targetAngle1 < -1.0f)
            {
                float sig1 = Mathf.Sin(targetAngle1 * Mathf.PI / 180f);
                rotationAmount = -2 * sig1;

                transform.RotateAround(center.position, Vector3.up, rotationAmount);
                targetAngle1 += rotationAmount;

            }
            else
            {
                targetAngle1 = -91.0f;
                UIManagerScript.giroIzda = false;
                rotationAmount = rotationinicial;
            }
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        
    }
    
}
