/*
 * On a piece marked esPiezaFija, swaps the renderer material of objeto to materialFijo in Start
 * and, when UIManagerSelScript.var_design is 0, moves objeto to layer 0.
 */
using UnityEngine;

public class ControlFijo : MonoBehaviour
{

    public GameObject objeto;
    public bool esPiezaFija;
    public Material materialFijo;

    void Awake()
    {

    }
    void Start()
    {
        if (esPiezaFija)
        {
            objeto.GetComponent<Renderer>().material = materialFijo;
            if (UIManagerSelScript.var_design == 0)
            {
                //verificando el modo edicion cambia a suelo
                objeto.layer = 0;
            }

        }

    }
}
