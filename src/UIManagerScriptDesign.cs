/*
 * Drives a level-design screen: buttons pick a piece category panel, a colour, a fixed flag and a
 * board size, and the place methods instantiate matching prefabs at one corner of the board chosen
 * by the static UIManagerSelScript0.parte. The board methods set parte (9, 7 or 8) and the
 * MoveBloqueDesign2 limits, so spawning, corner deletion and those limits all follow the last
 * board chosen. Saving gathers every piece tagged "Pieza" and every coloured block on the "bloque"
 * layer into a Save object. It writes that object with BinaryFormatter to a file named by
 * ControladorJuego.nivelActual. Navigation buttons load other scenes.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;




public class UIManagerScriptDesign : MonoBehaviour
{
    /// <summary>
    /// Static, so these flags are shared by every instance and survive scene loads; RotacionDerecha
    /// and RotacionIzquierda only set them to true, and nothing in this class clears them.
    /// </summary>
    public static bool giroDerecha = false;
    public static bool giroIzda = false;

    public TextAsset asset;

    public Button botonPFija;

    public Button botonPAzul;
    public Button botonPVerde;
    public Button botonPZ;
    public Button botonPRojo;
    public Button botonPAmarillo;
    public Button botonPNaranja;

    public GameObject PanelLaterales;
    public GameObject PanelLateralesFuente;
    public GameObject PanelNormales;
    public GameObject PanelFuentesH;
    public GameObject PanelFuentesP;
    public GameObject PanelFuentesT;
    public GameObject PanelHierbas;
    public GameObject PanelPiedras;
    public GameObject PanelTierras;
    public GameObject PanelPFuentes;
    public GameObject PanelPEleva;
    public GameObject PanelPEleva1;
    public GameObject PanelCubetasA;
    public GameObject PanelCubetasB;
    public GameObject PanelCubetasB1;
    public GameObject PanelCubetasB2;
    public GameObject PanelCubetasB3;
    public GameObject PanelCubetasC;
    public GameObject PanelCubetasD;
    public GameObject PanelCubetasE;
    public GameObject PanelCubetasF;
    public GameObject PanelCubetasG;
    public GameObject PanelCubetasH;


    /// <summary>
    /// Colour code from 1 to 6, set by PiezaColor; it starts at 0 because Start highlights the blue
    /// button without assigning it.
    /// </summary>
    public int colorPieza;
    /// <summary>
    /// Colour suffix that IncluirPiezaColor and IncluirPiezaColor1 append to piece names; it keeps
    /// its last value when PiezaColor gets a code outside 1 to 6.
    /// </summary>
    public string nombrePieza1;

    public Text texto;

    /// <summary>
    /// When true, pieces created by IncluirPieza or IncluirPieza1 are marked fixed through their
    /// control component.
    /// </summary>
    public bool piezaFija;

    /// <summary>
    /// Sound name passed to AudioManager.PlaySound by the Next and Home buttons.
    /// </summary>
    string click = "Click";

    public string nombrePieza;
    /// <summary>
    /// Searched by name on every placement; a prefab is used when its name is a substring of the
    /// requested piece name.
    /// </summary>
    public GameObject[] prefabPiezas;
    private GameObject prefabPieza1;

    /// <summary>
    /// Scratch array for the delete, save and reset methods, each of which refills it from a tag
    /// search before using it.
    /// </summary>
    public GameObject[] respawns;
    public GameObject[] respawns1;

    private AudioManager audioManager;


    /// <summary>
    /// Set by both save methods; nothing in this class reads it or sets it back to false.
    /// </summary>
    public bool checkSalvar;
    public bool checkCargar;

    void Start()
    {
        // Cached here, so the Next and Home buttons depend on Start having run before they are
        // clicked.
        audioManager = AudioManager.instance;
        // Mirrors the state PiezaColor(1) leaves, with a blue button and the "Azul" suffix, though
        // colorPieza itself stays 0.
        botonPAzul.GetComponent<Image>().color = Color.blue;
        nombrePieza1 = "Azul";
        // Shows only the 5x5 floor; unlike board5x5, this leaves parte and the MoveBloqueDesign2
        // limits at whatever values they already had.
        board = 5;
        suelo5x5.SetActive(true); suelo6x6.SetActive(false); suelo7x7.SetActive(false);
    }



    public void RotacionDerecha()
    { giroDerecha = true; }

    public void RotacionIzquierda()
    { giroIzda = true; }



    // CLICAR BOTONES INDIVIDUALES
    //BOTON MENU
    public void botonMenuDown()
    {
        // Returns to the selection scene without playing the click sound that botonHomeDown plays.
        SceneManager.LoadScene("SelLevel1");

    }

    //BOTON NEXT
    public void botonNextDown()
    {
        audioManager.PlaySound(click);

        // Incremented before the load, so the next scene starts on the following level.
        ControladorJuego.nivelActual++;

        // Scene chosen by the board code: 6 or 7 load the 6x6 scene, 8 the 7x7 scene, 9 or 10 the
        // basic scene, and any other value the default; for example, parte 9, set by board5x5,
        // loads Levely5_basic.
        switch(UIManagerSelScript0.parte)
        {
            case 6:
            case 7: SceneManager.LoadScene("Levely5_6x6");break;
            case 8: SceneManager.LoadScene("Levely5_7x7");break;
            case 9:
            case 10: SceneManager.LoadScene("Levely5_basic");break;
            default: SceneManager.LoadScene("Levely5");break;
        }
    }          

    //BOTON HOME
    public void botonHomeDown()
    {
        audioManager.PlaySound(click);
        SceneManager.LoadScene("SelLevel1");
    }


    /// <summary>
    /// Every panel method below hides all 23 panels first, so after any call at most one panel is
    /// visible.
    /// </summary>
    public void Laterales()
    {
        doDesactivaPaneles(); PanelLaterales.SetActive(true);
    }

    public void LateralesFuente()
    {
        doDesactivaPaneles(); PanelLateralesFuente.SetActive(true);
    }

    public void Normales()
    {
        doDesactivaPaneles(); PanelNormales.SetActive(true);
    }

    public void FuentesH()
    {
        doDesactivaPaneles(); PanelFuentesH.SetActive(true);
    }

    public void FuentesP()
    {
        doDesactivaPaneles(); PanelFuentesP.SetActive(true);
    }

    public void FuentesT()
    {
        doDesactivaPaneles(); PanelFuentesT.SetActive(true);
    }

    public void Hierbas()
    {
        doDesactivaPaneles(); PanelHierbas.SetActive(true);
    }

    public void Piedras()
    {
        doDesactivaPaneles(); PanelPiedras.SetActive(true);
    }

    public void Tierras()
    {
        doDesactivaPaneles(); PanelTierras.SetActive(true);
    }

    public void PFuentes()
    {
        doDesactivaPaneles(); PanelPFuentes.SetActive(true);
    }

    public void PEleva()
    {
        doDesactivaPaneles(); PanelPEleva.SetActive(true);
    }

    public void PEleva1()
    {
        doDesactivaPaneles(); PanelPEleva1.SetActive(true);
    }

    public void CubetasA()
    {
        doDesactivaPaneles(); PanelCubetasA.SetActive(true);
    }

    public void CubetasB()
    {
        doDesactivaPaneles(); PanelCubetasB.SetActive(true);
    }

    public void CubetasB1()
    {
        doDesactivaPaneles(); PanelCubetasB1.SetActive(true);
    }

    public void CubetasB2()
    {
        doDesactivaPaneles(); PanelCubetasB2.SetActive(true);
    }

    public void CubetasB3()
    {
        doDesactivaPaneles(); PanelCubetasB3.SetActive(true);
    }

    public void CubetasC()
    {
        doDesactivaPaneles(); PanelCubetasC.SetActive(true);
    }

    public void CubetasD()
    {
        doDesactivaPaneles(); PanelCubetasD.SetActive(true);
    }

    public void CubetasE()
    {
        doDesactivaPaneles(); PanelCubetasE.SetActive(true);
    }

    public void CubetasF()
    {
        doDesactivaPaneles(); PanelCubetasF.SetActive(true);
    }

    public void CubetasG()
    {
        doDesactivaPaneles(); PanelCubetasG.SetActive(true);
    }


    public void CubetasH()
    {
        doDesactivaPaneles(); PanelCubetasH.SetActive(true);
    }



    public void PiezaFija()
    {
        // Toggles the flag and shows its state on the button: blue while on, white while off.
        if (piezaFija == true)
        { piezaFija = false; botonPFija.GetComponent<Image>().color = Color.white; }
        else
        { piezaFija = true; botonPFija.GetComponent<Image>().color = Color.blue; }
    }

    /// <summary>
    /// Takes a code from 1 to 6; all six buttons go white first so only the chosen one ends blue,
    /// and a code outside that range leaves every button white and nombrePieza1 unchanged.
    /// </summary>
    public void PiezaColor(int color)
    {
        colorPieza = color;
        botonPAzul.GetComponent<Image>().color = Color.white;
        botonPVerde.GetComponent<Image>().color = Color.white;
        botonPZ.GetComponent<Image>().color = Color.white;
        botonPRojo.GetComponent<Image>().color = Color.white;
        botonPAmarillo.GetComponent<Image>().color = Color.white;
        botonPNaranja.GetComponent<Image>().color = Color.white;
        if (colorPieza == 1) { botonPAzul.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Azul"; }

        if (colorPieza == 2) { botonPVerde.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Verde"; }

        if (colorPieza == 3) { botonPZ.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Z"; }

        if (colorPieza == 4) { botonPRojo.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Rojo"; }

        if (colorPieza == 5) { botonPAmarillo.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Ama"; }

        if (colorPieza == 6) { botonPNaranja.GetComponent<Image>().color = Color.blue; nombrePieza1 = "Nar"; }
    }

    public void IncluirPiezaColor(string nombrePieza)
    {
        // The requested name is the category name plus the colour suffix; for example, "X" with
        // Verde selected gives "XVerde", which IncluirPieza then matches against prefab names.
        string pieza = nombrePieza + nombrePieza1;
        IncluirPieza(pieza);
    }


    public void IncluirPieza(string pieza)
    {
        nombrePieza = pieza;
        // i advances in step with the foreach, so prefabPiezas[i] is the same element as
        // prefabPieza.
        int i = 0;
        foreach (GameObject prefabPieza in prefabPiezas)
        {
            // Matching is by substring, not equality: every prefab whose name occurs in the
            // request is instantiated, so with prefabs "A" and "AB", a request of "ABAzul" spawns
            // both.
            if (nombrePieza.Contains(prefabPiezas[i].name))
            {

                prefabPieza1 = prefabPieza;
                GameObject esto;

                // The spawn corner follows the board: parte 7 (6x6) uses -40, parte 8 (7x7) uses
                // -60, and any other value -20, which equals the minX2 and minZ2 set by the
                // matching board method.
                if(UIManagerSelScript0.parte == 7)
                { esto = Instantiate(prefabPieza1, new Vector3(-40f, 3.95f, -40f), Quaternion.identity); }
                else if(UIManagerSelScript0.parte == 8)
                { esto = Instantiate(prefabPieza1, new Vector3(-60f, 3.95f, -60f), Quaternion.identity); }
                else
                { esto = Instantiate(prefabPieza1, new Vector3(-20f, 3.95f, -20f), Quaternion.identity); }

                // GetComponent returns null when the component is absent (in the Unity editor an
                // object that only compares equal to null and takes the write silently), so the
                // null check throws and control falls to the next catch. The first of the four
                // component types present on the piece is the one marked fixed; a piece with none
                // of them stays unmarked without any error.
                if (piezaFija == true)
                {
                    try {
                        ControlPieza control = esto.GetComponent<ControlPieza>();
                        if (control == null) { throw new System.NullReferenceException(); }
                        control.esPiezaFija = true;
                    } catch {
                        try {
                            ControlPiezaPfuente control = esto.GetComponent<ControlPiezaPfuente>();
                            if (control == null) { throw new System.NullReferenceException(); }
                            control.esPiezaFija = true;
                        } catch {
                            try {
                                ControlFijo control = esto.GetComponent<ControlFijo>();
                                if (control == null) { throw new System.NullReferenceException(); }
                                control.esPiezaFija = true;
                            } catch {
                                try {
                                    ControlPiezaCubetaB control = esto.GetComponent<ControlPiezaCubetaB>();
                                    if (control == null) { throw new System.NullReferenceException(); }
                                    control.esPiezaFija = true;
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            i++;
        }
    }

    /// <summary>
    /// Same as IncluirPiezaColor, but places the piece through IncluirPieza1.
    /// </summary>
    public void IncluirPiezaColor1(string nombrePieza)
    {
        string pieza = nombrePieza + nombrePieza1;
        IncluirPieza1(pieza);
    }


    /// <summary>
    /// Uses the same matching, corner choice and fixed marking as IncluirPieza; only the spawn
    /// height differs, -3.7 instead of 3.95.
    /// </summary>
    public void IncluirPieza1(string pieza)
    {
        nombrePieza = pieza;
        int i = 0;
        foreach (GameObject prefabPieza in prefabPiezas)
        {
            if (nombrePieza.Contains(prefabPiezas[i].name))
            {

                prefabPieza1 = prefabPieza;
                GameObject esto;

                if (UIManagerSelScript0.parte == 7)
                {
                    esto = Instantiate(prefabPieza1, new Vector3(-40f, -3.7f, -40f), Quaternion.identity);
                }
                else if (UIManagerSelScript0.parte == 8)
                {
                    esto = Instantiate(prefabPieza1, new Vector3(-60f, -3.7f, -60f), Quaternion.identity);
                }
                else
                { esto = Instantiate(prefabPieza1, new Vector3(-20f, -3.7f, -20f), Quaternion.identity); }

                // As in IncluirPieza, the first of the four control types present is marked fixed,
                // and a piece with none of them is left unmarked.
                if (piezaFija == true)
                {
                    try {
                        ControlPieza control = esto.GetComponent<ControlPieza>();
                        if (control == null) { throw new System.NullReferenceException(); }
                        control.esPiezaFija = true;
                    } catch {
                        try {
                            ControlPiezaPfuente control = esto.GetComponent<ControlPiezaPfuente>();
                            if (control == null) { throw new System.NullReferenceException(); }
                            control.esPiezaFija = true;
                        } catch {
                            try {
                                ControlFijo control = esto.GetComponent<ControlFijo>();
                                if (control == null) { throw new System.NullReferenceException(); }
                                control.esPiezaFija = true;
                            } catch {
                                try {
                                    ControlPiezaCubetaB control = esto.GetComponent<ControlPiezaCubetaB>();
                                    if (control == null) { throw new System.NullReferenceException(); }
                                    control.esPiezaFija = true;
                                } catch { }
                            }
                        }
                    }
                }
            }
            i++;
        }
    }

    public void BorrarPieza()
    {
        // Only active objects tagged "Pieza" are found, and Destroy takes effect at the end of the
        // frame.
        respawns = GameObject.FindGameObjectsWithTag("Pieza");

        // The same corner as IncluirPieza's: -40 for parte 7, -60 for parte 8, else -20.
        float esquina = -20f;
        if (UIManagerSelScript0.parte == 7) { esquina = -40f; }
        if (UIManagerSelScript0.parte == 8) { esquina = -60f; }

        int i = 0;
        foreach (GameObject imagen in respawns)
        {
            // Exact float comparison on x and z only: a piece still on the corner is removed at
            // either spawn height, while a piece moved even slightly off it is kept.
            if (imagen.transform.position.x == esquina)
            {
                if (imagen.transform.position.z == esquina)
                {
                    Destroy(imagen);
                    i = i + 1;
                }
            }
        }
    }


    /// <summary>
    /// Uses the 6x6 corner (-40, -40) whatever parte holds.
    /// </summary>
    public void BorrarPieza6x6()
    {
        respawns = GameObject.FindGameObjectsWithTag("Pieza");
        int i = 0;
        foreach (GameObject imagen in respawns)
        {
            if (imagen.transform.position.x == -40f)
            {
                if (imagen.transform.position.z == -40f)
                {
                    Destroy(imagen);
                    i = i + 1;
                }
            }
        }
    }

    /// <summary>
    /// Uses the 7x7 corner (-60, -60) whatever parte holds.
    /// </summary>
    public void BorrarPieza7x7()
    {
        respawns = GameObject.FindGameObjectsWithTag("Pieza");
        int i = 0;
        foreach (GameObject imagen in respawns)
        {
            if (imagen.transform.position.x == -60f)
            {
                if (imagen.transform.position.z == -60f)
                {
                    Destroy(imagen);
                    i = i + 1;
                }
            }
        }
    }





    /// <summary>
    /// Each panel method calls this before showing its own panel; every panel field must be
    /// assigned, or the first unassigned one throws and the panels after it keep their state.
    /// </summary>
    public void doDesactivaPaneles()
    {
        PanelLaterales.SetActive(false);
        PanelLateralesFuente.SetActive(false);
        PanelNormales.SetActive(false);
        PanelFuentesH.SetActive(false);
        PanelFuentesP.SetActive(false);
        PanelFuentesT.SetActive(false);
        PanelHierbas.SetActive(false);
        PanelPiedras.SetActive(false);
        PanelTierras.SetActive(false);
        PanelPFuentes.SetActive(false);
        PanelPEleva.SetActive(false);
        PanelPEleva1.SetActive(false);
        PanelCubetasA.SetActive(false);
        PanelCubetasB.SetActive(false);
        PanelCubetasB1.SetActive(false);
        PanelCubetasB2.SetActive(false);
        PanelCubetasB3.SetActive(false);
        PanelCubetasC.SetActive(false);
        PanelCubetasD.SetActive(false);
        PanelCubetasE.SetActive(false);
        PanelCubetasF.SetActive(false);
        PanelCubetasG.SetActive(false);
        PanelCubetasH.SetActive(false);
    }

    public GameObject suelo5x5;
    public GameObject suelo6x6;
    public GameObject suelo7x7;
    public int board;
    public GameObject mainCamera;


    /// <summary>
    /// Writes the current layout as gm&lt;level&gt;.bytes, for example "gm12.bytes" for level 12;
    /// checkSalvar is raised before the data is gathered.
    /// </summary>
    public void salvarEscena()
    {
        checkSalvar = true;
        Save save = CreateSaveGameObject();

        BinaryFormatter bf = new BinaryFormatter();
        string path;
		// Android and iPhone use persistentDataPath here; every other platform than the macOS
		// editor writes to the fixed Windows folder.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
            // The leading slash is needed because persistentDataPath has no trailing separator.
            string archivo = "/gm" + ControladorJuego.nivelActual + ".bytes";
            path = Application.persistentDataPath + archivo;
		}
		else if (Application.platform == RuntimePlatform.OSXEditor)
		{
            string path1 = "/users/devuser/Desktop/Nuevos/niveles/";
            string archivo = "gm" + ControladorJuego.nivelActual + ".bytes";
            path = path1 + archivo;
		}
		else
		{
            string path1 = "C:/GM/Unity/waterfall/NUEVOS/niveles/";
            string archivo = "gm" + ControladorJuego.nivelActual + ".bytes";
            path = path1 + archivo;
		}
		// Any earlier file for this level is removed first, so each save replaces it rather than
		// adding to older data.
		if (File.Exists (path)) {
			File.Delete (path);
		}
        FileStream file = File.Create(path);
        // The whole Save object, with its parallel lists, goes into one binary stream; reading it
        // back needs the same Save type.
        bf.Serialize(file, save);
        file.Close();
    }


    /// <summary>
    /// Gathers the same data and follows the same save steps as salvarEscena; only the file prefix
    /// differs, "so" instead of "gm", so one level can keep a layout file and a solution file side
    /// by side.
    /// </summary>
    public void salvarSolucion()
    {
        checkSalvar = true;
        Save save = CreateSaveGameObject();

        BinaryFormatter bf = new BinaryFormatter();
        string path;
        // As in salvarEscena, iPhone also writes to persistentDataPath.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string archivo = "/so" + ControladorJuego.nivelActual + ".bytes";
            path = Application.persistentDataPath + archivo;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            string path1 = "/users/devuser/Desktop/Nuevos/niveles/";
            string archivo = "so" + ControladorJuego.nivelActual + ".bytes";
            path = path1 + archivo;
        }
        else
        {
            string path1 = "C:/GM/Unity/waterfall/NUEVOS/niveles/";
            string archivo = "so" + ControladorJuego.nivelActual + ".bytes";
            path = path1 + archivo;
        }
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        FileStream file = File.Create(path);
        bf.Serialize(file, save);
        file.Close();
    }


    /// <summary>
    /// Builds five parallel lists in Save: each object appends once to pieza, positionx, positiony,
    /// positionz and fijo, so index k in all five describes the same object. Pieces come first,
    /// then the blocks of color1 through color6 in that order.
    /// </summary>
    private Save CreateSaveGameObject()
    {
        respawns = GameObject.FindGameObjectsWithTag("Pieza");

        Save save = new Save();
        int i = 0;
        foreach (GameObject imagen in respawns)
        {
            // Objects made by Instantiate carry Unity's "(Clone)" suffix in their names, so the
            // saved names include it.
            save.pieza.Add(imagen.transform.name);
            save.positionx.Add(imagen.transform.position.x);
            save.positiony.Add(imagen.transform.position.y);
            save.positionz.Add(imagen.transform.position.z);

            // For pieces, "Y" or "N" records the fixed flag; blocks further down reuse this list
            // for their colour number instead.
            string s = "N";
            
            // The first control type found decides the result: if it exists with esPiezaFija
            // false, s stays "N" and the later types are not tried, because no exception is
            // thrown.
            try
            {
                ControlPieza fijo = imagen.GetComponent<ControlPieza>();
                if (fijo == null) { throw new System.NullReferenceException(); }
                if (fijo.esPiezaFija == true)
                { s = "Y"; }
            }
            catch
            {
                try
                {
                    ControlPiezaPfuente fijo = imagen.GetComponent<ControlPiezaPfuente>();
                    if (fijo == null) { throw new System.NullReferenceException(); }
                    if (fijo.esPiezaFija == true)
                    { s = "Y"; }
                }
                catch
                {
                    try
                    {
                        ControlFijo fijo = imagen.GetComponent<ControlFijo>();
                        if (fijo == null) { throw new System.NullReferenceException(); }
                        if (fijo.esPiezaFija == true)
                        { s = "Y"; }
                    }
                    catch
                    {
                        try
                        {
                            ControlPiezaCubetaB fijo = imagen.GetComponent<ControlPiezaCubetaB>();
                            if (fijo == null) { throw new System.NullReferenceException(); }
                            if (fijo.esPiezaFija == true)
                            { s = "Y"; }
                        }
                        catch { }
                    }
                }
            }
            save.fijo.Add(s);
            i++;
        }

        // The level number is stored once, between the piece entries and the block entries, and is
        // the same number used in the file name.
        save.level = ControladorJuego.nivelActual;

        // Only blocks on the "bloque" layer are kept; other objects with the tag are skipped.
        // Their fijo entry is the tag's colour number, here "1", and color2 to color6 below follow
        // the same rule with "2" to "6".
        respawns = GameObject.FindGameObjectsWithTag("color1");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer ("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("1");
            }
            i++;

        }

        respawns = GameObject.FindGameObjectsWithTag("color2");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("2");
            }
            i++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color3");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("3");
            }
            i++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color4");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("4");
            }
            i++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color5");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("5");
            }
            i++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color6");
        i = 0;
        foreach (GameObject bloque in respawns)
        {
            if (bloque.layer == LayerMask.NameToLayer("bloque"))
            {
                save.pieza.Add(bloque.transform.name);
                save.positionx.Add(bloque.transform.position.x);
                save.positiony.Add(bloque.transform.position.y);
                save.positionz.Add(bloque.transform.position.z);
                save.fijo.Add("6");
            }
            i++;
        }

        return save;

    }

    /// <summary>
    /// For each of the six colour tags, destroys the objects whose names contain Recta1t, Recta2t,
    /// Curva, Recta5t or Recta6t; every other object with those tags stays.
    /// </summary>
    public void RestartColors()
    {
        respawns = GameObject.FindGameObjectsWithTag("color1");
        int i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }

        respawns = GameObject.FindGameObjectsWithTag("color2");
        i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }

        respawns = GameObject.FindGameObjectsWithTag("color3");
        i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }

        respawns = GameObject.FindGameObjectsWithTag("color4");
        i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }

        respawns = GameObject.FindGameObjectsWithTag("color5");
        i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }

        respawns = GameObject.FindGameObjectsWithTag("color6");
        i = 0; foreach (GameObject bloque in respawns) { if ((bloque.name.Contains("Recta1t")) || (bloque.name.Contains("Recta2t")) || (bloque.name.Contains("Curva")) || (bloque.name.Contains("Recta5t")) || (bloque.name.Contains("Recta6t"))) { Destroy(bloque); }; i++; }


    }

    public void changeFuentes()
    {
        // Hides objects whose names contain "cubfuen" and moves those containing "cubbox" to layer
        // 13; the tag search finds only active objects, so objects hidden here are not seen by a
        // later call.
        respawns = GameObject.FindGameObjectsWithTag("Map");
        int i = 0; foreach (GameObject bloque in respawns) { if (bloque.name.Contains("cubfuen")) { bloque.SetActive(false); } if (bloque.name.Contains("cubbox")) { bloque.layer = 13; }; i++; }
    }

    /// <summary>
    /// Each board method sets parte and the board size, shows only its own floor and sets the
    /// MoveBloqueDesign2 limits; minX2 and minZ2 equal that board's spawn corner (-20, -40 or -60),
    /// and minX and minZ sit 20 lower.
    /// </summary>
    public void board5x5()
    { UIManagerSelScript0.parte = 9; board = 5; suelo5x5.SetActive(true); suelo6x6.SetActive(false); suelo7x7.SetActive(false);
        MoveBloqueDesign2.minX = -40f; MoveBloqueDesign2.minX2 = -20f; MoveBloqueDesign2.minZ = -40f; MoveBloqueDesign2.minZ2 = -20f;
    }

    /// <summary>
    /// 6x6: parte 7, so IncluirPieza, IncluirPieza1 and BorrarPieza work at the -40 corner, the
    /// same value as minX2 and minZ2.
    /// </summary>
    public void board6x6()
    { UIManagerSelScript0.parte = 7; board = 6; suelo5x5.SetActive(false); suelo6x6.SetActive(true); suelo7x7.SetActive(false);
        MoveBloqueDesign2.minX = -60f; MoveBloqueDesign2.minX2 = -40f; MoveBloqueDesign2.minZ = -60f; MoveBloqueDesign2.minZ2 = -40f;
    }

    /// <summary>
    /// 7x7: parte 8, so pieces are spawned and deleted at the -60 corner, the same value as minX2
    /// and minZ2.
    /// </summary>
    public void board7x7()
    { UIManagerSelScript0.parte = 8; board = 7; suelo5x5.SetActive(false); suelo6x6.SetActive(false); suelo7x7.SetActive(true);
        MoveBloqueDesign2.minX = -80f; MoveBloqueDesign2.minX2 = -60f; MoveBloqueDesign2.minZ = -80f; MoveBloqueDesign2.minZ2 = -60f;
    }
}
