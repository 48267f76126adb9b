/*
 * In Awake, instantiates prefabAguaControl as a child at this piece's pivot at 0.1 local scale. It
 * copies the origin flags, dirCentro values, activarFuente, excepcionMap1 and tipoPieza into the
 * child's AguaControlC component. In Start, materialFijo goes on objeto only for pieces marked
 * esPiezaFija. Whenever UIManagerSelScript.var_design is 0, objeto is tagged "Map" and moved to
 * the "Suelo1" layer, fixed or not.
 */
using UnityEngine;

public class ControlPiezaC : MonoBehaviour
{

    public GameObject objeto;
    public bool esPiezaFija;
    public Material materialFijo;

    public GameObject prefabAguaControl;
    private GameObject Agua;

    public bool origen1;
    public bool origen2;
    public bool origen3;
    public bool origen4;
    public bool origen5;
    public bool origen6;

    private bool orig1;
    private bool orig2;
    private bool orig3;
    private bool orig4;
    private bool orig5;
    private bool orig6;

    public int dirCentro1;
    public int dirCentro2;
    public int dirCentro3;
    public int dirCentro4;

    public bool excepcionMap1;
    public int tipoPieza;
    public bool activarFuente = true;


    void Awake()
    {
        Agua = Instantiate(prefabAguaControl, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        // The copy is made at the world origin and keeps that world position when parented, so
        // localPosition is reset afterwards to sit on the pivot.
        Agua.transform.parent = transform;
        Agua.transform.localPosition = new Vector3(0, 0, 0);
        Agua.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        orig1 = false;
        orig2 = false;
        orig3 = false;
        orig4 = false;
        orig5 = false;
        orig6 = false;

        if (origen1)
        {
            orig1 = true;
        }
        if (origen2)
        {
            orig2 = true;
        }
        if (origen3)
        {
            orig3 = true;
        }
        if (origen4)
        {
            orig4 = true;
        }
        if (origen5)
        {
            orig5 = true;
        }
        if (origen6)
        {
            orig6 = true;
        }



        // The assignments fail with a null reference if the prefab lacks AguaControlC. For an
        // active prefab its Awake has already run, so the component first sees these values from
        // its Start on.
        AguaControlC Agua1 = Agua.GetComponent<AguaControlC>();
        Agua1.ori1 = orig1;
        Agua1.ori2 = orig2;
        Agua1.ori3 = orig3;
        Agua1.ori4 = orig4;
        Agua1.ori5 = orig5;
        Agua1.ori6 = orig6;
        Agua1.dirCentro1 = dirCentro1;
        Agua1.dirCentro2 = dirCentro2;
        Agua1.dirCentro3 = dirCentro3;
        Agua1.dirCentro4 = dirCentro4;
        Agua1.activarFuente = activarFuente;
        Agua1.excepcionMap1 = excepcionMap1;
        Agua1.tipoPieza = tipoPieza;

    }
    void Start()
    {
        if (esPiezaFija)
        {
            objeto.GetComponent<Renderer>().material = materialFijo;
        }
        // This check sits outside the esPiezaFija test, so every piece of this type is retagged
        // when var_design is 0.
        if (UIManagerSelScript.var_design == 0)
        {
            //verificando el modo edicion cambia a suelo
            objeto.tag = "Map";
            objeto.layer = LayerMask.NameToLayer("Suelo1");
        }
    }
}
