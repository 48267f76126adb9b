/*
 * On start, reshapes the floor for levels 401 to 408: lines are moved or hidden, custom_plane is
 * rescaled, and camera or SphereCamera is moved. Other levels keep the scene as placed.
 */
using UnityEngine;

public class ConfigSuelo : MonoBehaviour
{

    public GameObject linea1;
    public GameObject linea2;
    public GameObject linea3;
    public GameObject linea4;
    public GameObject linea5;

    public GameObject custom_plane;
    public GameObject camera;
    public GameObject SphereCamera;

    // Start is called before the first frame update
    void Start()
    {
        if (ControladorJuego.nivelActual == 401 || ControladorJuego.nivelActual == 402 || ControladorJuego.nivelActual == 403 || ControladorJuego.nivelActual == 404)
        {
            linea1.transform.localPosition = new Vector3(0, 0, 20.0f);
            linea2.SetActive(false);
            linea4.SetActive(false);
            linea5.transform.localPosition = new Vector3(0, 0, 60.0f);

            custom_plane.transform.localScale = new Vector3(1.4f, 0.95f, 1.4f);

            camera.transform.localPosition = new Vector3(14.9f, 23f, -16.9f);
        }


        // Levels 405 to 408 keep linea1, linea2 and linea3 where placed and move SphereCamera
        // instead of camera.
        if (ControladorJuego.nivelActual == 405 || ControladorJuego.nivelActual == 406 || ControladorJuego.nivelActual == 407 || ControladorJuego.nivelActual == 408)
        {
            linea4.SetActive(false);
            linea5.transform.localPosition = new Vector3(0, 0, 60.0f);

            custom_plane.transform.localScale = new Vector3(1.4f, 0.95f, 1.4f);

            SphereCamera.transform.localPosition = new Vector3(40f, 10f, 30f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
