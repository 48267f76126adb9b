/*
 * Only sets up frame pacing and angles. Awake turns off vSync so the 60 fps target takes effect,
 * Start sets the angles to 0 and 360, and Update does nothing.
 */
using UnityEngine;

public class RotateCamera5 : MonoBehaviour
{
    public float wantedRotationAngle;
    public float currentRotationAngle;

    public Vector3 rotationFinal;

    public float degreesPerSecond;
    public float smoothSpeed = 1f;
    public bool check = true;

    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        check = true;
        currentRotationAngle = 0;
        wantedRotationAngle = 360;
    }

    private void Update()
    {
    }

    

}
