using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    /// <summary>The hidden sequence on SelLevel0 that turns design mode on.</summary>
    static readonly string[] modoDiseno = { "tap UIManagerSelScript0.botonDesign1Down", "tap UIManagerSelScript0.botonDesign1Down",
        "tap UIManagerSelScript0.botonDesign2Down", "tap UIManagerSelScript0.botonDesign3Down", "tap UIManagerSelScript0.botonDesign4Down" };

    /// <summary>The editor open on a level of the first pack (var_design 2), on the 5x5 board.</summary>
    static UIManagerScriptDesign Editor(int nivel)
    {
        UIManagerSelScript0.parte = 1; ControladorJuego.nivelActual = nivel; UIManagerSelScript.var_design = 2;
        UIManagerScriptDesign.giroDerecha = UIManagerScriptDesign.giroIzda = false;
        MoveBloqueDesign2.minX = MoveBloqueDesign2.minZ = -40; MoveBloqueDesign2.minX2 = MoveBloqueDesign2.minZ2 = -20;
        Juego.Nuevo("Levely5z");
        return Juego.Get<UIManagerScriptDesign>();
    }

    static Vector3 Pantalla(Vector3 w) => Camera.main.WorldToScreenPoint(w);

    /// <summary>
    /// Presses on a point, drags so the ray (shifted by varx, vary) falls on the front corner of cell
    /// (x, z), in view beside a block on it, releases and lets the block settle.
    /// </summary>
    static void Arrastrar(Vector3 desde, float x, float z)
    {
        Vector3 a = Pantalla(desde), b = Pantalla(new Vector3(x + 8, -0.25f, z - 8));
        Juego.Run(FormattableString.Invariant($"mouse down {a.x} {a.y}"), FormattableString.Invariant($"mouse move {b.x + 20} {b.y - 20}"),
            FormattableString.Invariant($"mouse up {b.x + 20} {b.y - 20}"), "frames 40");
    }

    static GameObject[] Piezas() => GameObject.FindGameObjectsWithTag("Pieza");

    [Fact]
    public void DesignButtonsOpenTheEditorScenes()
    {
        Juego.Nuevo("SelLevel0");
        Juego.Run(modoDiseno);
        Juego.Run("tap UIManagerSelScript0.botonPartDown 8", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Equal(("Levely5z_7x7", 355), (Juego.Escena, ControladorJuego.nivelActual));
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Piedra");
        Assert.Equal((-60f, -60f), (Piezas()[0].transform.position.x, Piezas()[0].transform.position.z));

        // Back on the level list the choice is cleared; the design button of the test panel picks the older editor.
        Juego.Run("tap UIManagerScriptDesign.botonMenuDown");
        Assert.Equal(0, UIManagerSelScript.var_design);
        Juego.Run(Enumerable.Repeat("tap UIManagerSelScript.botonTest1Down", 3).Concat(Enumerable.Repeat("tap UIManagerSelScript.botonTestDown", 7)).ToArray());
        Juego.Run("tap UIManagerSelScript.botonDesignDown", "tap UIManagerSelScript.Level 6");
        Assert.Equal(("Levelz5", 356), (Juego.Escena, ControladorJuego.nivelActual));
    }

    [Fact]
    public void EditorPanelsColourFixedBoardSizeFountainsSolutionDeleteRotateAndNext()
    {
        var ui = Editor(5);
        Juego.Run("tap UIManagerScriptDesign.Hierbas", "tap UIManagerScriptDesign.PiezaColor 4");
        Assert.True(ui.PanelHierbas.activeSelf);
        Assert.False(ui.PanelNormales.activeSelf);
        Assert.Equal(Color.blue, ui.botonPRojo.GetComponent<Image>().color);
        Assert.Equal(Color.white, ui.botonPAzul.GetComponent<Image>().color);

        // A piece button of a hidden panel can't be pressed.
        Juego.Run("tap UIManagerScriptDesign.IncluirPiezaColor Bloque");
        Assert.Empty(Piezas());
        Juego.Run("tap UIManagerScriptDesign.board6x6", "tap UIManagerScriptDesign.PiezaFija", "tap UIManagerScriptDesign.Normales", "tap UIManagerScriptDesign.IncluirPiezaColor Bloque");
        GameObject f = Juego.Obj("BloqueRojo(Clone)");
        Assert.Equal(7, UIManagerSelScript0.parte);
        Assert.Equal(-40f, MoveBloqueDesign2.minX2);
        Assert.True(ui.suelo6x6.activeSelf && !ui.suelo5x5.activeSelf);
        Assert.Equal((-40f, -40f), (f.transform.position.x, f.transform.position.z));
        Assert.True(f.GetComponent<ControlFijo>().esPiezaFija);
        Assert.Equal("Fijo", f.transform.Find("objeto").GetComponent<Renderer>().material.name);

        Juego.Run("tap UIManagerScriptDesign.RotacionDerecha", "wait 2");
        Assert.Equal(90f, Juego.Obj("Pivote").transform.eulerAngles.y, 0);
        Assert.False(UIManagerScriptDesign.giroDerecha);

        Juego.Run("tap UIManagerScriptDesign.IncluirPiezaColor Cubeta", "tap UIManagerScriptDesign.changeFuentes", "tap UIManagerScriptDesign.salvarSolucion");
        GameObject c = Juego.Obj("CubetaRojo(Clone)");
        Assert.False(c.transform.Find("cubfuen").gameObject.activeSelf);
        Assert.Equal(13, c.transform.Find("cubbox").gameObject.layer);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "so5.bytes")));

        Juego.Run("tap UIManagerScriptDesign.BorrarPieza", "tap UIManagerScriptDesign.botonNextDown");
        Assert.Empty(Piezas());
        Assert.Equal(6, ControladorJuego.nivelActual);
        Assert.Equal("Levely5_6x6", Juego.Escena);
    }

    [Fact]
    public void EditorDropOnABlockStacksAndACoveredBlockStaysPut()
    {
        Editor(5);
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Piedra");
        GameObject a = Piezas().Single();
        Arrastrar(a.transform.position, 0, 0);
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Piedra");
        GameObject b = Piezas().Single(p => p != a);
        Arrastrar(b.transform.position, 0, 0);
        Assert.Equal(new Vector3(0, 3.95f, 0).ToString(), a.transform.position.ToString());
        Assert.Equal(new Vector3(0, 11.95f, 0).ToString(), b.transform.position.ToString());

        // The lower block's front face is in view, but the block above keeps it down.
        Arrastrar(new Vector3(0, 3.95f, -6.9f), 40, 20);
        Assert.Equal(new Vector3(0, 3.95f, 0).ToString(), a.transform.position.ToString());
        Assert.Equal(new Vector3(0, 11.95f, 0).ToString(), b.transform.position.ToString());
    }

    /// <summary>A fresh working folder, with Assets/Resources in it or not, for the saves that write there.</summary>
    static string Carpeta(bool resources)
    {
        string d = Path.Combine(Path.GetTempPath(), "tuberias-cwd-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(resources ? Path.Combine(d, "Assets", "Resources") : d);
        return d;
    }

    /// <summary>Puts a saved file among the game's Resources, as importing it into the project would.</summary>
    static string Importar(string fichero, string nombre)
    {
        string r = Path.Combine(AppContext.BaseDirectory, "Resources");
        Directory.CreateDirectory(r);
        File.Copy(fichero, Path.Combine(r, nombre), true);
        return Path.Combine(r, nombre);
    }

    [Fact]
    public void OlderEditorLoadsTheImportedLayoutDragsAndSavesLayoutAndSolution()
    {
        Editor(5);
        Juego.Run("tap UIManagerScriptDesign.PiezaFija", "tap UIManagerScriptDesign.IncluirPiezaColor Cubeta", "tap UIManagerScriptDesign.salvarEscena");
        string cwd = Environment.CurrentDirectory, dir = Carpeta(true);
        string capa = Importar(Path.Combine(Application.persistentDataPath, "gm5.bytes"), "gamesave5.bytes"), solu = null;
        try
        {
            Environment.CurrentDirectory = dir;
            UIManagerSelScript.var_solucion = 0;
            Juego.Nuevo("Levelz5");
            Assert.NotNull(Juego.Obj("Tablero(Clone)"));
            GameObject c = Piezas().Single();
            Assert.Equal("CubetaAzul(Clone)", c.name);
            Assert.True(c.GetComponent<ControlFijo>().esPiezaFija);
            Assert.Equal(1, ControladorJuego.requiredFuentes);

            Arrastrar(c.transform.position, 20, 0);
            Assert.Equal(new Vector3(20, 3.95f, 0).ToString(), c.transform.position.ToString());
            Juego.Run("tap SaveLoadManagerDesign.salvarEscena", "tap SaveLoadManagerDesign.salvarEscenaSolucion");
            Assert.True(File.Exists(Path.Combine(dir, "Assets/Resources/gamesave5.bytes")));

            solu = Importar(Path.Combine(dir, "Assets/Resources/solu5.bytes"), "solu5.bytes");
            UIManagerSelScript.var_solucion = 1;
            Juego.Nuevo("Levelz5");
            Assert.Equal(new Vector3(20, 3.95f, 0).ToString(), Piezas().Single().transform.position.ToString());
        }
        finally
        {
            UIManagerSelScript.var_solucion = 0;
            Environment.CurrentDirectory = cwd;
            File.Delete(capa);
            if (solu != null) File.Delete(solu);
        }
    }

    [Fact]
    public void OlderEditorWithNoLevelFileIsEmptyAndASaveWithNoFolderIsLoggedAndTheGameGoesOn()
    {
        string cwd = Environment.CurrentDirectory;
        try
        {
            Environment.CurrentDirectory = Carpeta(false);
            ControladorJuego.nivelActual = 6; UIManagerSelScript.var_solucion = 0;
            Juego.Nuevo("Levelz5");
            Assert.NotNull(Juego.Obj("Tablero(Clone)"));
            Assert.Empty(Piezas());
            Assert.Equal(0, ControladorJuego.requiredFuentes);

            Juego.Run("tap SaveLoadManagerDesign.salvarEscena", "tap UIManagerScript1.salvarEscena");
            Assert.Contains("error tap SaveLoadManagerDesign.salvarEscena: DirectoryNotFoundException", string.Join("\n", Engine.log));
            Assert.Contains("error tap UIManagerScript1.salvarEscena: DirectoryNotFoundException", string.Join("\n", Engine.log));
            Juego.Run("tap UIManagerScript1.botonMenuDown");
            Assert.Equal("SelLevel1", Juego.Escena);
        }
        finally { Environment.CurrentDirectory = cwd; }
    }

    /// <summary>The pieces on the board, as "name@x,z fixed".</summary>
    static string Tablero() => string.Join(" ", Piezas().OrderBy(p => p.name).Select(p =>
        p.name + "@" + p.transform.position.x + "," + p.transform.position.z + (p.GetComponent<ControlFijo>().esPiezaFija ? " fija" : "")));

    /// <summary>In the editor: a green block dragged two cells in from the corner, a fixed red basin left at the corner.</summary>
    static void DosPiezas()
    {
        Juego.Run("tap UIManagerScriptDesign.PiezaColor 2", "tap UIManagerScriptDesign.IncluirPiezaColor Bloque");
        Arrastrar(Piezas().Single().transform.position, 20, 20);
        Juego.Run("tap UIManagerScriptDesign.PiezaFija", "tap UIManagerScriptDesign.PiezaColor 4", "tap UIManagerScriptDesign.IncluirPiezaColor Cubeta");
    }

    [Fact]
    public void NewDesignerBuildsLevel5SeesItInPlayThenDeletesAPieceAndSavesAgain()
    {
        Juego.Nuevo("SelLevel0");
        Juego.Run(modoDiseno);
        Juego.Run("tap UIManagerSelScript0.botonPartDown 9", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Equal(("Levely5z", 405), (Juego.Escena, ControladorJuego.nivelActual));
        DosPiezas();
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");

        Assert.Equal("Levely5_basic", Juego.Escena);
        Assert.Equal("BloqueVerde(Clone)@20,20 CubetaRojo(Clone)@-20,-20 fija", Tablero());
        Assert.Equal(1, ControladorJuego.requiredFuentes);

        // The editor opens empty (it reads no layout back): lay both again, delete the one at the corner, save.
        Juego.Run("tap UIManagerScript.botonMenuDown", "wait 0.3", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Empty(Piezas());
        DosPiezas();
        Juego.Run("tap UIManagerScriptDesign.BorrarPieza", "tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");
        Assert.Equal("BloqueVerde(Clone)@20,20", Tablero());
        Assert.Equal(0, ControladorJuego.requiredFuentes);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void BlockMovesOnTheBoardUnlessFixedOrPiecesLocked()
    {
        Editor(405);
        DosPiezas();
        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = 1;
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");
        Assert.Equal("Levely5_basic", Juego.Escena);
        GameObject verde = Juego.Obj("BloqueVerde(Clone)"), rojo = Juego.Obj("CubetaRojo(Clone)");
        var mb = Juego.Get<MoveBloque>();

        Arrastrar(verde.transform.position, 60, 20);
        Assert.Equal(new Vector3(60, 4.2f, 20).ToString(), verde.transform.position.ToString());
        Assert.False(MoveBloque.MoviendoBloque || mb.planoGuia.activeSelf);

        // A fixed piece is off the block layer; while the solution box is up pieces are locked.
        Arrastrar(rojo.transform.position, 0, 0);
        Juego.Run("tap SaveLoadManager.showSolution");
        Arrastrar(verde.transform.position, 0, 0);
        Assert.Equal(new Vector3(-20, 3.95f, -20).ToString(), rojo.transform.position.ToString());
        Assert.Equal(new Vector3(60, 4.2f, 20).ToString(), verde.transform.position.ToString());
        Juego.Run("tap SaveLoadManager.cancelSolution");
        Arrastrar(verde.transform.position, 0, 0);
        Assert.Equal(new Vector3(0, 4.2f, 0).ToString(), verde.transform.position.ToString());
    }

    /// <summary>A board level of the EASY pack, design mode on or off.</summary>
    static SaveLoadManager Tablero(int nivel, int diseno)
    {
        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = diseno; ControladorJuego.nivelActual = nivel;
        UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = SaveLoadManager.accesoStore = 0;
        Juego.Nuevo("Levely5_basic");
        return Juego.Get<SaveLoadManager>();
    }

    static string Colores() => string.Join(" ", Engine.SceneObjects.Where(g => g.tag.StartsWith("color") && g.transform.parent == null)
        .Select(g => g.name + "@" + g.transform.position));

    [Fact]
    public void BoardFilesSaveTheBoardAndLoadItBackAndWriteTheLevelFiles()
    {
        Tablero(401, 0);
        string antes = Colores(), cwd = Environment.CurrentDirectory, dir = Carpeta(true);
        Assert.NotEqual("", antes);
        Juego.Run("tap SaveLoadManager.doSalvarTablero", "tap SaveLoadManager.doBorradoPiezas");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gs0.bytes")));
        Assert.Equal("", Colores());
        Juego.Run("tap SaveLoadManager.doCargarTablero");
        Assert.Equal(antes, Colores());
        try
        {
            Environment.CurrentDirectory = dir;
            Juego.Run("tap SaveLoadManager.salvarEscena", "tap SaveLoadManager.salvarEscenaSolucion");
        }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.True(File.Exists(Path.Combine(dir, "Assets/Resources/gamesave401.bytes")));
        Assert.True(File.Exists(Path.Combine(dir, "Assets/Resources/so401.bytes")));
    }

    [Fact]
    public void BoardWithNoLevelFileNoBoardFileOrNoFolderStaysAsItIs()
    {
        // Design mode, a level with no file of the editor's nor in Resources: an empty board.
        SaveLoadManager s = Tablero(406, 1);
        Assert.Equal(("RE", "", 0), (s.origenFile.text, Colores(), ControladorJuego.requiredFuentes));

        Tablero(401, 0);
        string antes = Colores(), cwd = Environment.CurrentDirectory;
        Juego.Run("tap SaveLoadManager.doCargarTablero");
        try
        {
            Environment.CurrentDirectory = Carpeta(false);
            Juego.Run("tap SaveLoadManager.salvarEscena");
        }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.Equal(antes, Colores());
        Assert.StartsWith("error tap SaveLoadManager.salvarEscena: DirectoryNotFoundException", Engine.log.Single(l => l.StartsWith("error")));
    }
}
