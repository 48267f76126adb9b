/*
 * Writes one "LEVEL n" caption into six Text components at scene start. Here n is
 * ControladorJuego.nivelActual minus 50 for each part before UIManagerSelScript0.parte. Only parts
 * 2 to 9 have a branch here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leveltexto2 : MonoBehaviour
{
    public Text texto1;
    public Text texto2;
    public Text texto3;
    public Text texto4;
    public Text texto5;
    public Text texto6;

    /// <summary>
    /// Stays null when parte has no branch, such as part 1 or part 10.
    /// </summary>
    private string texto;
    // Start is called before the first frame update
    void Start()
    {

        // For example, parte 2 with nivelActual 68 gives LEVEL 18, and parte 9 with 405 gives
        // LEVEL 5.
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
        // All six texts receive the same caption string.
        texto1.text = texto;
        texto2.text = texto;
        texto3.text = texto;
        texto4.text = texto;
        texto5.text = texto;
        texto6.text = texto;
    }

    
}
