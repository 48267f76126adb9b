/*
 * In Awake, creates a child from prefabAguaControl on this piece's pivot at 0.1 local scale and
 * passes the four ori flags to its AguaControlPFuente. In Start, a piece marked esPiezaFija gets
 * materialFijo on objeto and, when UIManagerSelScript.var_design is 0, is moved to layer 0.
 */
using UnityEngine;

public class ControlPiezaPfuente : MonoBehaviour
{

    public GameObject objeto;
    public bool esPiezaFija;
    public Material materialFijo;

    public GameObject prefabAguaControl;
    private GameObject Agua;

    public bool ori1;
    public bool ori2;
    public bool ori3;
    public bool ori4;


    private bool orig1;
    private bool orig2;
    private bool orig3;
    private bool orig4;


    void Awake()
    {
        Agua = Instantiate(prefabAguaControl, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        // Parenting keeps the world position of the copy made at the origin, so zeroing
        // localPosition afterwards moves it onto this piece's pivot.
        Agua.transform.parent = transform;
        Agua.transform.localPosition = new Vector3(0, 0, 0);
        Agua.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        orig1 = false;
        orig2 = false;
        orig3 = false;
        orig4 = false;


        if (ori1)
        {
            orig1 = true;
        }
        if (ori2)
        {
            orig2 = true;
        }
        if (ori3)
        {
            orig3 = true;
        }
        if (ori4)
        {
            orig4 = true;
        }


        AguaControlPFuente Agua1 = Agua.GetComponent<AguaControlPFuente>();
        Agua1.ori1 = orig1;
        Agua1.ori2 = orig2;
        Agua1.ori3 = orig3;
        Agua1.ori4 = orig4;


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
