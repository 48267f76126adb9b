/*
 * Builds the 50-tile level grid for the pack stored in UIManagerSelScript0.parte. ConfigureScene
 * reads that pack's progress key and picks the pack's absolute level range. doCuadros then sets
 * lock, checkmark and active-tile visibility for each tile from those two values. The scene's
 * arrays are indexed by position within the pack, 0 to 49. doPosicionPaneles turns a saved
 * "panelP" value into the static UIManagerSelScript.ventana.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel1 : MonoBehaviour
{

    public GameObject[] cuadroActivo;
    public GameObject[] cuadroNoActivo;
    public Text[] objNum;
    public Text[] objNum2;
    public GameObject[] candados;
    public GameObject[] checkOk;
    public GameObject marco1;
    private int marc1;

    public int indice;
    public bool test1;
    public Animator animatorPaneles;
    public GameObject flecha;

    public GameObject panel2;
    public GameObject panel3;

    // Colores objetos
    public Color ObjectColor;
    private Material materialColored;
    private Color currentColor;

    private int levelMax;
    private int levelMax_old;

    private GameObject obj;
    private GameObject obj1;

    private int panel;
    private int indicadorAds;

    public int numMarco;
    public string var1;
    private int indStart;
    private int ind;
    private int indEnd = 50;

    void Start()
    {
        ConfigureScene();
        indicadorAds = PlayerPrefs.GetInt("RemoveAds", 0);
    }
    private void ConfigureScene()
    {
        panel2.SetActive(false);
        panel3.SetActive(false);
        flecha.SetActive(false);

        // Each pack's progress key defaults to its first absolute level: 0 for pack 1, 50 for pack
        // 2, and so on up to 450 for pack 10. A parte outside 1 to 10 leaves levelMax at 0.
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
            levelMax_old = levelMax;
        }
        if (UIManagerSelScript0.parte == 10)
        {
            levelMax = PlayerPrefs.GetInt("levelMaxP10", 450);
        }

        // Pack 1 and any unknown parte use the range 0 to 50; pack n uses 50*(n-1) up to 50*n,
        // with the end excluded.
        indStart = 0;
        indEnd = 50;

        if (UIManagerSelScript0.parte == 2)
        {
            indStart = 50;
            indEnd = 100;
        }

        if (UIManagerSelScript0.parte == 3)
        {
            indStart = 100;
            indEnd = 150;
        }
        if (UIManagerSelScript0.parte == 4)
        {
            indStart = 150;
            indEnd = 200;
        }
        if (UIManagerSelScript0.parte == 5)
        {
            indStart = 200;
            indEnd = 250;
        }
        if (UIManagerSelScript0.parte == 6)
        {
            indStart = 250;
            indEnd = 300;
        }
        if (UIManagerSelScript0.parte == 7)
        {
            indStart = 300;
            indEnd = 350;
        }
        if (UIManagerSelScript0.parte == 8)
        {
            indStart = 350;
            indEnd = 400;
        }
        if (UIManagerSelScript0.parte == 9)
        {
            indStart = 400;
            indEnd = 450;
        }
        if (UIManagerSelScript0.parte == 10)
        {
            indStart = 450;
            indEnd = 500;
        }

        doCuadros();
    }

    /// <summary>
    /// Walks absolute levels from indStart to indEnd-1 and maps each one to tile indice = ind -
    /// indStart, so every array needs at least 50 elements.
    /// </summary>
    private void doCuadros()
    {
        ind = indStart;

        while (ind < indEnd)
        {
            indice = ind - indStart;
            // Levels up to levelMax are unlocked; levels below it are solved and get a check, and
            // the level equal to it is the next one to play. Example: pack 2 with levelMax 53
            // unlocks tiles 0 to 3, checks tiles 0 to 2, and hides the active frame of tiles 4 to
            // 49.
            if (ind <= levelMax)
            {
                candados[indice].SetActive(false);
                if (ind < levelMax)
                {
                    checkOk[indice].SetActive(true);
                }
                else
                {
                    checkOk[indice].SetActive(false);
                }
            }
            else
            {
                cuadroActivo[indice].SetActive(false);
                checkOk[indice].SetActive(false);
            }
            ind++;
        }
    }
    private void doPosicionPaneles()
    {
        string var_panel = "panelP" + UIManagerSelScript0.parte;

        // A missing or zero saved panel falls back to panel 1.
        panel = PlayerPrefs.GetInt(var_panel);
        if (panel == 0)
        {
            panel = 1;
        }
        UIManagerSelScript.ventana = panel;
    }

 }
