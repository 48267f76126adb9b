/*
 * Hides objeto during Awake whenever UIManagerSelScript.var_design is 0.
 */
using UnityEngine;

public class ControlFuenSuelo : MonoBehaviour
{

    public GameObject objeto;


    void Awake()
    {
        if (UIManagerSelScript.var_design == 0)
        {
            objeto.SetActive(false);

        }
    }
    void Start()
    {

    }
}
