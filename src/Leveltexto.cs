/*
 * Writes the current level's caption into two groups of Text components when the scene starts.
 * Using UIManagerSelScript0.parte, it turns the global ControladorJuego.nivelActual into a number
 * within the pack. It builds a long title that includes the pack name and a short "LEVEL n"
 * string. Parts 1 to 8 have branches here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leveltexto : MonoBehaviour
{

    /// <summary>
    /// These five texts all receive the long title with the pack name.
    /// </summary>
    public Text textoFront;
    public Text textoPerfil1;
    public Text textoPerfil2;
    public Text textoPerfil3;
    public Text textoSombra;
    
    /// <summary>
    /// These eleven texts all receive only the short LEVEL n string.
    /// </summary>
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

    private string texto;
    private string textoB;
    // Start is called before the first frame update
    void Start()
    {

        // Each branch subtracts 50 per earlier part. For example, parte 4 with nivelActual 163
        // gives "GENIUS  LEVEL 13" and "LEVEL 13". Parts 6 and 7 both use the MIX title.
        if(UIManagerSelScript0.parte == 1)
        {
            textoB = "LEVEL " + ControladorJuego.nivelActual;
            texto = "EASY 1  LEVEL " + ControladorJuego.nivelActual;
        }
        if(UIManagerSelScript0.parte == 2)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 50);
            texto = "EASY 2  LEVEL " + (ControladorJuego.nivelActual - 50);
        }
        if(UIManagerSelScript0.parte == 3)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 100);
            texto = "MASTER  LEVEL " + (ControladorJuego.nivelActual - 100);
        }
        if(UIManagerSelScript0.parte == 4)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 150);
            texto = "GENIUS  LEVEL " + (ControladorJuego.nivelActual - 150);
        }
        if(UIManagerSelScript0.parte == 5)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 200);
            texto = "NUEVOS  LEVEL " + (ControladorJuego.nivelActual - 200);
        }
        if(UIManagerSelScript0.parte == 6)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 250);
            texto = "MIX  LEVEL " + (ControladorJuego.nivelActual - 250);
        }
        if (UIManagerSelScript0.parte == 7)
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 300);
            texto = "MIX  LEVEL " + (ControladorJuego.nivelActual - 300);
        }
        if (UIManagerSelScript0.parte == 8)//+
        {
            textoB = "LEVEL " + (ControladorJuego.nivelActual - 350);
            texto = "MANIAC  LEVEL " + (ControladorJuego.nivelActual - 350);
        }


        // Both strings are set in the same branch, so the two groups always show the same level
        // number.
        textoFront.text = texto;
        textoPerfil1.text = texto;
        textoPerfil2.text = texto;
        textoPerfil3.text = texto;
        textoSombra.text = texto;

        texto1.text = textoB;
        texto2.text = textoB;
        texto3.text = textoB;
        texto4.text = textoB;
        texto5.text = textoB;
        texto6.text = textoB;
        texto7.text = textoB;
        texto8.text = textoB;
        texto9.text = textoB;
        texto10.text = textoB;
        texto11.text = textoB;
    }

    
}
