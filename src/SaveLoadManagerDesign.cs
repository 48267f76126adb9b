/*
 * Saves and rebuilds a level's pieces as binary files. Saving gathers each object tagged Pieza
 * into parallel lists of name, position and a Y/N fixed flag, and writes them with BinaryFormatter
 * to Assets/Resources as gamesaveN or soluN for the current level. At start,
 * UIManagerSelScript.var_solucion decides whether the layout or the solution file is read back
 * through Resources. Each entry instantiates every prefab whose name it contains, and fixed
 * entries get esPiezaFija set. Entries whose names contain "Cub" are counted, and the count goes
 * to ControladorJuego.requiredFuentes after loading.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveLoadManagerDesign : MonoBehaviour
{
    public bool checkSalvar;
    public bool checkCargar;
    public GameObject[] prefabPiezas;
    
    private GameObject prefabPieza1;
    
    private string nombre;
    
    
    public GameObject[] respawns;
    public int contadorFuentes;

    private void Start()
    {
        // Zeroed first because both loaders only add to it; requiredFuentes is assigned
        // afterwards, so it holds this load's count.
        contadorFuentes = 0;
        if (UIManagerSelScript.var_solucion == 0)
        {
            doCargarEscena();
        }
        else
        {
            doCargarEscenaSolucion();
        }
        
        ControladorJuego.requiredFuentes = contadorFuentes;


    }

    private void Update()
    {
      
    }

    public void salvarEscena()
    {
        checkSalvar = true;
        Save save = CreateSaveGameObject();
        // A relative path resolves against the working directory, and the .bytes extension lets
        // Resources.Load read the file back as a TextAsset. Level 3 writes
        // Assets/Resources/gamesave3.bytes.
        string path = "Assets/Resources/";

        BinaryFormatter bf = new BinaryFormatter();

        string nombre = "gamesave" + (ControladorJuego.nivelActual) + ".bytes";

        // Any earlier file for the level is removed and the file is rewritten whole.
        if (File.Exists(path + nombre))
        {
            File.Delete(path + nombre);


        }

        FileStream file = File.Create(path + nombre);
        bf.Serialize(file, save);
        file.Close();
    }
    /// <summary>
    /// Same as salvarEscena, but writes the soluN file that doCargarEscenaSolucion reads.
    /// </summary>
    public void salvarEscenaSolucion()
    {
        checkSalvar = true;
        Save save = CreateSaveGameObject();
        string path = "Assets/Resources/";

        BinaryFormatter bf = new BinaryFormatter();

        string nombre = "solu" + (ControladorJuego.nivelActual) + ".bytes";

        if (File.Exists(path + nombre))
        {
            File.Delete(path + nombre);


        }

        FileStream file = File.Create(path + nombre);
        bf.Serialize(file, save);
        file.Close();
    }

 
    public void doCargarEscena()
    {
        checkCargar = true;

        string rutaNivel;
        // Level 0 falls back to the first level's file; Resources names omit the .bytes extension.
        if (ControladorJuego.nivelActual != 0)
        {
            rutaNivel = "gamesave" + ControladorJuego.nivelActual;
        }
        else
        {
            rutaNivel = "gamesave1";
        }
        TextAsset datos = Resources.Load<TextAsset>(rutaNivel);

        // A missing resource creates no pieces and leaves contadorFuentes at 0.
        if (datos != null)
        {
            Stream stream = new MemoryStream(datos.bytes);
            BinaryFormatter bf = new BinaryFormatter();

            // The position lists are read at the same index as pieza, so they must be at least as
            // long.
            Save save = (Save)bf.Deserialize(stream);

            for (int i = 0; i < save.pieza.Count; i++)
            {


                string nombrepieza = save.pieza[i];

                float posx = save.positionx[i];
                float posy = save.positiony[i];
                float posz = save.positionz[i];
                string fijo;
                // A fijo list shorter than pieza throws on indexing here, and the entry is then
                // treated as not fixed.
                try
                {
                    fijo = save.fijo[i];
                }
                catch
                {
                    fijo = "N";
                }
                

                // Counted before prefab matching, so a name with no matching prefab still counts.
                if (nombrepieza.Contains("Cub"))
                {
                    contadorFuentes += 1;
                }
                int contador = 0;
                // Matching is by substring and every matching prefab is instantiated. A saved name
                // such as Block(Clone), the form Instantiate produces, still matches the prefab
                // Block; contador tracks the same element as prefab.
                foreach (GameObject prefab in prefabPiezas)
                {

                    if (nombrepieza.Contains(prefabPiezas[contador].name))
                    {



                        prefabPieza1 = prefab;
                        // Placed with identity rotation, because only positions are stored.
                        GameObject newObject = Instantiate(prefabPieza1, new Vector3(posx, posy, posz), Quaternion.identity);
                        

                        // ControlPieza is tried first. When its access throws, ControlFijo is
                        // tried, and a second failure is ignored.
                        if (fijo == "Y")
                        {
                            try
                            {
                                ControlPieza controlObjet = newObject.GetComponent<ControlPieza>();
                                controlObjet.esPiezaFija = true;
                            }
                            catch
                            {
                                try
                                {
                                    ControlFijo controlObjet1 = newObject.GetComponent<ControlFijo>();
                                    controlObjet1.esPiezaFija = true;
                                }
                                catch
                                {

                                }
                                
                            }
                        }
                    }




                    contador += 1;
                }

            }
        }
    }

    /// <summary>
    /// Mirror of doCargarEscena for the soluN file. It differs only in trying ControlFijo before
    /// ControlPieza for fixed pieces.
    /// </summary>
    public void doCargarEscenaSolucion()
    {
        checkCargar = true;

        string rutaNivel;
        if (ControladorJuego.nivelActual != 0)
        {
            rutaNivel = "solu" + ControladorJuego.nivelActual;
        }
        else
        {
            rutaNivel = "solu1";
        }
        TextAsset datos = Resources.Load<TextAsset>(rutaNivel);

        if (datos != null)
        {
            Stream stream = new MemoryStream(datos.bytes);
            BinaryFormatter bf = new BinaryFormatter();

            Save save = (Save)bf.Deserialize(stream);

            for (int i = 0; i < save.pieza.Count; i++)
            {


                string nombrepieza = save.pieza[i];

                float posx = save.positionx[i];
                float posy = save.positiony[i];
                float posz = save.positionz[i];
                string fijo;
                try
                {
                    fijo = save.fijo[i];
                }
                catch
                {
                    fijo = "N";
                }
                

                if (nombrepieza.Contains("Cub"))
                {
                    contadorFuentes += 1;
                }
                int contador = 0;
                foreach (GameObject prefab in prefabPiezas)
                {

                    if (nombrepieza.Contains(prefabPiezas[contador].name))
                    {



                        prefabPieza1 = prefab;
                        GameObject newObject = Instantiate(prefabPieza1, new Vector3(posx, posy, posz), Quaternion.identity);
                        if (fijo == "Y")
                        {
                            // As in the layout loader, ControlFijo is tried and, when it is absent
                            // and the access throws, ControlPieza.
                            try
                            {
                                ControlFijo controlObjet = newObject.GetComponent<ControlFijo>();
                                controlObjet.esPiezaFija = true;
                            }
                            catch
                            {
                                try
                                {
                                    ControlPieza controlObjet1 = newObject.GetComponent<ControlPieza>();
                                    controlObjet1.esPiezaFija = true;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }




                    contador += 1;
                }

            }
        }
    }

    /// <summary>
    /// Builds one Save from the objects currently tagged Pieza, with all lists aligned by index.
    /// Only ControlFijo is read for the fixed flag.
    /// </summary>
    private Save CreateSaveGameObject()
    {

        respawns = GameObject.FindGameObjectsWithTag("Pieza");

        Save save = new Save();
        int contador = 0;
        foreach (GameObject respawn in respawns)
        {

            save.pieza.Add(respawn.transform.name);
            save.positionx.Add(respawn.transform.position.x);
            save.positiony.Add(respawn.transform.position.y);
            save.positionz.Add(respawn.transform.position.z);
            // Stays N unless a ControlFijo is found with esPiezaFija true; an exception on a
            // missing component is swallowed and leaves N.
            string fijo = "N";
            try
            {
                ControlFijo controlFijo = respawn.GetComponent<ControlFijo>();
                if (controlFijo.esPiezaFija == true)
                {
                    fijo = "Y";
                }
            }
            catch
            {

            }
            save.fijo.Add(fijo);

            contador += 1;

        }

        // The level number is also in the file name; here it is stored inside the data too.
        save.level = ControladorJuego.nivelActual;

        return save;


    }
}
