/*
 * Sets eleven Text components to one "LEVEL n" caption when the scene starts. Here n is the
 * level's number inside its part: the global ControladorJuego.nivelActual minus 50 for each part
 * before UIManagerSelScript0.parte. Parts 1 to 10 are recognised.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leveltexto1 : MonoBehaviour
{
    public Text texto1;
    public Text texto2;
    public Text texto3;
    public Text texto4;
    public Text texto5;
    public Text texto6;
    public Text texto7;    
    public Text texto8;
    public Text texto9;
    public Text texto10;
    public Text texto11;
    /// <summary>
    /// Caption shared by all eleven texts; it stays null when parte is outside 1 to 10.
    /// </summary>
    private string texto;
    
    // Start is called before the first frame update
    void Start()
    {
        // Part 1 uses the index unchanged, and each later part subtracts 50 per earlier part. For
        // example, parte 10 with nivelActual 472 shows LEVEL 22.
        if (UIManagerSelScript0.parte == 1)
        {
            texto = "LEVEL " + ControladorJuego.nivelActual;
            
        }
        if (UIManagerSelScript0.parte == 2)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 50);
        }
        if (UIManagerSelScript0.parte == 3)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 100);
        }
        if (UIManagerSelScript0.parte == 4)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 150);
        }
        if (UIManagerSelScript0.parte == 5)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 200);
        }
        if (UIManagerSelScript0.parte == 6)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 250);
        }
        if (UIManagerSelScript0.parte == 7)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 300);
        }
        if (UIManagerSelScript0.parte == 8)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 350);
        }
        if (UIManagerSelScript0.parte == 9)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 400);
        }
        if (UIManagerSelScript0.parte == 10)
        {
            texto = "LEVEL " + (ControladorJuego.nivelActual - 450);
        }
        

        // All eleven labels receive the identical string, so they always match.
        texto1.text = texto;
        texto2.text = texto;
        texto3.text = texto;
        texto4.text = texto;
        texto5.text = texto;
        texto6.text = texto;
        texto7.text = texto;
        texto8.text = texto;
        texto9.text = texto;
        texto10.text = texto;
        texto11.text = texto;
    }

    
}
