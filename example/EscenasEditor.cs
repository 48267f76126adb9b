// Level editor scenes: Levely5z and Levely5z_7x7 (UIManagerScriptDesign, var_design 2) and Levelz5
// (SaveLoadManagerDesign, var_design 1), with their board cells and the pieces the editor spawns.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Escenas
{
    /// <summary>The colour suffixes UIManagerScriptDesign.PiezaColor appends to a piece's name.</summary>
    static readonly string[] coloresEditor = { "Azul", "Verde", "Z", "Rojo", "Ama", "Nar" };

    /// <summary>
    /// Floor of n x n cells tagged Map (layer Suelo), 20 units a side with their top at height 0, up to
    /// 80 on x and z (as the boards' cell c at x = 20c), so the editor's spawn corner (-20, -40 or -60)
    /// lies one cell outside it.
    /// </summary>
    static GameObject SueloEditor(string name, int n)
    {
        GameObject suelo = Host.Obj(name);
        float desde = 80 - 20 * (n - 1);
        for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++)
            {
                GameObject c = Host.Obj("Celda" + i + j, suelo.transform);
                c.tag = "Map";
                c.layer = LayerMask.NameToLayer("Suelo");
                c.transform.position = new Vector3(desde + 20 * i, -0.25f, desde + 20 * j);
                c.AddComponent<BoxCollider>().size = new Vector3(20, 0.5f, 20);
            }
        return suelo;
    }

    /// <summary>
    /// A piece of the set as Escenas.Agua builds it with its water, named as the editor asks for it
    /// and tagged Pieza (what the saves, BorrarPieza and the hints collect). Its block (the "Objeto"
    /// its script holds, the bowl of a basin) is what MoveBloque* pick, on layer bloque with a
    /// collider, and its root is what they move; it rests on a cell at height 3.95, one piece on
    /// another 8 higher. In play a fixed piece's block turns floor (layer 0) and a fountain's, a
    /// basin's and a ControlPiezaC piece's turn Map, as their scripts do. Basins ("Cub") carry the
    /// cubfuen and cubbox parts changeFuentes works on.
    /// </summary>
    static GameObject PiezaEditor(string name, GameObject p)
    {
        p.name = name;
        p.tag = "Pieza";
        Transform t = p.transform.Find("Objeto") ?? p.transform.Find("Cubeta");
        GameObject o = t != null ? t.gameObject : Host.Obj("Objeto", p.transform);
        o.transform.localPosition = Vector3.zero;
        o.layer = LayerMask.NameToLayer("bloque");
        o.AddComponent<BoxCollider>().size = new Vector3(14, 8, 14);
        if (t == null) o.AddComponent<Renderer>();
        if (name.Contains("Cub"))
        {
            Host.Obj("cubfuen", p.transform).tag = "Map";
            Host.Obj("cubbox", p.transform).tag = "Map";
        }
        return Engine.Asset(p);
    }

    static GameObject[] piezas;

    /// <summary>The open sides of the Normal pieces.</summary>
    static readonly string[] formasNormal = { "13", "24", "12", "14", "23", "34", "15", "25", "35", "45" };

    /// <summary>
    /// The pieces, one set for the editors, the boards and the hints, by the panel that holds them
    /// (no name holds another, as IncluirPieza spawns each whose name is inside the one asked for;
    /// a colour's name follows for IncluirPiezaColor). Normales: "Normal" and its open sides
    /// (ControlPieza; 5 takes a fall at the centre). Laterales: "Lateral13", "Lateral24"
    /// (ControlPiezaC, side planes). CubetasB, CubetasC: "CubetaB", "CubetaC" and a colour, basins
    /// open at every side and above. FuentesH: "FuenteH" and a colour (ControlPiezaFuente, falls
    /// on four sides). FuentesP, FuentesT: "FuenteP", "FuenteT" and a colour, fountains on top
    /// (CascadaTest1, CascadaTest3). LateralesFuente: "LateralFuenteB", "LateralFuente4" and a
    /// colour, a fall at side 3 (CascadaTestB, CascadaTest4). PFuentes: "PFuente" (open at every
    /// side). Piedras: "Piedra" (ControlFijo). Tierras: "FuenSuelo" (ControlFuenSuelo). Hierbas:
    /// "Grifo" (a tap, sides 1 and 3) and "Bloque" (sides 2 and 4). Built once; a new run of the
    /// engine builds them again.
    /// </summary>
    public static GameObject[] PiezasEditor()
    {
        if (piezas != null && piezas[0]) return piezas;
        var set = new System.Collections.Generic.List<(string, GameObject)>();
        foreach (string l in formasNormal)
            set.Add(("Normal" + l, Agua.Pieza(l.Select(c => c - '0').ToArray())));
        set.Add(("Lateral13", Agua.Pieza(new[] { 1, 3 }, true, 1)));
        set.Add(("Lateral24", Agua.Pieza(new[] { 2, 4 }, true, 1)));
        for (int c = 1; c <= 6; c++)
        {
            string n = coloresEditor[c - 1];
            set.Add(("CubetaB" + n, Agua.Cubeta(c, new[] { 1, 2, 3, 4, 5 })));
            set.Add(("CubetaC" + n, Agua.Cubeta(c, new[] { 1, 2, 3, 4, 5 }, true)));
            set.Add(("FuenteH" + n, Agua.Fuente(c, 1, 2, 3, 4)));
            set.Add(("FuenteP" + n, Agua.Caida<CascadaTest1>(c)));
            set.Add(("FuenteT" + n, Agua.Caida<CascadaTest3>(c)));
            set.Add(("LateralFuenteB" + n, Agua.Caida<CascadaTestB>(c, 3)));
            set.Add(("LateralFuente4" + n, Agua.Caida<CascadaTest4>(c, 3)));
        }
        set.Add(("PFuente", Agua.PFuente(1, 2, 3, 4)));
        set.Add(("Piedra", Agua.Fijo()));
        set.Add(("FuenSuelo", Agua.Fijo(true)));
        set.Add(("Grifo", Agua.Grifo(false, 1, 3)));
        set.Add(("Bloque", Agua.Grifo(true, 2, 4)));
        return piezas = set.Select(x => PiezaEditor(x.Item1, x.Item2)).ToArray();
    }

    /// <summary>
    /// The board's circles as the editor adds them by name (IncluirPieza Circulo2, CirculoE2): a piece
    /// tagged Pieza, so the layout lists it and a board places its own circle of that name, whose block
    /// "objeto" (layer bloque) MoveBloqueDesign2 drags, with the board's circle, a quarter across, on
    /// top: MoveLinea starts that colour's line there. Not among the pieces a board loads (it has its own).
    /// </summary>
    static GameObject[] CirculosEditor() =>
        Enumerable.Range(1, 6).SelectMany(c => new[] { CirculoEditor("Circulo", c, "circulo"), CirculoEditor("CirculoE", c, "circulo1") }).ToArray();

    static GameObject CirculoEditor(string nombre, int c, string capa)
    {
        GameObject p = Host.Obj(nombre + c);
        p.tag = "Pieza";
        GameObject o = Host.Obj("objeto", p.transform);
        o.layer = LayerMask.NameToLayer("bloque");
        o.AddComponent<BoxCollider>().size = new Vector3(14, 8, 14);
        o.AddComponent<Renderer>();
        ControlFijo f = p.AddComponent<ControlFijo>();
        f.objeto = o;
        f.materialFijo = new Material { name = "Fijo" };
        Transform circulo = Circulo(nombre + c, c, capa).transform;
        circulo.parent = p.transform;
        circulo.localPosition = new Vector3(0, 4, 0);
        circulo.localScale = new Vector3(0.25f, 1, 0.25f);
        return Engine.Asset(p);
    }

    /// <summary>Main Camera looking down at the board centre from d away, a child of the pivot it turns with.</summary>
    static GameObject CamaraEditor(GameObject pivote, Vector3 centro, float d)
    {
        pivote.transform.position = centro;
        GameObject cam = Host.Obj("Main Camera", pivote.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.localPosition = new Vector3(0, 0.8f * d, -0.6f * d);
        cam.transform.localRotation = Quaternion.Euler(53.13f, 0, 0);
        return cam;
    }

    /// <summary>The editor's piece buttons: the panel that holds each, the method its On Click calls and the piece it names.</summary>
    static readonly (string panel, string metodo, string pieza)[] botonesPiezas = formasNormal.Select(l => ("PanelNormales", "IncluirPieza", "Normal" + l)).Concat(new[]
    {
        ("PanelLaterales", "IncluirPieza", "Lateral13"), ("PanelLaterales", "IncluirPieza", "Lateral24"),
        ("PanelCubetasB", "IncluirPiezaColor", "CubetaB"), ("PanelCubetasC", "IncluirPiezaColor", "CubetaC"),
        ("PanelFuentesH", "IncluirPiezaColor", "FuenteH"), ("PanelFuentesP", "IncluirPiezaColor", "FuenteP"), ("PanelFuentesT", "IncluirPiezaColor", "FuenteT"),
        ("PanelLateralesFuente", "IncluirPiezaColor", "LateralFuenteB"), ("PanelLateralesFuente", "IncluirPiezaColor", "LateralFuente4"),
        ("PanelPFuentes", "IncluirPieza", "PFuente"), ("PanelPiedras", "IncluirPieza", "Piedra"), ("PanelTierras", "IncluirPieza", "FuenSuelo"),
        ("PanelHierbas", "IncluirPieza", "Grifo"), ("PanelHierbas", "IncluirPieza", "Bloque"),
    }).ToArray();

    static void Levely5z() => EditorDesign(new Vector3(30, 0, 30), 300);

    static void Levely5z_7x7() => EditorDesign(new Vector3(20, 0, 20), 340);

    static void EditorDesign(Vector3 centro, float d)
    {
        Audio(new Tablero());  // the boards' level audio manager
        RotateCamera4 giro = Host.Script<RotateCamera4>("Pivote");
        giro.speed = 5;
        GameObject cam = CamaraEditor(giro.gameObject, centro, d);
        UIManagerScriptDesign ui = Host.Script<UIManagerScriptDesign>("Canvas");
        ui.suelo5x5 = SueloEditor("Suelo5x5", 5);
        ui.suelo6x6 = SueloEditor("Suelo6x6", 6);
        ui.suelo7x7 = SueloEditor("Suelo7x7", 7);
        ui.prefabPiezas = PiezasEditor();
        ui.mainCamera = cam;
        // The colour buttons (PiezaColor 1..6) and the fixed toggle.
        string[] colores = { "botonPAzul", "botonPVerde", "botonPZ", "botonPRojo", "botonPAmarillo", "botonPNaranja" };
        for (int c = 1; c <= 6; c++) typeof(UIManagerScriptDesign).GetField(colores[c - 1]).SetValue(ui, Host.Boton(colores[c - 1], ui, "PiezaColor", ui.transform, c).GetComponent<Button>());
        ui.botonPFija = Host.Boton("botonPFija", ui, "PiezaFija", ui.transform).GetComponent<Button>();
        Host.Fill(ui);
        // Each panel has its button (the method named as the panel shows it); only PanelNormales starts shown.
        foreach (var f in typeof(UIManagerScriptDesign).GetFields().Where(f => f.Name.StartsWith("Panel")))
        {
            Host.Boton(f.Name.Substring(5), ui, f.Name.Substring(5), ui.transform);
            ((GameObject)f.GetValue(ui)).SetActive(f.Name == "PanelNormales");
        }
        foreach (var (panel, metodo, pieza) in botonesPiezas)
            Host.Boton(metodo + pieza, ui, metodo, ((GameObject)typeof(UIManagerScriptDesign).GetField(panel).GetValue(ui)).transform, pieza);
        foreach (string m in new[] { "board5x5", "board6x6", "board7x7", "salvarEscena", "salvarSolucion", "RestartColors", "changeFuentes", "BorrarPieza", "BorrarPieza6x6", "BorrarPieza7x7",
            "RotacionDerecha", "RotacionIzquierda", "botonMenuDown", "botonNextDown", "botonHomeDown" })
            Host.Boton(m, ui, m, ui.transform);

        MoveBloqueDesign2 mb = Host.Script<MoveBloqueDesign2>("MoveBloque");
        mb.esferaGuia = Host.Obj("esferaGuia");
        mb.planoGuia = Host.Obj("planoGuia");
        mb.planoGuia1 = Host.Obj("planoGuia1");
        mb.esferita = Host.Obj("esferita");
        mb.mascara = mb.mascaraSuelo = LayerMask.GetMask("bloque");
        mb.mascaraSuelo1 = LayerMask.GetMask("Suelo1");
        mb.distancia = 8; mb.arribay = 8; mb.subeRayo = 4.2f;

        // Drawing the colours' lines, after MoveBloqueDesign2 in the frame (a block it lifts is out of
        // MoveLinea's ray): the pipes on layer bloque, where the editor's save looks for them, the
        // board's circles to start from, and ControladorJuego (no completion in design).
        foreach (GameObject p in Tuberias(Linea())) p.layer = LayerMask.NameToLayer("bloque");
        GameObject[] circulos = CirculosEditor();
        ui.prefabPiezas = ui.prefabPiezas.Concat(circulos).ToArray();
        foreach (GameObject c in circulos) Host.Boton("IncluirPieza" + c.name, ui, "IncluirPieza", ui.PanelNormales.transform, c.name);
        Host.Fill(Host.Script<ControladorJuego>());
    }

    static void Levelz5()
    {
        Audio(new Tablero());  // the boards' level audio manager
        CamaraEditor(Host.Obj("Pivote"), new Vector3(30, 0, 30), 300);
        // UIManagerScript2 places the level's board, a prefab a level.
        GameObject tablero = Engine.Asset(SueloEditor("Tablero", 5));
        Host.Script<UIManagerScript2>("Nivel").prefabLevel = Enumerable.Repeat(tablero, 500).ToArray();
        SaveLoadManagerDesign sd = Host.Script<SaveLoadManagerDesign>("SaveLoadManager");
        sd.prefabPiezas = PiezasEditor();
        // The pieces are SaveLoadManagerDesign's to place; this one loads the same file with none.
        UIManagerScript1 ui = Host.Script<UIManagerScript1>("Canvas");
        ui.prefabPiezas = new GameObject[0];
        ui.mainCamera = Camera.main?.gameObject;
        Host.Fill(ui);
        foreach (string m in new[] { "salvarEscena", "cargarEscena", "doTest1", "RotacionDerecha", "RotacionIzquierda", "botonMenuDown" })
            Host.Boton(m, ui, m, ui.transform);
        foreach (string m in new[] { "salvarEscena", "salvarEscenaSolucion", "doCargarEscena", "doCargarEscenaSolucion" })
            Host.Boton(m, sd, m, ui.transform);

        MoveBloqueDesign mb = Host.Script<MoveBloqueDesign>("MoveBloque");
        mb.esferaGuia = Host.Obj("esferaGuia");
        mb.planoGuia = Host.Obj("planoGuia");
        mb.esferita = Host.Obj("esferita");
        mb.mascara = LayerMask.GetMask("bloque");
        mb.distancia = 8; mb.arribay = 8; mb.subeRayo = 4.2f;
    }

    /// <summary>Block moving on a board: MoveBloque and its guides; the cells it drops blocks on are tagged Map.</summary>
    static partial void TableroBloques(Tablero t)
    {
        foreach (GameObject s in t.casillas) s.tag = "Map";
        MoveBloque mb = Host.Script<MoveBloque>("MoveBloque");
        mb.esferaGuia = Host.Obj("esferaGuia", mb.transform);
        mb.planoGuia = Host.Obj("planoGuia", mb.transform);
        mb.planoGuia.SetActive(false);
        mb.planoGuia1 = Host.Obj("planoGuia1", mb.transform);
        mb.esferita = Host.Obj("esferita", mb.transform);
        mb.mascara = mb.mascaraSuelo = mb.mascaraBloque = LayerMask.GetMask("bloque");
        mb.mascaraSuelo1 = LayerMask.GetMask("Suelo1");
        mb.distancia = 8; mb.arribay = 8; mb.subeRayo = 4.2f;
        mb.factorDiferencia = 0.5f; mb.factorDiferencia1 = 0.05f;
        // Drops stay on the board's cells (from its first up to 80), the pointer one cell beyond.
        mb.minX2 = mb.minZ2 = t.desde * paso;
        mb.minX = mb.minZ = mb.minX2 - paso;
    }
}
