/*
 * Rebuilds a level's pieces from saved data and can save the current layout. On Start it loads the
 * TextAsset gamesave<N> from Resources, with N being ControladorJuego.nivelActual (or 1 when that
 * is 0). It then binary-deserializes a Save and instantiates matching prefabs at the stored
 * positions. salvarEscena does the reverse: it gathers every object tagged Pieza into Save's
 * parallel name and x/y/z lists and writes Assets/Resources/gamesave<N>.bytes, the folder
 * Resources.Load reads in the editor.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


using UnityEngine.Networking;

public class UIManagerScript1 : MonoBehaviour
{
    public TextAsset asset;

    private AudioManager audioManager;

    public static bool giroIzda = false;
    public static bool giroDerecha = false;

    public GameObject mainCamera;

    public bool checkSalvar;
    public bool checkCargar;

    public GameObject[] prefabPiezas;
    GameObject prefabPieza1;

    string nombre;

    public GameObject[] respawns;

    public GameObject scr;

    void Start () {
        audioManager = AudioManager.instance;
        doCargarEscena();
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void RotacionDerecha() {
        giroDerecha = true;

    }

    public void RotacionIzquierda() {
        giroIzda = true;
    }

    public void botonMenuDown() {
        SceneManager.LoadScene("SelLevel1");
    }

    /// <summary>
    /// The path is relative to the working directory. An existing file for the level is deleted
    /// first, so the new save replaces it.
    /// </summary>
    public void salvarEscena() {
        checkSalvar = true;
        
        Save save = CreateSaveGameObject();
        string destination = "Assets/Resources/";
        BinaryFormatter bf = new BinaryFormatter();

        string archivo = "gamesave" + ControladorJuego.nivelActual + ".bytes";

        if (File.Exists(destination + archivo)) {
            File.Delete(destination + archivo);
        }

        FileStream file = File.Create(destination + archivo);

        bf.Serialize(file, save);
        file.Close();
    }

    public void cargarEscena() {
        checkCargar = true;

        string archivo = "gamesave" + ControladorJuego.nivelActual + ".bytes";

        if (File.Exists("Assets/Resources/" + archivo))
        {
            BinaryFormatter bf = new BinaryFormatter();

            FileStream file = File.Open("Assets/Resources/" + archivo, FileMode.Open);


            Save save = (Save)bf.Deserialize(file);
            file.Close();

            for (int i = 0; i < save.pieza.Count; i++)
            {
                string namePieza = save.pieza[i];
                float pX = save.positionx[i];
                float pY = save.positiony[i];
                float pZ = save.positionz[i];
            }
        }
    }

    public void doCargarEscena() {
        checkCargar = true;

        doTest1();
    }

    /// <summary>
    /// Index i of pieza, positionx, positiony and positionz all describe the same object. The
    /// loaders rely on this by reading all four lists with one index.
    /// </summary>
    private Save CreateSaveGameObject() {
        
        respawns = GameObject.FindGameObjectsWithTag("Pieza");

        Save save = new Save();

        int i = 0;
        foreach(GameObject respawn in respawns) {
            save.pieza.Add(respawn.transform.name);

            save.positionx.Add(respawn.transform.position.x);
            save.positiony.Add(respawn.transform.position.y);
            save.positionz.Add(respawn.transform.position.z);
            i++;
        }

        save.level = ControladorJuego.nivelActual;

        return save;
    }

    private string GetStreamingAssetsPath() {
        var result = "jar:file://" + Application.dataPath + "!/assets/";

        return result;

    }

    public static string streamingAssetsPath {
        get {
            // Android has to use a proprietary WWW class with “jar:file://” and is always read-only
            if (Application.platform == RuntimePlatform.Android)
                return "jar:file://" + Application.dataPath + "!/assets";
            else
                return "file://" + Application.streamingAssetsPath;
        }
    }

    public void doTest1() {
        string archivo;
        if (ControladorJuego.nivelActual != 0) {
            archivo = "gamesave" + ControladorJuego.nivelActual;
        } else {
            archivo = "gamesave1";
        }
        // The name has no .bytes extension. Resources.Load returns null for a missing asset, and
        // then nothing is spawned.
        TextAsset asset = Resources.Load<TextAsset>(archivo);
        

        if (asset != null) {
            Stream stream = new MemoryStream(asset.bytes);
            BinaryFormatter bf = new BinaryFormatter();

            Save save = (Save)bf.Deserialize(stream);

            for (int i = 0; i < save.pieza.Count; i++) {
                string namePieza = save.pieza[i];
                float pX = save.positionx[i];
                float pY = save.positiony[i];
                float pZ = save.positionz[i];

                int n = 0;
                // Every prefab whose name is a substring of the saved name gets spawned. A saved
                // "Pieza12(Clone)" would match prefabs named both "Pieza1" and "Pieza12".
                // prefabPiezas[n] is the same object as prefab.
                foreach (GameObject prefab in prefabPiezas) {
                    if (namePieza.Contains(prefabPiezas[n].name)) {
                        prefabPieza1 = prefab;

                        GameObject pie = Instantiate(prefabPieza1, new Vector3(pX, pY, pZ), Quaternion.identity);
                    }
                    n++;
                }
            }
        }
    }
}
