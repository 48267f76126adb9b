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
    /// A piece prefab: a root tagged Pieza with ControlFijo, whose block "objeto" (layer bloque) is
    /// what MoveBloque* pick and whose root they move; it rests on a cell at height 3.95. Basins
    /// ("Cub") carry the cubfuen and cubbox parts changeFuentes works on.
    /// </summary>
    static GameObject PiezaEditor(string name)
    {
        GameObject p = Host.Obj(name);
        p.tag = "Pieza";
        p.transform.position = new Vector3(0, 3.95f, 0);
        GameObject o = Host.Obj("objeto", p.transform);
        o.transform.localPosition = Vector3.zero;
        o.layer = LayerMask.NameToLayer("bloque");
        o.AddComponent<BoxCollider>().size = new Vector3(14, 8, 14);
        o.AddComponent<Renderer>();
        ControlFijo f = p.AddComponent<ControlFijo>();
        f.objeto = o;
        f.materialFijo = new Material { name = "Fijo" };
        if (name.Contains("Cub"))
        {
            Host.Obj("cubfuen", p.transform).tag = "Map";
            Host.Obj("cubbox", p.transform).tag = "Map";
        }
        return Engine.Asset(p);
    }

    /// <summary>
    /// The pieces the editor spawns by name: a plain stone, and a block and a basin of each colour
    /// (IncluirPiezaColor "Bloque" and "Cubeta").
    /// </summary>
    static GameObject[] PiezasEditor() =>
        new[] { "Piedra" }.Concat(coloresEditor.SelectMany(c => new[] { "Bloque" + c, "Cubeta" + c })).Select(PiezaEditor).ToArray();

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
    static readonly (string panel, string metodo, string pieza)[] botonesPiezas =
    {
        ("PanelNormales", "IncluirPieza", "Piedra"), ("PanelNormales", "IncluirPiezaColor", "Bloque"), ("PanelNormales", "IncluirPiezaColor", "Cubeta"),
    };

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

    /// <summary>A board in design mode loads the editor's gm&lt;level&gt;: its pieces are found by name among these too.</summary>
    static partial void TableroEditor(Tablero t) => t.slm.prefabPiezas = t.slm.prefabPiezas.Concat(PiezasEditor()).ToArray();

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
