/*
 * Handles the buttons of the level-grid scene. It converts a tile number into an absolute level,
 * checks it against the pack's saved progress, remembers which panel to return to, and loads the
 * game scene that fits the pack. The pack comes from UIManagerSelScript0.parte, and the chosen
 * level goes into ControladorJuego.nivelActual before the scene load. Level calls doControlAcceso,
 * which sets accesoPermitido, and only then calls doCallGame. The other handlers drive a hidden
 * test mode stored under "test", set design-mode flags, and reset or fully open the current pack's
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class UIManagerSelScript : MonoBehaviour
{
    /// <summary>
    /// These are static, so they outlive a scene load; Start resets both to 0 each time this scene
    /// opens.
    /// </summary>
    public static int var_design = 0;
    public static int var_solucion = 0;

    AudioManager0 audioManager;
    private string click = "Click";

    public GameObject test1;
    public GameObject botonDesign2;
    public GameObject botonSolucion;
    /// <summary>
    /// The panel the grid shows, shared statically; botonMenuDown saves it under "panelP" plus the
    /// pack number.
    /// </summary>
    public static int ventana;
    public static int sonidoDesde;
    public int valorSonidoDesde;
    public int numlevel1;
    public int contadorTest;
    public int contadorTest1;
    public int optionTest;

    public int level;

    bool accesoPermitido;
    private int levelMax;

    public GameObject BannerManager;
    int indicadorAds;

    void Start()
    {
        var_design = 0;
        var_solucion = 0;

        indicadorAds = PlayerPrefs.GetInt("RemoveAds", 0);

        if (indicadorAds == 0)
        {
            BannerManager.SetActive(true);
        }
        else
        {
            BannerManager.SetActive(false);
        }


        audioManager = AudioManager0.instance;
        contadorTest = 0;
        contadorTest1 = 0;
        // Test mode is switched off in storage on every entry to this scene, and both counters
        // restart.
        PlayerPrefs.SetInt("test", 0);

        // The design buttons appear only when the pack menu had design mode on; this reads
        // UIManagerSelScript0's flag, not this class's own var_design.
        if (UIManagerSelScript0.var_design == 1)
        {
            botonDesign2.SetActive(true);
            botonSolucion.SetActive(true);
        }

    }
    void Update()
    {
        valorSonidoDesde = sonidoDesde;
    }

    public void botonMenuDown()
    {
        audioManager.PlaySound(click);

        string var_panel = "panelP" + UIManagerSelScript0.parte;
        PlayerPrefs.SetInt(var_panel, ventana);

        SceneManager.LoadScene("SelLevel0");
    }
    /// <summary>
    /// Test mode opens when "test" is already 1, or once this button has been pressed seven times
    /// after the other test button was pressed three times. Example: three botonTest1Down presses
    /// followed by seven presses here shows test1 and stores 1.
    /// </summary>
    public void botonTestDown()
    {
        optionTest = PlayerPrefs.GetInt("test", 0);
        if (optionTest == 1)
        {
            test1.SetActive(true);
        }
        else
        {
            contadorTest = contadorTest + 1;
            if (contadorTest > 6 && contadorTest1 > 2)
            {
                test1.SetActive(true);
                PlayerPrefs.SetInt("test", 1);
            }
        }
    }
    public void botonTest1Down()
    {
        contadorTest1 = contadorTest1 + 1;

        // Seven or more presses clear the stored flag, but test1 stays visible until something
        // else hides it.
        if (contadorTest1 > 6)
        {
            PlayerPrefs.SetInt("test", 0);
        }
    }

    public void botonDesignDown()
    {
        var_design = 1;
    }

    public void botonDesignDown2()
    {
        var_design = 2;
    }

    public void botonDesignSolucion()
    {
        var_solucion = 1;
    }

    /// <summary>
    /// numlevel is the tile number within the pack, and the pack offset is 50*(parte-1), so tile 3
    /// in pack 4 becomes level 153. An unknown parte leaves level at its previous value.
    /// </summary>
    public void Level(int numlevel)
    {
        // The flag is reset first because doControlAcceso only ever sets it to true.
        accesoPermitido = false;

            numlevel1 = numlevel;
            if (UIManagerSelScript0.parte == 1)
            {
                level = numlevel;
            }
            if (UIManagerSelScript0.parte == 2)
            {
                level = numlevel + 50;
            }
            if (UIManagerSelScript0.parte == 3)
            {
                level = numlevel + 100;
            }
            if (UIManagerSelScript0.parte == 4)
            {
                level = numlevel + 150;
            }
            if (UIManagerSelScript0.parte == 5)
            {
                level = numlevel + 200;
            }
            if (UIManagerSelScript0.parte == 6)
            {
                level = numlevel + 250;
            }
            if (UIManagerSelScript0.parte == 7)
            {
                level = numlevel + 300;
            }
            if (UIManagerSelScript0.parte == 8)
            {
                level = numlevel + 350;
            }
            if (UIManagerSelScript0.parte == 9)
            {
                level = numlevel + 400;
            }
            if (UIManagerSelScript0.parte == 10)
            {
                level = numlevel + 450;
            }

        doControlAcceso();
        if (accesoPermitido)
        {
            doCallGame();
        }
    }

    public void doControlAcceso()
    {
        optionTest = PlayerPrefs.GetInt("test", 0);

        // Design mode in the pack menu grants access to any level regardless of progress.
        if (UIManagerSelScript0.var_design == 1)
        {
            accesoPermitido = true;
        }

        if (UIManagerSelScript0.parte == 1)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP1", 0);
        }
        if (UIManagerSelScript0.parte == 2)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP2", 50);
        }
        if (UIManagerSelScript0.parte == 3)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP3", 100);
        }
        if (UIManagerSelScript0.parte == 4)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP4", 150);
        }
        if (UIManagerSelScript0.parte == 5)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP5", 200);
        }
        if (UIManagerSelScript0.parte == 6)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP6", 250);
        }
        if (UIManagerSelScript0.parte == 7)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP7", 300);
        }
        if (UIManagerSelScript0.parte == 8)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP8", 350);
        }
        if (UIManagerSelScript0.parte == 9)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP9", 400);
        }
        if (UIManagerSelScript0.parte == 10)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP10", 450);
        }

        // The stored value is the next level to play, so anything up to one past it passes; with
        // levelMaxP2 at 53, levels up to 54 are allowed.
        if (level <= levelMax+1)
        {
            accesoPermitido = true;
        }

        if (accesoPermitido)
        {
            // On success the click sound plays here, and nivelActual is set here as well as in
            // doCallGame.
            audioManager.PlaySound(click);

            ControladorJuego.nivelActual = level;

            string var_panel = "panelP" + UIManagerSelScript0.parte;

            // Remembers the panel that holds the tile, at ten tiles per panel: tiles 0 to 9 give
            // panel 1, and tile 37 gives panel 4.
            int paneles = numlevel1 / 10 + 1;

            // en niveles del 1 al 5 hay 6 paneles (de 0 al 5) y no 5 (de 1 a 5)
            if (UIManagerSelScript0.parte == 9)
            {
                if (paneles == 16)
                {
                    paneles = 15;
                }
            }
            else
            {
                if (paneles == 6)
                {
                    paneles = 5;
                }
            }

            PlayerPrefs.SetInt(var_panel, paneles);
        }
    }
    public void doCallGame()
    {
            ControladorJuego.nivelActual = level;
        // var_design 0 means normal play, 1 loads the design scene, and any other value loads a
        // design variant chosen by pack.
        if (var_design == 0)
        {
         // Seleccion de escena, por defecto 5x5
            switch (UIManagerSelScript0.parte)
            {
                // Packs 6 and 7 load Levely5_6x6 and pack 8 loads Levely5_7x7; every other pack,
                // including 9 and 10, loads Levely5_basic.
                case 6:
                case 7:
                SceneManager.LoadScene("Levely5_6x6"); break;
                case 8:
                    SceneManager.LoadScene("Levely5_7x7");
                    break;
                case 9:
                case 10:
                    SceneManager.LoadScene("Levely5_basic"); break;
                default: SceneManager.LoadScene("Levely5_basic");
                    break;
            }

        }
       else if (var_design == 1)
        {
            SceneManager.LoadScene("Levelz5");
        }
        else
        {
            // Seleccion de escena, por defecto 5x5
            switch (UIManagerSelScript0.parte)
            {
                // In the design variant only pack 8 gets its own scene; all other packs share
                // Levely5z.
                case 6:
                case 7:
                    SceneManager.LoadScene("Levely5z"); break;
                case 8:
                    SceneManager.LoadScene("Levely5z_7x7"); break;
                default:
                    SceneManager.LoadScene("Levely5z");
                    break;
            }
        }
    }

    /// <summary>
    /// Resets only the current pack's key to the pack's first absolute level, so the grid then
    /// unlocks only the pack's first tile.
    /// </summary>
    public void botonRestartDown()
    {
        // Poner los niveles máximos de nuevo en sus valores por defecto
        if (UIManagerSelScript0.parte == 1)
        {
            PlayerPrefs.SetInt("levelMaxP1", 0);
        }
        if (UIManagerSelScript0.parte == 2)
        {
            PlayerPrefs.SetInt("levelMaxP2", 50);
        }
        if (UIManagerSelScript0.parte == 3)
        {
            PlayerPrefs.SetInt("levelMaxP3", 100);
        }
        if (UIManagerSelScript0.parte == 4)
        {
            PlayerPrefs.SetInt("levelMaxP4", 150);
        }
        if (UIManagerSelScript0.parte == 5)
        {
            PlayerPrefs.SetInt("levelMaxP5", 200);
        }
        if (UIManagerSelScript0.parte == 6)
        {
            PlayerPrefs.SetInt("levelMaxP6", 250);
        }
        if (UIManagerSelScript0.parte == 7)
        {
            PlayerPrefs.SetInt("levelMaxP7", 300);
        }
        if (UIManagerSelScript0.parte == 8)
        {
            PlayerPrefs.SetInt("levelMaxP8", 350);
        }
        if (UIManagerSelScript0.parte == 9)
        {
            PlayerPrefs.SetInt("levelMaxP9", 400);
        }
        if (UIManagerSelScript0.parte == 10)
        {
            PlayerPrefs.SetInt("levelMaxP10", 450);
        }

    }

    /// <summary>
    /// Sets the current pack's key to one past its last level, for example 100 for pack 2, so
    /// doCuadros checks all 50 tiles.
    /// </summary>
    public void botonOpenDown()
    {
        if (UIManagerSelScript0.parte == 1)
        {  
            PlayerPrefs.SetInt("levelMaxP1", 50);
        }
        if (UIManagerSelScript0.parte == 2)
        {
            PlayerPrefs.SetInt("levelMaxP2", 100);
        }
        if (UIManagerSelScript0.parte == 3)
        {
            PlayerPrefs.SetInt("levelMaxP3", 150);
        }
        if (UIManagerSelScript0.parte == 4)
        {
            PlayerPrefs.SetInt("levelMaxP4", 200);
        }
        if (UIManagerSelScript0.parte == 5)
        {
            PlayerPrefs.SetInt("levelMaxP5", 250);
        }
        if (UIManagerSelScript0.parte == 6)
        {
            PlayerPrefs.SetInt("levelMaxP6", 300);
        }
        if (UIManagerSelScript0.parte == 7)
        {
            PlayerPrefs.SetInt("levelMaxP7", 350);
        }
        if (UIManagerSelScript0.parte == 8)
        {
            PlayerPrefs.SetInt("levelMaxP8", 400);
        }
        if (UIManagerSelScript0.parte == 9)
        {
            PlayerPrefs.SetInt("levelMaxP9", 450);
        }
        if (UIManagerSelScript0.parte == 10)
        {
            PlayerPrefs.SetInt("levelMaxP10", 500);
        }
    }

}
