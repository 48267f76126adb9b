/*
 * Shows the level number within the current pack on a completion panel and chooses which buttons
 * appear. Start converts the global ControladorJuego.nivelActual into a pack-relative number using
 * UIManagerSelScript0.parte. It writes "LEVEL n" into all eleven labels. Level 50 shows only
 * buttonHome1; any other level shows the next and home buttons. This runs once, so both static
 * values must be set before the panel is created.
 */
using UnityEngine;
using UnityEngine.UI;

public class CajaComplete : MonoBehaviour
{
    public Text labelLevel1;
    public Text labelLevel2;
    public Text labelLevel3;
    public Text labelLevel4;
    public Text labelLevel5;
    public Text labelLevel6;
    public Text labelLevel7;
    public Text labelLevel8;
    public Text labelLevel9;
    public Text labelLevel10;
    public Text labelLevel11;

    private string texto;
    public GameObject buttonNext;
    public GameObject buttonHome;
    public GameObject buttonHome1;

    /// <summary>
    /// Level number inside the pack; it stays 0 when parte is outside 1 to 10.
    /// </summary>
    private int nivelPack;

    // Start is called before the first frame update
    void Start()
    {
        // All three buttons start hidden, so exactly one layout is switched on below.
        buttonNext.SetActive(false);
        buttonHome.SetActive(false);
        buttonHome1.SetActive(false);

        // Each part covers 50 global levels, and part p subtracts 50*(p-1). For example, parte 3
        // with nivelActual 117 gives level 17.
        if (UIManagerSelScript0.parte == 1)//I
        {
            nivelPack = ControladorJuego.nivelActual;
        }
        if (UIManagerSelScript0.parte == 2)//E
        {
            nivelPack = ControladorJuego.nivelActual - 50;
        }
        if (UIManagerSelScript0.parte == 3)//M
        {
            nivelPack = ControladorJuego.nivelActual - 100;
        }
        if (UIManagerSelScript0.parte == 4)//G
        {
            nivelPack = ControladorJuego.nivelActual - 150;
        }
        if (UIManagerSelScript0.parte == 5)//N
        {
            nivelPack = ControladorJuego.nivelActual - 200;
        }
        if (UIManagerSelScript0.parte == 6)//Mix
        {
            nivelPack = ControladorJuego.nivelActual - 250;
        }
        if (UIManagerSelScript0.parte == 7)//Mix2
        {
            nivelPack = ControladorJuego.nivelActual - 300;
        }
        if (UIManagerSelScript0.parte == 8)//maniac
        {
            nivelPack = ControladorJuego.nivelActual - 350;
        }
        
        if (UIManagerSelScript0.parte == 9)//+
        {
            nivelPack = ControladorJuego.nivelActual - 400;
        }
        if (UIManagerSelScript0.parte == 10)//+
        {
            nivelPack = ControladorJuego.nivelActual - 450;
        }




        texto = "LEVEL " + nivelPack;

        // Level 50 ends a pack, so it gets only buttonHome1. An unmatched parte leaves nivelPack
        // at 0, which falls into the first branch.
        if(nivelPack != 50){
            buttonNext.SetActive(true);
            buttonHome.SetActive(true);
        }else{
            buttonHome1.SetActive(true);
        }

        labelLevel1.text = texto;
        labelLevel2.text = texto;
        labelLevel3.text = texto;
        labelLevel4.text = texto;
        labelLevel5.text = texto;
        labelLevel6.text = texto;
        labelLevel7.text = texto; 
        labelLevel8.text = texto;
        labelLevel9.text = texto;
        labelLevel10.text = texto;
        labelLevel11.text = texto;
    }

    
}
