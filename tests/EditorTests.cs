/*
 * Drives the level editor and board scenes through typed taps and mouse commands, and checks the
 * layouts and files they write. Editor and Tablero set the pack, level and design switches as
 * statics before starting a scene, since the scenes read them when they start. Arrastrar and Linea
 * turn world points into screen positions through the main camera, so they only work once a scene
 * with that camera is running. Piezas, Tablero, Tuberias, Colores, Donde and Entradas turn scene
 * objects or a saved file into one string to compare. Files saved under
 * Application.persistentDataPath stay there when a later Host.Start loads another scene, which is
 * how a layout made in one editor is seen on a board or in the older editor.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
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
        // Statics outlive scenes, so each call sets the part, level and design switch and clears
        // both turn flags before Levely5z starts.
        UIManagerSelScript0.parte = 1; ControladorJuego.nivelActual = nivel; UIManagerSelScript.var_design = 2;
        UIManagerScriptDesign.giroDerecha = UIManagerScriptDesign.giroIzda = false;
        // The board6x6 button changes minX2 to -40, as a later fact shows, so the bounds are put
        // back to these values each time.
        MoveBloqueDesign2.minX = MoveBloqueDesign2.minZ = -40; MoveBloqueDesign2.minX2 = MoveBloqueDesign2.minZ2 = -20;
        Juego.Nuevo("Levely5z");
        return Juego.Get<UIManagerScriptDesign>();
    }

    /// <summary>
    /// Needs a running scene, since it projects through Camera.main.
    /// </summary>
    static Vector3 Pantalla(Vector3 w) => Camera.main.WorldToScreenPoint(w);

    /// <summary>
    /// Presses on a point, drags so the ray (shifted by varx, vary) falls on the front corner of cell
    /// (x, z), in view beside a block on it, releases and lets the block settle.
    /// </summary>
    static void Arrastrar(Vector3 desde, float x, float z)
    {
        // The target is 8 toward +x and 8 toward -z of the cell point, just under the floor, and
        // the mouse goes 20 pixels right and down of its projection: cell (0, 0) aims at world (8,
        // -0.25, -8).
        Vector3 a = Pantalla(desde), b = Pantalla(new Vector3(x + 8, -0.25f, z - 8));
        // Invariant formatting keeps a point as the decimal mark in any culture, and forty frames
        // let the block settle before the caller reads positions.
        Juego.Run(FormattableString.Invariant($"mouse down {a.x} {a.y}"), FormattableString.Invariant($"mouse move {b.x + 20} {b.y - 20}"),
            FormattableString.Invariant($"mouse up {b.x + 20} {b.y - 20}"), "frames 40");
    }

    /// <summary>
    /// Pieces are found by the Pieza tag.
    /// </summary>
    static GameObject[] Piezas() => GameObject.FindGameObjectsWithTag("Pieza");

    [Fact]
    public void DesignButtonsOpenTheEditorScenes()
    {
        Juego.Nuevo("SelLevel0");
        Juego.Run(modoDiseno);
        // Pack 8 with the second design button and level 5 opens Levely5z_7x7 as level 355.
        Juego.Run("tap UIManagerSelScript0.botonPartDown 8", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Equal(("Levely5z_7x7", 355), (Juego.Escena, ControladorJuego.nivelActual));
        Juego.Run("tap UIManagerScriptDesign.Piedras", "tap UIManagerScriptDesign.IncluirPieza Piedra");
        // A new piece appears at the board's corner cell: (-60, -60) on the 7x7, (-40, -40) on the
        // 6x6 and (-20, -20) on the 5x5 in the facts below.
        Assert.Equal((-60f, -60f), (Piezas()[0].transform.position.x, Piezas()[0].transform.position.z));

        // Back on the level list the choice is cleared; the design button of the test panel picks the older editor.
        Juego.Run("tap UIManagerScriptDesign.botonMenuDown");
        // Back on the list, var_design is 0 again.
        Assert.Equal(0, UIManagerSelScript.var_design);
        // Three taps of botonTest1Down and seven of botonTestDown bring up the test panel; its
        // design button with level 6, still in pack 8, opens Levelz5 as 356.
        Juego.Run(Enumerable.Repeat("tap UIManagerSelScript.botonTest1Down", 3).Concat(Enumerable.Repeat("tap UIManagerSelScript.botonTestDown", 7)).ToArray());
        Juego.Run("tap UIManagerSelScript.botonDesignDown", "tap UIManagerSelScript.Level 6");
        Assert.Equal(("Levelz5", 356), (Juego.Escena, ControladorJuego.nivelActual));
    }

    [Fact]
    public void EditorPanelsColourFixedBoardSizeFountainsSolutionDeleteRotateAndNext()
    {
        var ui = Editor(5);
        // Colour 4 is red: basins laid after it come out as CubetaBRojo; the red button turns blue
        // and the blue one stays white.
        Juego.Run("tap UIManagerScriptDesign.Hierbas", "tap UIManagerScriptDesign.PiezaColor 4");
        Assert.True(ui.PanelHierbas.activeSelf);
        Assert.False(ui.PanelNormales.activeSelf);
        Assert.Equal(Color.blue, ui.botonPRojo.GetComponent<Image>().color);
        Assert.Equal(Color.white, ui.botonPAzul.GetComponent<Image>().color);

        // A piece button of a hidden panel can't be pressed.
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Piedra");
        Assert.Empty(Piezas());
        // Choosing the 6x6 board switches the part to 7, minX2 to -40 and the shown floor; the
        // fixed stone lands at (-40, -40) with esPiezaFija set and the fijo material.
        Juego.Run("tap UIManagerScriptDesign.board6x6", "tap UIManagerScriptDesign.PiezaFija", "tap UIManagerScriptDesign.Piedras", "tap UIManagerScriptDesign.IncluirPieza Piedra");
        GameObject f = Juego.Obj("Piedra(Clone)");
        Assert.Equal(7, UIManagerSelScript0.parte);
        Assert.Equal(-40f, MoveBloqueDesign2.minX2);
        Assert.True(ui.suelo6x6.activeSelf && !ui.suelo5x5.activeSelf);
        Assert.Equal((-40f, -40f), (f.transform.position.x, f.transform.position.z));
        Assert.True(f.GetComponent<ControlFijo>().esPiezaFija);
        Assert.Equal("fijo", f.transform.Find("Objeto").GetComponent<Renderer>().material.name);

        // Two seconds for a quarter turn; the turn flag is down after.
        Juego.Run("tap UIManagerScriptDesign.RotacionDerecha", "wait 2");
        Assert.Equal(90f, Juego.Obj("Pivote").transform.eulerAngles.y, 0);
        Assert.False(UIManagerScriptDesign.giroDerecha);
        // A turn pressed during a turn the other way follows it: left then right ends where it began.
        Juego.Run("tap UIManagerScriptDesign.RotacionIzquierda", "tap UIManagerScriptDesign.RotacionDerecha", "wait 3");
        Assert.Equal(90f, Juego.Obj("Pivote").transform.eulerAngles.y, 0);

        // The basin takes colour 4 from before; after changeFuentes its cubfuen child is hidden
        // and cubbox is on layer 13, and salvarSolucion writes so5.bytes, so plus the level
        // number.
        Juego.Run("tap UIManagerScriptDesign.CubetasB", "tap UIManagerScriptDesign.IncluirPiezaColor CubetaB", "tap UIManagerScriptDesign.changeFuentes", "tap UIManagerScriptDesign.salvarSolucion");
        GameObject c = Juego.Obj("CubetaBRojo(Clone)");
        Assert.False(c.transform.Find("cubfuen").gameObject.activeSelf);
        Assert.Equal(13, c.transform.Find("cubbox").gameObject.layer);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "so5.bytes")));

        // Next goes to level 6 in Levely5_6x6, the scene of the board size chosen, with no pieces.
        Juego.Run("tap UIManagerScriptDesign.BorrarPieza", "tap UIManagerScriptDesign.botonNextDown");
        Assert.Empty(Piezas());
        Assert.Equal(6, ControladorJuego.nivelActual);
        Assert.Equal("Levely5_6x6", Juego.Escena);
    }

    [Fact]
    public void EditorDropOnABlockStacksAndACoveredBlockStaysPut()
    {
        Editor(5);
        // Both stones are dropped on cell (0, 0): the first rests at y 3.95 and the second stacks
        // 8 higher at 11.95.
        Juego.Run("tap UIManagerScriptDesign.Piedras", "tap UIManagerScriptDesign.IncluirPieza Piedra");
        GameObject a = Piezas().Single();
        Arrastrar(a.transform.position, 0, 0);
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Piedra");
        GameObject b = Piezas().Single(p => p != a);
        Arrastrar(b.transform.position, 0, 0);
        // ToString compares at the precision Vector3 prints, so float noise below it does not fail
        // the check.
        Assert.Equal(new Vector3(0, 3.95f, 0).ToString(), a.transform.position.ToString());
        Assert.Equal(new Vector3(0, 11.95f, 0).ToString(), b.transform.position.ToString());

        // The lower block's front face is in view, but the block above keeps it down.
        Arrastrar(new Vector3(0, 3.95f, -6.9f), 40, 20);
        Assert.Equal(new Vector3(0, 3.95f, 0).ToString(), a.transform.position.ToString());
        Assert.Equal(new Vector3(0, 11.95f, 0).ToString(), b.transform.position.ToString());
    }

    [Fact]
    public void OlderEditorOpensTheBoardsSaveFromAssetsResourcesAndKeepsADroppedBlock()
    {
        // The level is built with the editor's part 1, then part 9 and var_design 1 are set so the
        // list and board that follow are the EASY pack's.
        Editor(405);
        DosPiezas();
        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = 1;
        // Saved in the editor, opened as level 5 on the board, then saved again by the board's own
        // SaveLoadManager.
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5",
            "tap SaveLoadManager.salvarEscena");

        // The board wrote gamesave405 into the project's Assets/Resources, which the older editor reads.
        ControladorJuego.nivelActual = 405;
        // Level 405 is set again before Levelz5 starts, so the older editor opens the same level.
        Host.Start("Levelz5");
        Assert.NotNull(Juego.Obj("Tablero(Clone)"));
        // It sets a loaded piece fixed through ControlPieza or ControlFijo only, so the basin is not.
        Assert.Equal("CubetaBRojo(Clone)@-20,-20 Normal13(Clone)@20,20", Tablero());
        // The one basin counts as one required fountain.
        Assert.Equal(1, ControladorJuego.requiredFuentes);
        // The block moved to (40, 40) is saved both as the layout and as the solution.
        Arrastrar(Juego.Obj("Normal13(Clone)").transform.position, 40, 40);
        Juego.Run("tap SaveLoadManagerDesign.salvarEscena", "tap SaveLoadManagerDesign.salvarEscenaSolucion");

        // A new start shows the saved (40, 40); the later move to (0, 0) is never saved.
        Host.Start("Levelz5");
        Assert.Equal("CubetaBRojo(Clone)@-20,-20 Normal13(Clone)@40,40", Tablero());
        Arrastrar(Juego.Obj("Normal13(Clone)").transform.position, 0, 0);
        Assert.Equal("CubetaBRojo(Clone)@-20,-20 Normal13(Clone)@0,0", Tablero());
        // var_solucion 1 makes Levelz5 load the solution, which still has (40, 40), and it goes
        // back to 0 at once so later starts read the layout.
        UIManagerSelScript.var_solucion = 1;
        Host.Start("Levelz5");
        UIManagerSelScript.var_solucion = 0;
        Assert.Equal("CubetaBRojo(Clone)@-20,-20 Normal13(Clone)@40,40", Tablero());
    }

    [Fact]
    public void OlderEditorWithNoLevelFileIsEmpty()
    {
        // Level 6 has no file here: Levelz5 still builds its board, with no pieces, no required
        // fountains and no error logged.
        ControladorJuego.nivelActual = 6; UIManagerSelScript.var_solucion = 0;
        Juego.Nuevo("Levelz5");
        Assert.NotNull(Juego.Obj("Tablero(Clone)"));
        Assert.Empty(Piezas());
        Assert.Equal(0, ControladorJuego.requiredFuentes);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    /// <summary>The pieces on the board, as "name@x,z fixed".</summary>
    static string Tablero() => string.Join(" ", Piezas().OrderBy(p => p.name).Select(p =>
        p.name + "@" + p.transform.position.x + "," + p.transform.position.z + (p.GetComponent<ControlPiezaCubetaB>()?.esPiezaFija == true ? " fija" : "")));

    /// <summary>In the editor: a pipe block dragged two cells in from the corner, a fixed red basin left at the corner.</summary>
    static void DosPiezas()
    {
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Normal13");
        // The block is dragged to (20, 20) before PiezaFija and colour 4 are chosen, so those
        // apply to the basin, which stays at the corner.
        Arrastrar(Piezas().Single().transform.position, 20, 20);
        Juego.Run("tap UIManagerScriptDesign.PiezaFija", "tap UIManagerScriptDesign.PiezaColor 4", "tap UIManagerScriptDesign.CubetasB", "tap UIManagerScriptDesign.IncluirPiezaColor CubetaB");
    }

    [Fact]
    public void NewDesignerBuildsLevel5SeesItInPlayThenDeletesAPieceAndSavesAgain()
    {
        Juego.Nuevo("SelLevel0");
        Juego.Run(modoDiseno);
        // Pack 9, second design button, level 5 opens Levely5z as 405.
        Juego.Run("tap UIManagerSelScript0.botonPartDown 9", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Equal(("Levely5z", 405), (Juego.Escena, ControladorJuego.nivelActual));
        DosPiezas();
        // Save, back to the list and level 5 open the board; the basin comes in fixed and counts
        // as one required fountain.
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");

        Assert.Equal("Levely5_basic", Juego.Escena);
        Assert.Equal("CubetaBRojo(Clone)@-20,-20 fija Normal13(Clone)@20,20", Tablero());
        Assert.Equal(1, ControladorJuego.requiredFuentes);

        // The editor opens empty (it reads no layout back): lay both again, delete the one at the corner, save.
        Juego.Run("tap UIManagerScript.botonMenuDown", "wait 0.3", "tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 5");
        Assert.Empty(Piezas());
        DosPiezas();
        // BorrarPieza takes the basin, so only the block is saved and no fountain is required.
        Juego.Run("tap UIManagerScriptDesign.BorrarPieza", "tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");
        Assert.Equal("Normal13(Clone)@20,20", Tablero());
        Assert.Equal(0, ControladorJuego.requiredFuentes);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    /// <summary>A saved level file's entries of a colour, as "name@x,z".</summary>
    static string Entradas(string fichero, string color)
    {
        using FileStream f = File.OpenRead(Path.Combine(Application.persistentDataPath, fichero));
        // Save keeps parallel lists: pieza, fijo, positionx and positionz at one index describe
        // one entry, and fijo holds the colour string matched here, such as "2".
        Save s = (Save)new BinaryFormatter().Deserialize(f);
        return string.Join(" ", Enumerable.Range(0, s.pieza.Count).Where(i => s.fijo[i] == color).Select(i => s.pieza[i] + "@" + s.positionx[i] + "," + s.positionz[i]));
    }

    /// <summary>
    /// Looked up by name in the order given, not sorted.
    /// </summary>
    static string Donde(params string[] nombres) => string.Join(" ", nombres.Select(Juego.Obj).Select(g => g.name + "@" + g.transform.position.x + "," + g.transform.position.z));

    /// <summary>The mouse commands that press on the first point, move over the others and release on the last.</summary>
    static string[] Linea(params Vector3[] w) => w.Select((x, i) => i == 0 ? "down" : "move").Append("up").Zip(w.Append(w.Last()),
        (m, x) => FormattableString.Invariant($"mouse {m} {Pantalla(x).x} {Pantalla(x).y}")).ToArray();

    [Fact]
    public void DesignerDrawsALineSavesItAsTheSolutionAndTheBulbShowsItInPlay()
    {
        Editor(405);
        // Colour 2 gives CubetaBVerde; the circle goes to (0, 0) and the basin to (40, 20).
        Juego.Run("tap UIManagerScriptDesign.IncluirPieza Circulo2", "tap UIManagerScriptDesign.PiezaColor 2", "tap UIManagerScriptDesign.CubetasB", "tap UIManagerScriptDesign.IncluirPiezaColor CubetaB");
        GameObject circulo = Juego.Obj("Circulo2(Clone)");
        Arrastrar(circulo.transform.position, 0, 0);
        Arrastrar(Juego.Obj("CubetaBVerde(Clone)").transform.position, 40, 20);
        // From the circle on top of its block, up one cell and right to the basin.
        Juego.Run(Linea(circulo.transform.Find("Circulo2").position, new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(40, 0, 20)));
        // RestartColors clears the laid pipes from the scene, while so405 keeps a straight at (0,
        // 0), a curve at (0, 20) and a straight at (20, 20), with no pipe on the basin's cell.
        Juego.Run("tap UIManagerScriptDesign.salvarSolucion", "tap UIManagerScriptDesign.RestartColors");
        Assert.Equal("Recta6t_2(Clone)@0,0 Curva3t(Clone)@0,20 Recta1t(Clone)@20,20", Entradas("so405.bytes", "2"));
        Assert.Equal("", Tuberias());

        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = 1;
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");
        Assert.Equal("Circulo2(Clone)@0,0 CubetaBVerde(Clone)@40,20", Donde("Circulo2(Clone)", "CubetaBVerde(Clone)"));
        // Showing and accepting the solution on the board lays the colour-2 pieces on the same
        // three cells as the saved entries.
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.okSolution");
        Assert.Equal("Circulo3c2(Clone)@0,0 Curvac2(Clone)@0,20 Rectac2(Clone)@20,20", Donde("Circulo3c2(Clone)", "Curvac2(Clone)", "Rectac2(Clone)"));
    }

    [Fact]
    public void BlockMovesOnTheBoardUnlessFixedOrPiecesLocked()
    {
        Editor(405);
        DosPiezas();
        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = 1;
        // The layout from DosPiezas is opened on the board as level 405.
        Juego.Run("tap UIManagerScriptDesign.salvarEscena", "tap UIManagerScriptDesign.botonMenuDown", "tap UIManagerSelScript.Level 5");
        Assert.Equal("Levely5_basic", Juego.Escena);
        GameObject verde = Juego.Obj("Normal13(Clone)"), rojo = Juego.Obj("CubetaBRojo(Clone)");
        var mb = Juego.Get<MoveBloque>();

        // (60, 20) is a free cell; after the drop the block rests at y 3.95 and neither
        // MoviendoBloque nor the guide plane stays on.
        Arrastrar(verde.transform.position, 60, 20);
        Assert.Equal(new Vector3(60, 3.95f, 20).ToString(), verde.transform.position.ToString());
        Assert.False(MoveBloque.MoviendoBloque || mb.planoGuia.activeSelf);

        // A fixed piece is off the block layer; while the solution box is up pieces are locked.
        Arrastrar(rojo.transform.position, 0, 0);
        // With the solution box up the block does not move, and the red basin stays at (-20, -20)
        // after its own drag; after cancelSolution the block moves to (0, 0).
        Juego.Run("tap SaveLoadManager.showSolution");
        Arrastrar(verde.transform.position, 0, 0);
        Assert.Equal(new Vector3(-20, 3.95f, -20).ToString(), rojo.transform.position.ToString());
        Assert.Equal(new Vector3(60, 3.95f, 20).ToString(), verde.transform.position.ToString());
        Juego.Run("tap SaveLoadManager.cancelSolution");
        Arrastrar(verde.transform.position, 0, 0);
        Assert.Equal(new Vector3(0, 3.95f, 0).ToString(), verde.transform.position.ToString());
    }

    /// <summary>A board level of the EASY pack, design mode on or off.</summary>
    static SaveLoadManager Tablero(int nivel, int diseno)
    {
        // Sets part 9, the design switch and the level, zeroes the other design, solution and
        // store statics, and starts Levely5_basic fresh.
        UIManagerSelScript0.parte = 9; UIManagerSelScript0.var_design = diseno; ControladorJuego.nivelActual = nivel;
        UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = SaveLoadManager.accesoStore = 0;
        Juego.Nuevo("Levely5_basic");
        return Juego.Get<SaveLoadManager>();
    }

    /// <summary>
    /// Only root objects whose tag starts with color, each with its full position.
    /// </summary>
    static string Colores() => string.Join(" ", Engine.SceneObjects.Where(g => g.tag.StartsWith("color") && g.transform.parent == null)
        .Select(g => g.name + "@" + g.transform.position));

    /// <summary>The laid pipes, as "name@x,z tag".</summary>
    static string Tuberias() => string.Join(" ", Engine.SceneObjects.Where(g => g.transform.parent == null && (g.name.StartsWith("Recta") || g.name.StartsWith("Curva")))
        .Select(g => g.name + "@" + g.transform.position.x + "," + g.transform.position.z + " " + g.tag));

    [Fact]
    public void ABoardSavedWithItsLineComesBackInTheNextRunAndFillsTheBasin()
    {
        Tablero(401, 0);
        Juego.Run("wait 1");
        // Five cells give four pipes, none on the last cell, all with tag color1.
        Juego.Run(Linea(Escenas.Celda(1, 1, 4), Escenas.Celda(1, 2, 4), Escenas.Celda(1, 3, 4), Escenas.Celda(2, 3, 4), Escenas.Celda(3, 3, 4)));
        string linea = Tuberias();
        Assert.Equal("Recta6t_2(Clone)@20,20 color1 Recta2t(Clone)@20,40 color1 Curva3t(Clone)@20,60 color1 Recta1t(Clone)@40,60 color1", linea);
        // Saving writes gamesave401 and so401 under Assets/Resources in the data folder.
        Juego.Run("tap SaveLoadManager.doSalvarTablero", "tap SaveLoadManager.salvarEscena", "tap SaveLoadManager.salvarEscenaSolucion");
        string r = Path.Combine(Application.persistentDataPath, "Assets", "Resources");
        Assert.True(File.Exists(Path.Combine(r, "gamesave401.bytes")) && File.Exists(Path.Combine(r, "so401.bytes")));

        // The next run: the level as shipped, then the saved board over it, its line in its colour.
        Host.Start("Levely5_basic");
        Assert.Equal("", Tuberias());
        Juego.Run("tap SaveLoadManager.doCargarTablero");
        Assert.Equal(linea, Tuberias());
        Juego.Run("wait 6");
        Assert.True(Juego.Obj("cajaComplete").activeSelf);
    }

    [Fact]
    public void BoardWithNoLevelFileOrNoBoardFileStaysAsItIs()
    {
        // Design mode, a level with no file of the editor's nor in Resources: an empty board.
        SaveLoadManager s = Tablero(406, 1);
        // Design mode on level 406: origenFile holds "RE", with no coloured objects and no
        // required fountains.
        Assert.Equal(("RE", "", 0), (s.origenFile.text, Colores(), ControladorJuego.requiredFuentes));

        // Level 401 with no board saved in this fact: doCargarTablero leaves every coloured object
        // where it was and logs no error.
        Tablero(401, 0);
        string antes = Colores();
        Juego.Run("tap SaveLoadManager.doCargarTablero");
        Assert.Equal(antes, Colores());
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void OnAnIPhoneTheEditorSavesTheLayoutInTheDataFolder()
    {
        Editor(5);
        // The finally puts the platform back to Android so facts run after this one do not see
        // IPhonePlayer.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            Juego.Run("tap UIManagerScriptDesign.Piedras", "tap UIManagerScriptDesign.IncluirPieza Piedra", "tap UIManagerScriptDesign.salvarEscena");
        }
        finally { Application.platform = RuntimePlatform.Android; }
        // On that platform the layout is saved as gm5.bytes directly in the data folder.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gm5.bytes")));
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }
}
