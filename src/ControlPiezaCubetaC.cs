/*
 * In Awake, when UIManagerSelScript.var_design is 0, tags objeto "Map" and puts it on the "Suelo1"
 * layer. It then creates a child from prefabAguaControl on this piece's pivot at 0.1 local scale,
 * and passes the five ori flags, color and tipoFuente to the child's AguaControlCubC. This type
 * sets no fixed-piece material, and Start does nothing.
 */
using UnityEngine;

public class ControlPiezaCubetaC : MonoBehaviour
{

    public GameObject objeto;

    public GameObject prefabAguaControl;
    private GameObject Agua;

    public bool ori1;
    public bool ori2;
    public bool ori3;
    public bool ori4;
    public bool ori5;

    private bool orig1;
    private bool orig2;
    private bool orig3;
    private bool orig4;
    private bool orig5;
    public int color;
    public int tipoFuente;

    void Awake()
    {
        if (UIManagerSelScript.var_design == 0)
        {
            //verificando el modo edicion cambia a suelo
            objeto.tag = "Map";
            objeto.layer = LayerMask.NameToLayer("Suelo1");
        }
        Agua = Instantiate(prefabAguaControl, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        // Parenting keeps the copy's world position at the origin, so localPosition must be zeroed
        // afterwards to move it onto the pivot.
        Agua.transform.parent = transform;
        Agua.transform.localPosition = new Vector3(0, 0, 0);
        Agua.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        orig1 = false;
        orig2 = false;
        orig3 = false;
        orig4 = false;
        orig5 = false;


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
        if (ori5)
        {
            orig5 = true;
        }

        // The prefab must carry AguaControlCubC, or the assignments throw.
        AguaControlCubC Agua1 = Agua.GetComponent<AguaControlCubC>();
        Agua1.ori1 = orig1;
        Agua1.ori2 = orig2;
        Agua1.ori3 = orig3;
        Agua1.ori4 = orig4;
        Agua1.ori5 = orig5;

        Agua1.color = color;
        Agua1.tipoFuente = tipoFuente;
    }
    void Start()
    {

    }
}
