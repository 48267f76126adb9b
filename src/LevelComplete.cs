/*
 * Saves progress when a level is finished. Start reads the best level stored for the current part,
 * under the key levelMaxP followed by UIManagerSelScript0.parte (1 to 10). It overwrites that
 * value only when ControladorJuego.nivelActual is higher, so replaying an earlier level never
 * lowers the saved maximum. It then sets the shared static flag ControladorJuego.stopLevel. The
 * stored values are global level indices, not numbers within a pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
    public float valorx = 0;
    private int numStars;
    public float tiempo = 3f;

    /// <summary>
    /// Holds the stored maximum for the current part; every branch reuses it for its comparison.
    /// </summary>
    private int levelMaxAnterior;
   
    

    // Start is called before the first frame update
    void Start()
    {
        if(UIManagerSelScript0.parte == 1)
        {
            // GetInt returns 0 for a missing key, so the first completion in a part saves its
            // level. For example, a stored 12 with nivelActual 15 saves 15, while nivelActual 9
            // keeps 12.
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP1");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP1", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 2)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP2");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP2", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 3)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP3");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP3", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 4)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP4");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP4", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 5)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP5");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP5", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 6)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP6");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP6", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 7)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP7");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP7", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 8)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP8");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP8", ControladorJuego.nivelActual);
            }
        }

        // Parts 9 and 10 follow the same pattern with their own keys, so each part keeps its own
        // independent maximum.
        if (UIManagerSelScript0.parte == 9)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP9");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP9", ControladorJuego.nivelActual);
            }
        }
        if (UIManagerSelScript0.parte == 10)
        {
            levelMaxAnterior = PlayerPrefs.GetInt("levelMaxP10");
            if (levelMaxAnterior < ControladorJuego.nivelActual)
            {
                PlayerPrefs.SetInt("levelMaxP10", ControladorJuego.nivelActual);
            }
        }

        // Set after saving and whichever part matched, so the level stops even when parte is
        // outside 1 to 10.
        ControladorJuego.stopLevel = true;

    }
    /// <summary>
    /// Only repeats the stop flag that Start already sets.
    /// </summary>
    private void mostrarCompleted()
    {
        ControladorJuego.stopLevel = true;    
    }

    private void doNumStars()
    {
        
    }
   
}
