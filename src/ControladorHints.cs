/*
 * Finds one board piece that is out of place and animates it to a solution spot. ControlHint
 * snapshots the tagged board pieces into save1 and loads the level's solution into save. It then
 * marks the entries that already match and moves the first board piece whose name fits an unfilled
 * solution entry. The piece is lifted 35 units, carried above the target and lowered over three
 * Update phases chained by doStop, doStop1 and doStop2. doMoverPieza searches the respawns array
 * filled by the snapshot, so the snapshot must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class ControladorHints : MonoBehaviour
{

    /// <summary>
    /// save holds the solution and save1 the current board. Each uses parallel lists with one index
    /// per piece. In fijo, "N" means movable and "Y" fixed; "E" is set while matching.
    /// </summary>
    public Save save;
    public Save save1;

    public bool checkSalvar;
    public bool checkCargar;

    public GameObject[] prefabPiezas;
    public GameObject[] respawns;

    private GameObject prefabPieza1;

    public string pieza1;
    public float positionx1;

    public bool encontradapieza;
    public bool encontradapieza1;

    public string name;
    public float posx;
    public float posy;
    public float posz;
    public float posx1;
    public float posy1;
    public float posz1;

    private Vector3 hitPosition1;
    private Vector3 hitPosition2;

    /// <summary>
    /// Lerp fraction per second. Each frame the piece covers smoothSpeed1 * deltaTime of the
    /// remaining distance, for example 2.4/60 = 4% at 60 fps, so it eases in and never lands
    /// exactly.
    /// </summary>
    public float smoothSpeed1 = 2.4f;

    public bool movida;

    public bool haymovimiento0;
    public bool haymovimiento1;
    public bool haymovimiento2;
    public bool haymovimiento3;

    public GameObject piezaObject;

    void Start()
    {
    }

    void Update()
    {

        // Phase 1 lifts the piece toward 35 units above its board spot; after about 0.7 s doStop
        // switches to phase 2.
        if (haymovimiento1)
        {
            hitPosition1 = piezaObject.transform.position;
            hitPosition2 = new Vector3(posx1, posy1+35f, posz1);
            piezaObject.transform.position = Vector3.Lerp(hitPosition1, hitPosition2, smoothSpeed1 * Time.deltaTime);
            Invoke("doStop", 0.7f);

        }

        // Phase 2 carries the piece to 35 units above the solution spot; doStop1 then starts the
        // drop.
        if (haymovimiento2)
        {
            hitPosition1 = piezaObject.transform.position;
            hitPosition2 = new Vector3(posx, posy + 35f, posz);
            piezaObject.transform.position = Vector3.Lerp(hitPosition1, hitPosition2, smoothSpeed1 * Time.deltaTime);
            Invoke("doStop1", 2.0f);
        }

        // Phase 3 lowers the piece onto the solution spot. Because Lerp never quite arrives,
        // doStop2 snaps it to the exact position.
        if (haymovimiento3)
        {
            hitPosition1 = piezaObject.transform.position;
            hitPosition2 = new Vector3(posx, posy, posz);
            piezaObject.transform.position = Vector3.Lerp(hitPosition1, hitPosition2, smoothSpeed1 * Time.deltaTime);
            Invoke("doStop2", 2.0f);
        }


    }

    public void doStop()
    {
        haymovimiento1 = false;
        haymovimiento2 = true;
    }

    public void doStop1()
    {
        haymovimiento2 = false;
        haymovimiento3 = true;
    }

    public void doStop2()
    {
        haymovimiento3 = false;

        piezaObject.transform.position = new Vector3(posx, posy, posz);
    }


    /// <summary>
    /// Order matters: the snapshot fills respawns and save1, the load fills save, and marking must
    /// come before picking. Resetting movida allows one new move per call.
    /// </summary>
    public void ControlHint()
    {
        movida = false;
        haymovimiento0 = false;

        doSalvarTablero();
        doCargarSolucion();

        doCalculateHint();

        doCalculateHint2();
    }

    /// <summary>
    /// For each movable solution entry, looks for a movable board piece with the same name at
    /// exactly the same position. A matched board piece is marked "E", so later entries skip it and
    /// it is never chosen to move. A solution entry with no match is marked "E" as unfilled.
    /// Example: solution A at (0,0,0) and B at (4,0,0), with board A at (0,0,0) and B at (8,0,0):
    /// board A and solution B become "E".
    /// </summary>
    public void doCalculateHint()
    {
        for (int i = 0; i < save.pieza.Count; i++)
        {

            if (save.fijo[i] == "N")
            {

                encontradapieza = false;
                for (int j = 0; j < save1.pieza.Count; j++)
                {
                    if (save1.fijo[j] == "N")
                    {
                        if (save.pieza[i] == save1.pieza[j] && save.positionx[i] == save1.positionx[j] && save.positiony[i] == save1.positiony[j] && save.positionz[i] == save1.positionz[j])
                        {
                            encontradapieza = true;
                            save1.fijo[j] = "E";
                        }
                    }
                    else
                    {
                        Debug.Log("pieza fija");
                    }

                }

                if (!encontradapieza)
                {
                    save.fijo[i] = "E";

                }
            }
        }

    }

    /// <summary>
    /// Picks a solution entry marked "E" and an unmarked board piece with the same name, and moves
    /// that piece; movida stops further moves.
    /// </summary>
    public void doCalculateHint2()
    {

        // Continuing that example, board B, not "E", pairs with solution B, marked "E", and is
        // sent to (4,0,0).
        for (int j = 0; j < save1.pieza.Count; j++)
        {
            encontradapieza1 = false;
            for (int i = 0; i < save.pieza.Count; i++)
            {
                if (save.fijo[i] == "E" && save1.fijo[j] != "E" && save.pieza[i] == save1.pieza[j])
                {
                    encontradapieza1 = true;

                    // The loops keep scanning after a move. doMoverPieza sets movida only when it
                    // finds the piece in respawns, so otherwise the next pair is tried.
                    if (!movida)
                    {
                        name = save.pieza[i];
                        posx = save.positionx[i];
                        posy = save.positiony[i];
                        posz = save.positionz[i];

                        posx1 = save1.positionx[j];
                        posy1 = save1.positiony[j];
                        posz1 = save1.positionz[j];

                        doMoverPieza();
                    }
                }
            }
        }

    }

    public void doMoverPieza()
    {
        foreach (GameObject item in respawns)
        {
            // Exact float equality works because posx1 to posz1 were copied from these same
            // transforms during this call. If several objects share that position, the last one
            // found is the one moved.
            if (item.transform.position.x == posx1)
            {
                if (item.transform.position.y == posy1)
                {
                    if (item.transform.position.z == posz1)
                    {
                        piezaObject = item.gameObject;
                        haymovimiento0 = true;
                        haymovimiento1 = true;
                        movida = true;

                    }
                }
            }
        }

        // The name-checked search runs only when the first search found nothing; either search
        // that finds the piece sets movida, so the first match is the one moved.
        if (!haymovimiento0)
        {
            foreach (GameObject item2 in respawns)
            {
                if (item2.transform.name == name)
                {
                    if (item2.transform.position.x == posx1)
                    {
                        if (item2.transform.position.y == posy1)
                        {
                            if (item2.transform.position.z == posz1)
                            {
                                piezaObject = item2.gameObject;
                                haymovimiento1 = true;
                                movida = true;
                            }
                        }
                    }
                }
            }
        }


    }

    public void doSalvarTablero()
    {
        checkSalvar = true;
        save1 = CreateSaveGameObject();
    }

    public void doCargarSolucion()
    {
        checkCargar = true;

        //cargar solucion de ControladorJuego.nivelActual
        string nivel;
        // The solution is the Resources TextAsset named "so" plus the level, so level 405 loads
        // "so405" and level 0 loads "so1". If the asset is missing, save is left unchanged.
        if (ControladorJuego.nivelActual != 0)
        {
            nivel = "so" + ControladorJuego.nivelActual;
        }
        else
        {
            nivel = "so1";
        }

        TextAsset nivelcargar = Resources.Load<TextAsset>(nivel);

        if (nivelcargar != null)
        {
            Stream stream = new MemoryStream(nivelcargar.bytes);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            save = (Save)bf.Deserialize(stream);

            doProcesoPiezas();
        }
    }

    /// <summary>
    /// Marks each solution entry whose name contains "Cub" or "LadrilloLat" as fixed, so
    /// doCalculateHint ignores those pieces.
    /// </summary>
    public void doProcesoPiezas()
    {
        for (int i = 0; i < save.pieza.Count; i++)
        {
            string loadpiezas = save.pieza[i];

            float loadpositionx = save.positionx[i];
            float loadpositiony = save.positiony[i];
            float loadpositionz = save.positionz[i];

            string loadfijo;
            try
            {
                loadfijo = save.fijo[i];
            }
            catch
            {
                loadfijo = "N";
            }

            if (loadpiezas.Contains("Cub"))
            {
                save.fijo[i]="Y";
            }

            if (loadpiezas.Contains("LadrilloLat"))
            {
                save.fijo[i] = "Y";
            }

        }
    }

    /// <summary>
    /// Records every object tagged "Pieza" by name, world position and fixed flag, stamps the
    /// current level, and keeps the same array in respawns for doMoverPieza.
    /// </summary>
    private Save CreateSaveGameObject()
    {
        respawns = GameObject.FindGameObjectsWithTag("Pieza");

        Save save = new Save();
        int count = 0;

        foreach (GameObject g in respawns)
        {
            save.pieza.Add(g.transform.name);

            save.positionx.Add(g.transform.position.x);
            save.positiony.Add(g.transform.position.y);
            save.positionz.Add(g.transform.position.z);

            string var_fijo = "N";
            // The flag comes from the first of four component types that works. If fetching one or
            // reading its esPiezaFija throws, the catch tries the next type. A piece where none
            // succeeds, or whose flag is false, stays "N".
            try
            {
                ControlPieza indice0 = g.GetComponent<ControlPieza>();

                if (indice0.esPiezaFija)
                {
                    var_fijo = "Y";
                }
            }
            catch
            {
                try
                {
                    ControlPiezaPfuente indice1 = g.GetComponent<ControlPiezaPfuente>();

                    if (indice1.esPiezaFija)
                    {
                        var_fijo = "Y";
                    }
                }
                catch
                {
                    try
                    {
                        ControlFijo indice2 = g.GetComponent<ControlFijo>();

                        if (indice2.esPiezaFija)
                        {
                            var_fijo = "Y";
                        }
                    }
                    catch
                    {   
                        try
                        {
                            ControlPiezaCubetaB indice3 = g.GetComponent<ControlPiezaCubetaB>();

                            if (indice3.esPiezaFija)
                            {
                                var_fijo = "Y";
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            save.fijo.Add(var_fijo);

            count++;
        }

        save.level = ControladorJuego.nivelActual;

        return save;
    }

    /// <summary>
    /// Resolves the type names in the stream. Save and lists of string, float or int map to the
    /// local types whatever the assembly name. Any other type throws SerializationException, which
    /// aborts Deserialize.
    /// </summary>
    private sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(Save).FullName)
            {
                return typeof(Save);
            }
            if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,"))
            {
                return typeof(List<string>);
            }
            if (typeName.StartsWith("System.Collections.Generic.List`1[[System.Single,"))
            {
                return typeof(List<float>);
            }
            if (typeName.StartsWith("System.Collections.Generic.List`1[[System.Int32,"))
            {
                return typeof(List<int>);
            }
            throw new SerializationException("Tipo no permitido: " + typeName);
        }
    }
}
