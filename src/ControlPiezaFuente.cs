/*
 * In Awake, when UIManagerSelScript.var_design is 0, tags objeto "Map" and sets its layer to 0, or
 * to "Suelo1" if indicadorSuelo1 is set. It then creates a child from prefabAguaControl on this
 * piece's pivot at unit local scale, and passes the four cascada flags and color to the child's
 * AguaControlFuente.
 */
using UnityEngine;

public class ControlPiezaFuente : MonoBehaviour
{

    public GameObject objeto;

    public bool indicadorSuelo1;

    public GameObject prefabAguaControl;
    private GameObject Agua;

    public bool cascada1;
    public bool cascada2;
    public bool cascada3;
    public bool cascada4;

    public int color;

    void Awake()
    {
        if (UIManagerSelScript.var_design == 0)
        {
            //verificando el modo edicion cambia a suelo
            objeto.tag = "Map";
            objeto.layer = 0;

            if (indicadorSuelo1)
            {
                objeto.layer = LayerMask.NameToLayer("Suelo1");
            }

        }

        Agua = Instantiate(prefabAguaControl, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        Agua.transform.parent = transform;
        Agua.transform.localPosition = new Vector3(0, 0, 0);
        // At local scale 1 the child takes on this piece's scale unchanged.
        Agua.transform.localScale = new Vector3(1, 1, 1);



        AguaControlFuente Agua1 = Agua.GetComponent<AguaControlFuente>();
        Agua1.cascada1 = cascada1;
        Agua1.cascada2 = cascada2;
        Agua1.cascada3 = cascada3;
        Agua1.cascada4 = cascada4;

        Agua1.color = color;

    }
    void Start()
    {

    }
}
