// Board scenes: Levely5_basic, Levely5 (5x5), Levely5_6x6 and Levely5_7x7. Cells are 20 units
// apart, cell (c, f) at x = 20c, z = 20f; every board ends at cell 4 (x, z = 80, where MoveBloque
// clamps) and a bigger one grows toward negative x and z: 5x5 from cell 0, 6x6 from -1, 7x7 from -2
// (as the editor's floors, its spawn corner one cell beyond). The camera looks down on the board
// from a corner, at 45 degrees. The prefabs are blank placeholders named as the code tests them,
// with the colliders, layers, tags and scripts the code looks for; the pieces with their water are
// the editor's set (PiezasEditor). Other parts add to a board through the partial methods at the
// end (TableroSoluciones, ...), each implemented in its own file.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Escenas
{
    /// <summary>What a board scene holds, for the builders that add to it.</summary>
    public class Tablero
    {
        public int n;
        /// <summary>Column and row of the first cell: 0, -1 or -2 (the last is always 4).</summary>
        public int desde;
        public GameObject camara, esferaCamara, canvas, cajaComplete, objComplete1;
        public SaveLoadManager slm;
        public MoveLinea linea;
        public ControladorJuego juego;
        public UIManagerScript ui;
        public AudioManager audio;
        /// <summary>Cells by column and row, counted from the first.</summary>
        public GameObject[,] casillas;
        /// <summary>
        /// SaveLoadManager.prefabPiezas: circles Circulo1..6 (layer circulo), CirculoE1..6 (circulo1),
        /// basins Cub1..6, and the pieces the editor lays (PiezasEditor).
        /// </summary>
        public List<GameObject> prefabPiezas = new List<GameObject>();
    }

    /// <summary>The board built last.</summary>
    public static Tablero tablero;

    public const float paso = 20f, alturaPieza = 3.95f;

    /// <summary>Every sound name the board scripts play or stop.</summary>
    public static readonly string[] sonidosTablero = { "Click", "Chill", "SonidoFuente", "MusicaLevel", "SonidoCompleted", "SoundBlock", "SonidoBuy" };

    static void Levely5_basic() => ConstruirTablero(5);
    static void Levely5() => ConstruirTablero(5);
    static void Levely5_6x6() => ConstruirTablero(6);
    static void Levely5_7x7() => ConstruirTablero(7);

    public static Tablero ConstruirTablero(int n)
    {
        Tablero t = tablero = new Tablero { n = n, desde = 5 - n };
        Prefabs(t);
        Camara(t);
        Celdas(t);
        // Blocks before lines: MoveBloque takes a pressed block off the rays (layer 2) before
        // MoveLinea looks, so a block's drag is no line's.
        TableroBloques(t);
        Audio(t);
        Canvas(t);
        TableroSoluciones(t);
        TableroAudio(t);
        TableroAnuncios(t);
        return t;
    }

    /// <summary>Centre of cell (c, f) at height y.</summary>
    public static Vector3 Celda(int c, int f, float y = 0) => new Vector3(c * paso, y, f * paso);

    // ---- camera and cells ----

    static void Camara(Tablero t)
    {
        float centro = (t.desde + (t.n - 1) / 2f) * paso;
        string escena = Application.loadedLevelName;
        // EsferaCamera (ConfigSuelo's SphereCamera): the pivot at the board's centre that the turners
        // turn, scaled 7, so that the camera's place for levels 401-404, (14.9, 23, -16.9), stands
        // about 225 from it, where MoveLinea's guide circle (distance_to_screen 220) meets the board.
        t.esferaCamara = Host.Obj("EsferaCamera");
        t.esferaCamara.transform.position = new Vector3(centro, 0, centro);
        t.esferaCamara.transform.localScale = new Vector3(7, 7, 7);
        t.camara = Host.Obj("Main Camera", t.esferaCamara.transform);
        t.camara.tag = "MainCamera";
        t.camara.AddComponent<Camera>();
        // From the front right, looking down at the pivot along that line: n/4 of the way from 401's
        // place, so further back on bigger boards.
        t.camara.transform.localPosition = new Vector3(14.9f, 23f, -16.9f) * (t.n / 4f);
        t.camara.transform.localRotation = Quaternion.Euler(45.59f, -41.4f, 0);
        // The view's start turn: a quarter turn about the pivot in the level's first second, left
        // (its negative angle), ending with the board's first cell nearest.
        RotateCamera1 r1 = t.camara.AddComponent<RotateCamera1>();
        r1.targetObject = t.esferaCamara;
        r1.targetAngle = -90;
        if (escena == "Levely5_basic") Suelo(t);
        if (escena != "Levely5")
        {
            // The scenes of the 6x6, 7x7 and 9-10 packs, the boards the editor (RotateCamera4, the
            // twin of RotateCamera3) designs for: the rotate buttons set the pivot's turn outright.
            // SwipeHandler2 sets it too, so these hold no flick.
            t.esferaCamara.AddComponent<RotateCamera3>().speed = 5;
            return;
        }
        SwipeHandler2 sw = t.esferaCamara.AddComponent<SwipeHandler2>();
        sw.EsferaCamera = t.esferaCamara.transform;
        sw.flickType = SwipeHandler2.FlickType.MoveOne;
        sw.smoothSpeed = 10;
        sw.multiplicador = 50;
        Host.Fill(sw);
        // The buttons turn the camera about the pivot, whose own turn the swipe keeps.
        RotateCamera rc = t.camara.AddComponent<RotateCamera>();
        rc.centro = t.esferaCamara;
        Host.Fill(rc);
        // The strip at the foot of the screen, below the board, where a flick turns the view
        // (SwipeHandler2 rays look for layer entrada); it turns with the camera.
        GameObject area = Host.Obj("AreaRotacion", t.camara.transform);
        area.layer = LayerMask.NameToLayer("entrada");
        area.transform.localPosition = new Vector3(0, -44, 100);
        area.transform.localRotation = Quaternion.identity;
        area.AddComponent<BoxCollider>().size = new Vector3(66, 18, 1);
    }

    /// <summary>
    /// The floor of the EASY levels' scene (ConfigSuelo): the five grid lines along the rows z = 0
    /// to 80 and the plane under the cells, and the camera rig, which it narrows for levels 401-408.
    /// </summary>
    static void Suelo(Tablero t)
    {
        ConfigSuelo s = Host.Script<ConfigSuelo>("ConfigSuelo");
        for (int i = 1; i <= 5; i++)
        {
            GameObject l = Host.Obj("Linea" + i, s.transform);
            l.transform.localPosition = new Vector3(0, 0, (i - 1) * paso);
            l.AddComponent<Renderer>();
            typeof(ConfigSuelo).GetField("linea" + i).SetValue(s, l);
        }
        s.custom_plane = Host.Obj("custom_plane", s.transform);
        s.custom_plane.transform.localScale = new Vector3(2, 1, 2);
        s.custom_plane.AddComponent<Renderer>();
        s.camera = t.camara;
        s.SphereCamera = t.esferaCamara;
    }

    static void Celdas(Tablero t)
    {
        GameObject tab = Host.Obj("Tablero");
        t.casillas = new GameObject[t.n, t.n];
        for (int i = 0; i < t.n; i++)
            for (int j = 0; j < t.n; j++)
            {
                // The cell hit by a ray is "Suelo"; MoveLinea reads its parent's position. Its top
                // is at 0, as the editor's floor: a block dropped on it rests at 3.95.
                GameObject cas = Host.Obj("Casilla" + i + j, tab.transform);
                cas.transform.position = Celda(t.desde + i, t.desde + j);
                GameObject s = Host.Obj("Suelo", cas.transform);
                s.transform.localPosition = new Vector3(0, -0.25f, 0);
                s.layer = LayerMask.NameToLayer("Suelo");
                s.AddComponent<BoxCollider>().size = new Vector3(paso, 0.5f, paso);
                t.casillas[i, j] = s;
            }
    }

    // ---- prefabs ----

    static GameObject Prefab(string name, string tag = "Untagged", string layer = "Default")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.layer = LayerMask.NameToLayer(layer);
        return g;
    }

    static Material[] Materiales(string nombre) => Enumerable.Range(1, 6).Select(i => new Material { name = nombre + i }).ToArray();

    static void Prefabs(Tablero t)
    {
        for (int c = 1; c <= 6; c++) t.prefabPiezas.Add(Engine.Asset(Circulo("Circulo" + c, c, "circulo")));
        for (int c = 1; c <= 6; c++) t.prefabPiezas.Add(Engine.Asset(Circulo("CirculoE" + c, c, "circulo1")));
        for (int c = 1; c <= 6; c++) t.prefabPiezas.Add(Engine.Asset(Cubeta(c)));
        t.prefabPiezas.AddRange(PiezasEditor());
        t.objComplete1 = Engine.Asset(Prefab("objComplete1"));
        t.objComplete1.AddComponent<LevelComplete>();
    }

    /// <summary>A circle: the start of colour c's line, tagged colorN, on layer circulo or circulo1.</summary>
    public static GameObject Circulo(string name, int c, string layer)
    {
        GameObject g = Prefab(name, "color" + c, layer);
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.center = new Vector3(0, 1.5f, 0);
        b.size = new Vector3(16, 3, 16);
        g.AddComponent<Renderer>();
        // Fixed on the board: a level's solution lists it as a fixed piece (Y), not as its colour's path.
        ControlFijo f = g.AddComponent<ControlFijo>();
        f.objeto = g;
        f.materialFijo = new Material { name = "materialFijo" };
        return g;
    }

    /// <summary>
    /// A basin "Cub&lt;c&gt;" of colour c: ControlPiezaCubetaB whose objeto (the bowl, moved to layer
    /// Suelo1 on load) is hit by rays, and whose water child carries AguaControlCubB with the
    /// sources Origen1..4 (FuenteCubetaB, a trigger at each side's edge, at pipe height) and Aguas
    /// (AguasControlB), built by Agua.AguaCubeta (EscenasAgua.cs). Tagged colorN so that restarting the level removes it with the circles.
    /// </summary>
    public static GameObject Cubeta(int c)
    {
        GameObject g = Prefab("Cub" + c, "color" + c);
        GameObject bowl = Host.Obj("Cubeta", g.transform);
        bowl.AddComponent<Renderer>();
        BoxCollider b = bowl.AddComponent<BoxCollider>();
        b.center = new Vector3(0, 1.5f, 0);
        b.size = new Vector3(18, 3, 18);
        GameObject rim = Host.Obj("Borde", g.transform);
        rim.AddComponent<Renderer>();
        ControlPiezaCubetaB cp = g.AddComponent<ControlPiezaCubetaB>();
        cp.objeto = bowl;
        cp.objeto1 = rim;
        cp.materialFijo = new Material { name = "fijo" };
        cp.materialFijo1 = new Material { name = "fijo1" };
        cp.ori1 = cp.ori2 = cp.ori3 = cp.ori4 = true;
        cp.color = c;
        cp.tipoFuente = 1;
        cp.prefabAguaControl = Agua.AguaCubeta(false, alturaPieza);
        return g;
    }

    /// <summary>
    /// A pipe piece MoveLinea lays: the root (tagged colorN when laid, layer Objeto) reaches out of
    /// each open side with a trigger arm, which a basin's source at that side feels; its child
    /// "esferacentro" (layer Suelo) is what a ray hits, which MoveLinea takes for a laid piece and
    /// MoveBloque, which lifts only blocks (layer bloque), leaves. Sides: 1 -x, 2 +z, 3 +x, 4 -z.
    /// </summary>
    public static GameObject PiezaLinea(string name, params int[] lados)
    {
        GameObject g = Prefab(name, "Untagged", "Objeto");
        GameObject bl = Host.Obj("esferacentro", g.transform);
        bl.layer = LayerMask.NameToLayer("Suelo");
        bl.AddComponent<BoxCollider>().size = new Vector3(16, 2, 16);
        bl.AddComponent<Renderer>();
        foreach (int l in lados)
        {
            BoxCollider b = g.AddComponent<BoxCollider>();
            b.isTrigger = true;
            float h = paso / 4;
            // Below the top of esferacentro, so a ray that hits triggers still meets it first.
            b.center = l == 1 ? new Vector3(-h, -0.5f, 0) : l == 2 ? new Vector3(0, -0.5f, h) : l == 3 ? new Vector3(h, -0.5f, 0) : new Vector3(0, -0.5f, -h);
            b.size = l % 2 == 1 ? new Vector3(paso / 2, 1, 2) : new Vector3(2, 1, paso / 2);
        }
        return Engine.Asset(g);
    }

    /// <summary>A hint piece SaveLoadManager lays to show a solution (no collider: only seen).</summary>
    static GameObject PiezaPista(string name, int c)
    {
        GameObject g = Prefab(name, "color" + c);
        g.AddComponent<Renderer>();
        return Engine.Asset(g);
    }

    static void Linea(Tablero t)
    {
        t.linea = Linea();
        // SaveLoadManager places the pipes it lays by name too, so a saved board comes back with its lines.
        t.prefabPiezas.AddRange(Tuberias(t.linea));
    }

    /// <summary>The pipe prefabs MoveLinea lays.</summary>
    static GameObject[] Tuberias(MoveLinea ml) => new[] { ml.prefabRecta6j1, ml.prefabRecta6j2, ml.prefabRecta6j3, ml.prefabRecta6j4,
        ml.prefabRecta5t1, ml.prefabRecta5t2, ml.prefabRecta5t3, ml.prefabRecta5t4, ml.prefabRecta1j, ml.prefabRecta2j,
        ml.prefabCurva1h, ml.prefabCurva2h, ml.prefabCurva3h, ml.prefabCurva4h };

    /// <summary>MoveLinea with its pipe prefabs and guides.</summary>
    static MoveLinea Linea()
    {
        MoveLinea ml = Host.Script<MoveLinea>("MoveLinea");
        ml.prefabRecta6j1 = PiezaLinea("Recta6t_1", 1);
        ml.prefabRecta6j2 = PiezaLinea("Recta6t_2", 2);
        ml.prefabRecta6j3 = PiezaLinea("Recta6t_3", 3);
        ml.prefabRecta6j4 = PiezaLinea("Recta6t_4", 4);
        ml.prefabRecta5t1 = PiezaLinea("Recta5t_1", 1);
        ml.prefabRecta5t2 = PiezaLinea("Recta5t_2", 2);
        ml.prefabRecta5t3 = PiezaLinea("Recta5t_3", 3);
        ml.prefabRecta5t4 = PiezaLinea("Recta5t_4", 4);
        ml.prefabRecta1j = PiezaLinea("Recta1t", 1, 3);
        ml.prefabRecta2j = PiezaLinea("Recta2t", 2, 4);
        ml.prefabCurva1h = PiezaLinea("Curva1t", 1, 2);
        ml.prefabCurva2h = PiezaLinea("Curva2t", 3, 2);
        ml.prefabCurva3h = PiezaLinea("Curva3t", 3, 4);
        ml.prefabCurva4h = PiezaLinea("Curva4t", 1, 4);
        ml.planoGuia = Host.Obj("planoGuia", ml.transform);
        ml.circuloGuia = Host.Obj("circuloGuia", ml.transform);
        ml.circuloGuia.AddComponent<Renderer>();
        ml.circuloGuia.SetActive(false);
        ml.esfera1 = Host.Obj("esfera1", ml.transform);
        Material[] m = Materiales("linea");
        ml.mat1 = m[0]; ml.mat2 = m[1]; ml.mat3 = m[2]; ml.mat4 = m[3]; ml.mat5 = m[4]; ml.mat6 = m[5];
        return ml;
    }

    // ---- managers and interface ----

    static void Audio(Tablero t)
    {
        t.audio = Host.Script<AudioManager>("AudioManager");
        t.audio.sounds = sonidosTablero.Select(s => new Sound2 { name2 = s, clip2 = new AudioClip { name = s }, loop2 = s == "Chill" || s == "SonidoFuente" || s == "MusicaLevel" }).ToArray();
    }

    static GameObject Boton(string name, Transform parent, MonoBehaviour script = null, string method = null) => Host.Boton(name, script, method, parent);

    static void Canvas(Tablero t)
    {
        Linea(t);
        GameObject cv = t.canvas = Host.Obj("Canvas");
        Transform p = cv.transform;
        t.slm = Host.Script<SaveLoadManager>("SaveLoadManager");
        t.juego = Host.Script<ControladorJuego>("ControladorJuego");
        t.ui = cv.AddComponent<UIManagerScript>();
        SaveLoadManager s = t.slm;
        UIManagerScript ui = t.ui;
        ControladorJuego j = t.juego;

        s.prefabPiezas = t.prefabPiezas.ToArray();
        s.prefabCirculo3c1 = PiezaPista("Circulo3c1", 1); s.prefabCirculo3c2 = PiezaPista("Circulo3c2", 2); s.prefabCirculo3c3 = PiezaPista("Circulo3c3", 3);
        s.prefabCirculo3c4 = PiezaPista("Circulo3c4", 4); s.prefabCirculo3c5 = PiezaPista("Circulo3c5", 5); s.prefabCirculo3c6 = PiezaPista("Circulo3c6", 6);
        s.prefabCurvac1 = PiezaPista("Curvac1", 1); s.prefabCurvac2 = PiezaPista("Curvac2", 2); s.prefabCurvac3 = PiezaPista("Curvac3", 3);
        s.prefabCurvac4 = PiezaPista("Curvac4", 4); s.prefabCurvac5 = PiezaPista("Curvac5", 5); s.prefabCurvac6 = PiezaPista("Curvac6", 6);
        s.prefabRectac1 = PiezaPista("Rectac1", 1); s.prefabRectac2 = PiezaPista("Rectac2", 2); s.prefabRectac3 = PiezaPista("Rectac3", 3);
        s.prefabRectac4 = PiezaPista("Rectac4", 4); s.prefabRectac5 = PiezaPista("Rectac5", 5); s.prefabRectac6 = PiezaPista("Rectac6", 6);

        // The level's buttons, shared by the three scripts that grey them out.
        s.MenuButton = j.menubutton = Boton("MenuButton", p, ui, "botonMenuDown");
        s.RestartButton = j.botonRestart = Boton("RestartButton", p, s, "doRestartLevel");
        s.solutionButton = j.botonSolutions = Boton("SolutionButton", p, s, "showSolution");
        s.RewardedButton = j.rewardedV = Boton("RewardedButton", p);
        s.SoundButton = ui.buttonSound = Boton("SoundButton", p, ui, "botonSoundDown");
        s.MusicButton = ui.buttonMusic = Boton("MusicButton", p, ui, "botonMusicDown");
        ui.soundOff = Host.Obj("soundOff", ui.buttonSound.transform);
        ui.musicFuera = Host.Obj("musicFuera", ui.buttonMusic.transform);
        s.lightBulb = j.lightBulb = Boton("lightBulb", s.solutionButton.transform);
        s.botonNumSol = j.botonNumSol = Boton("botonNumSol", s.solutionButton.transform);
        s.numSol = j.numSol = Host.Label("numSol", s.botonNumSol.transform);
        s.textNumS = Host.Label("textNumS", s.botonNumSol.transform);
        s.textNumSombra = Host.Label("textNumSombra", s.botonNumSol.transform);
        s.NextButton = ui.nextButton = Boton("NextButton", p, ui, "botonNextDown");
        s.NextButton.SetActive(false);
        Boton("RestartLineButton", p, t.linea, "doRestartLine");
        Boton("StoreButton", p, s, "botonStoreDown");
        Boton("RotarDerecha", p, ui, "RotacionDerecha");
        Boton("RotarIzquierda", p, ui, "RotacionIzquierda");
        j.helpRotate = Host.Obj("helpRotate", p);
        // The board file buttons: save and load the board (gs0), write the level files, clear the colours.
        foreach (string m in new[] { "doSalvarTablero", "doCargarTablero", "salvarEscena", "salvarEscenaSolucion", "doBorradoPiezas" })
            Boton(m, p, s, m);

        // The complete box, shown 5 s after the last basin fills.
        GameObject caja = t.cajaComplete = s.cajaComplete = j.cajaComplete = Host.Obj("cajaComplete", p);
        CajaComplete cc = caja.AddComponent<CajaComplete>();
        cc.buttonNext = Boton("ButtonNext", caja.transform, ui, "botonNextDown");
        cc.buttonHome = Boton("ButtonHome", caja.transform, ui, "botonHomeDown");
        cc.buttonHome1 = Boton("ButtonHome1", caja.transform, ui, "botonHomeDown");
        Boton("CloseButton", caja.transform, s, "botonCompleteOff");
        for (int i = 1; i <= 11; i++) typeof(CajaComplete).GetField("labelLevel" + i).SetValue(cc, Host.Label("labelLevel" + i, caja.transform));
        Host.Fill(caja.AddComponent<Leveltexto1>());
        caja.SetActive(false);

        // Level title labels.
        GameObject titulo = Host.Obj("Titulo", p);
        Host.Fill(titulo.AddComponent<Leveltexto>());
        Host.Fill(Host.Obj("Titulo2", p).AddComponent<Leveltexto2>());

        GameObject rate = s.cajaRate = Host.Obj("cajaRate", p);
        Boton("RateButton", rate.transform, s, "doRate");
        Boton("NotNowButton", rate.transform, s, "doNotNow");
        rate.SetActive(false);
        GameObject sol = s.cajaSolution = ui.cajaSolution = Host.Obj("cajaSolution", p);
        Boton("OkSolution", sol.transform, s, "okSolution");
        Boton("CancelSolution", sol.transform, s, "cancelSolution");
        sol.SetActive(false);
        GameObject noMore = s.cajaNoMore = Host.Obj("cajaNoMore", p);
        Boton("OkBuy", noMore.transform, s, "okBuy");
        Boton("CancelBuy", noMore.transform, s, "cancelBuy");
        noMore.SetActive(false);

        s.completeOff = ui.completeOff = Host.Obj("completeOff", p).AddComponent<Animator>();
        s.solutionOff = ui.solutionOff = Host.Obj("solutionOff", p).AddComponent<Animator>();
        ui.interstitial = Host.Obj("interstitial", p);
        ui.interstitialAppLovin = Interstitial();
        j.objComplete1 = t.objComplete1;
        Host.Fill(s);
        // objeto and pieza are working fields, empty in the scene.
        UnityEngine.Object.Destroy(s.objeto);
        UnityEngine.Object.Destroy(s.pieza);
        s.objeto = s.pieza = null;
        Host.Fill(ui);
        Host.Fill(j);
        // What the level's intro animation calls once the level is on screen.
        ui.Invoke("doStandardEvents", 0);
        s.Invoke("doProcessRate", 0);
    }

    // Other parts hook onto the board here, each in its own Escenas*.cs file.
    static partial void TableroSoluciones(Tablero t);
    static partial void TableroAudio(Tablero t);
    static partial void TableroAnuncios(Tablero t);
    static partial void TableroBloques(Tablero t);
}
