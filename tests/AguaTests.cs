/*
 * xUnit tests that drive the water mechanics of the puzzle pieces through the Engine simulation,
 * which either steps frames and waits directly or replays pointer and tap commands through
 * Juego.Run. Most tests reset shared static state with Nuevo, build pieces with Escenas.Agua,
 * place them in cells, advance frames or time, and then read script fields, object tags, materials
 * and active flags. The level tests instead open real scenes from the title screen through Nivel
 * and drag blocks with Mover. The helpers S, O and Lado find components and children in a piece's
 * tree, so tests can reach a piece's water objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using A = Escenas.Agua;

/// <summary>The pieces' water, on pieces built by Escenas.Agua and placed in cells, run by frames.</summary>
public class AguaTests : System.IDisposable
{
    /// <summary>
    /// Runs after every test, since xUnit makes a fresh instance per test and disposes it, so an
    /// exception rethrow switched on by Nuevo does not outlive the test that set it.
    /// </summary>
    public void Dispose() => Engine.rethrow = false;

    /// <summary>
    /// Puts the static game state every test relies on back to a known start: a fresh Engine, no
    /// fountains counted, level 1, design 0 and fountain sound on.
    /// </summary>
    static void Nuevo()
    {
        Engine.Reset();
        Engine.output = null;
        // With rethrow on, an exception inside a game script fails the test instead of only being
        // logged.
        Engine.rethrow = true;
        UIManagerSelScript.var_design = 0;
        UIManagerScript.sonidoFuen = 1;
        ControladorJuego.numFuentes = 0;
        // numFuentes starts at 0, so each later count is exactly what the test's own pieces
        // produced.
        ControladorJuego.chequearFuentes = true;
        ControladorJuego.nivelActual = 1;
        // Audio is prepared last, after the Engine reset, which would otherwise discard it.
        A.Audio();
    }

    /// <summary>The script T in the piece (or its water), the n-th one in tree order.</summary>
    static T S<T>(GameObject g, int n = 0) => Engine.All(g.transform).Select(t => t.gameObject.GetComponent<T>()).Where(c => c != null).Skip(n).First();
    /// <summary>
    /// Returns the first object in tree order with that exact name; First throws if there is none,
    /// so a missing child fails the test at this call.
    /// </summary>
    static GameObject O(GameObject g, string name) => Engine.All(g.transform).Select(t => t.gameObject).First(x => x.name == name);
    /// <summary>
    /// Picks the basin side whose origen equals the given number, for example Lado(cub, 2) is the
    /// FuenteCubetaB with origen 2.
    /// </summary>
    static FuenteCubetaB Lado(GameObject cub, int origen) => Engine.All(cub.transform).Select(t => t.gameObject.GetComponent<FuenteCubetaB>()).First(f => f != null && f.origen == origen);

    /// <summary>
    /// Plays one level on the board by dragging a path of cells, and checks that the basin receives
    /// water only when the drag is released.
    /// </summary>
    [Fact]
    public void OnTheBoardALevelsBasinFillsWhenItsColourReachesIt()
    {
        // Level 401 is the first of part 9, following the 400 + n numbering that Nivel checks.
        ControladorJuego.nivelActual = 401;
        UIManagerSelScript0.parte = 9;
        UIManagerSelScript.var_design = UIManagerSelScript0.var_design = 0;
        UIManagerScript.sonidoFuen = 1;
        Juego.Nuevo("Levely5_basic");
        // Turns a board cell at height 4 into the screen position the mouse commands expect, as "x
        // y" rounded to whole pixels.
        string En(int c, int f) { Vector3 p = Camera.main.WorldToScreenPoint(Escenas.Celda(c, f, 4)); return $"{p.x:0} {p.y:0}"; }
        Juego.Run("mouse down " + En(1, 1), "mouse move " + En(1, 2), "mouse move " + En(1, 3));
        GameObject cub = Juego.Obj("Cub1(Clone)");
        // Halfway through the drag, before the mouse is released, the basin still has no source.
        Assert.Equal(0, S<AguasControlB>(cub).hayOrigen);
        Juego.Run("mouse move " + En(2, 3), "mouse up " + En(2, 3), "wait 1");
        // After the release and a one second wait the basin has one source, and the global
        // fountain count has gone from 0 to 1.
        Assert.Equal(1, S<AguasControlB>(cub).hayOrigen);
        Assert.Equal(1, ControladorJuego.numFuentes);
        Assert.Contains(Engine.log, l => l.StartsWith("sound play SonidoFuente"));
        Assert.Equal("color1", O(cub, "Esfera3").tag);
        // Any line starting with "error" in the Engine log means a script failed, even if no
        // assertion above noticed.
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    /// <summary>A level of EASY opened from the list by a player who has solved the levels before it.</summary>
    static void Nivel(int n)
    {
        // Clears design, solution and store access so the selection screens take their default
        // path.
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = SaveLoadManager.accesoStore = 0;
        Juego.Nuevo("Portada");
        // Marks every level before n as solved: for n = 3 the key holds 402, so level 403 can be
        // opened from the list.
        PlayerPrefs.SetInt("levelMaxP9", 400 + n - 1);
        PlayerPrefs.SetInt("RemoveAds", 1);
        // Goes through the title, part and level buttons as a player would, instead of loading the
        // scene directly.
        Juego.Run("tap UIManagerPortScript.botonPlayDown", "tap UIManagerSelScript0.botonPartDown 9", "tap UIManagerSelScript.Level " + n);
        // Confirms the right scene and level were opened, for n = 3 that is ("Levely5_basic",
        // 403).
        Assert.Equal(("Levely5_basic", 400 + n), (Juego.Escena, ControladorJuego.nivelActual));
    }

    /// <summary>
    /// Finds the single piece with this name in cell (c, f); n chooses between the lower piece (y
    /// up to 8) and the upper one (y above 8) when two share the cell. Single throws when no piece
    /// or several pieces match.
    /// </summary>
    static GameObject Pieza(string name, int c, int f, int n = 0) => GameObject.FindGameObjectsWithTag("Pieza")
        .Single(p => p.name == name + "(Clone)" && p.transform.position.x == c * 20 && p.transform.position.z == f * 20 && p.transform.position.y > 8 == n > 0);

    /// <summary>
    /// Formats with the invariant culture so the command text does not depend on the machine's
    /// number settings.
    /// </summary>
    static string Pantalla(Vector3 w) { Vector3 p = Camera.main.WorldToScreenPoint(w); return System.FormattableString.Invariant($"{p.x:0} {p.y:0}"); }

    /// <summary>
    /// Drags a piece by its block onto cell (c, f), over the cells between, one move each: released
    /// where the drag's ray (cast 20 pixels left of and above the pointer) meets an edge of the cell
    /// in view, beside what stands on it.
    /// </summary>
    static void Mover(GameObject g, int c, int f)
    {
        // The board array starts at index desde, so board cell (c, f) is stored at [c - desde, f -
        // desde].
        GameObject celda = Escenas.tablero.casillas[c - Escenas.tablero.desde, f - Escenas.tablero.desde];
        // Tries four points 8 units from the cell's centre on the ground plane and keeps the first
        // whose ray hits the cell's own collider rather than something standing on it; First
        // throws if all four are hidden.
        Vector3 b = new[] { (8, -8), (-8, -8), (8, 8), (-8, 8) }.Select(d => Camera.main.WorldToScreenPoint(new Vector3(c * 20 + d.Item1, 0, f * 20 + d.Item2)))
            .First(p => Physics.Raycast(Camera.main.ScreenPointToRay(p), out RaycastHit h) && h.collider.gameObject == celda);
        // The starting screen point is the piece itself, where the mouse is pressed.
        Vector3 a = Camera.main.WorldToScreenPoint(g.transform.position);
        Juego.Run("mouse down " + Pantalla(g.transform.position));
        // Three moves at 1/3, 2/3 and the whole way, each shifted 20 right and 20 down, so the
        // ray, cast 20 left and above, passes over the cells in between and ends on point b.
        for (int i = 1; i <= 3; i++)
            Juego.Run(System.FormattableString.Invariant($"mouse move {a.x + (b.x - a.x) * i / 3 + 20:0} {a.y + (b.y - a.y) * i / 3 - 20:0}"));
        // The release uses the same shift as the moves, and the 40 frames let the piece finish
        // settling before the test reads it.
        Juego.Run(System.FormattableString.Invariant($"mouse up {b.x + 20:0} {b.y - 20:0}"), "frames 40");
    }

    /// <summary>
    /// Drags two blocks into place in level 3 and checks that the water reaches the basin and that
    /// finishing the level raises the saved progress.
    /// </summary>
    [Fact]
    public void Level3TheBlocksCarryTheFountainsWaterToItsBasinAndTheLevelCompletes()
    {
        Nivel(3);
        GameObject a = Pieza("Normal13", 1, 0), b = Pieza("Normal13", 3, 0), cub = Pieza("CubetaBAzul", 3, 2);
        Juego.Run("wait 1");
        Mover(a, 1, 2);
        Juego.Run("wait 1");
        // Positions are compared through ToString, so the check uses the formatted text rather
        // than exact float equality; x 20 and z 40 are cell (1, 2) times 20.
        Assert.Equal(new Vector3(20, 11.95f, 40).ToString(), a.transform.position.ToString());
        Assert.Equal("color1", S<FuenteTest1>(a).tagReceived);
        // The first block carries colour 1 but does not yet reach the basin, so no fountain is
        // counted.
        Assert.Equal(0, ControladorJuego.numFuentes);
        Mover(b, 2, 2);
        Juego.Run("wait 1");
        CascadaTest caida = O(b, "Cascada3").GetComponent<CascadaTest>();
        Assert.Equal((true, 1), (caida.gameObject.activeInHierarchy, caida.altura));
        Assert.Equal(5, S<AguasControlB>(cub).hayOrigen);
        Assert.Equal(1, ControladorJuego.numFuentes);
        // The six second wait lets the level-complete sequence run before the saved progress and
        // the label are read.
        Juego.Run("wait 6");
        // levelMaxP9 rises from 402, set by Nivel(3), to 403, recording level 3 as solved.
        Assert.Equal(403, PlayerPrefs.GetInt("levelMaxP9"));
        Assert.Equal("LEVEL 3", Juego.Obj("labelLevel1").GetComponent<Text>().text);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    /// <summary>
    /// In level 4 checks that a basin shows its blocking plane against a wrong colour, that a drag
    /// fills the green basin, and that the hint moves a misplaced block so a second basin fills.
    /// </summary>
    [Fact]
    public void Level4AWrongColourIsBlockedAndTheHintMovesAMisplacedBlock()
    {
        Nivel(4);
        Juego.Run("wait 1");
        // LateralFuenteBZ is the upper piece in cell (1, 3), selected with n = 1.
        GameObject verde = Pieza("CubetaCVerde", 3, 3), bz = Pieza("LateralFuenteBZ", 1, 3, 1);
        GameObject plano = O(verde, "PlanoNoEntra");
        Assert.True(plano.activeInHierarchy);
        Assert.Equal("color3", plano.GetComponent<Renderer>().material.name);
        Assert.Equal(0, ControladorJuego.numFuentes);

        Mover(Pieza("Normal14", 4, 2), 3, 4);
        Juego.Run("wait 1");
        Assert.Equal((2, 1), (S<AguasControlB>(verde).hayOrigen, ControladorJuego.numFuentes));
        // After the hint and a five second wait, the block stands at x 0 and z 20, which is cell
        // (0, 1).
        Juego.Run("tap ControladorHints.ControlHint", "wait 5");
        Assert.Equal(new Vector3(0, 11.95f, 20).ToString(), bz.transform.position.ToString());
        Juego.Run("wait 1");
        // A second basin filling brings the fountain count from 1 to 2.
        Assert.Equal((5, 2), (S<AguasControlB>(Pieza("CubetaBZ", 1, 1)).hayOrigen, ControladorJuego.numFuentes));
    }

    /// <summary>
    /// Checks that every water script type is present on some active object in level 3 or level 4.
    /// </summary>
    [Fact]
    public void EveryWaterScriptRunsInLevel3Or4()
    {
        var vistos = new System.Collections.Generic.HashSet<string>();
        foreach (int n in new[] { 3, 4 })
        {
            Nivel(n);
            Juego.Run("wait 1");
            // Only active objects count, so a script on a switched-off object does not mark its
            // type as seen.
            foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>()) vistos.Add(m.GetType().Name);
        }
        string[] agua = { "ControlPieza", "ControlPiezaC", "ControlPiezaCubetaB", "ControlPiezaCubetaC", "ControlPiezaFuente", "ControlPiezaPfuente",
            "ControlFuenSuelo", "ControlFijo", "AguaControl", "AguaControlC", "AguaControlCubB", "AguaControlCubC", "AguaControlFuente",
            "AguaControlPFuente", "AguasControl", "AguasControl3", "AguasControlB", "FuenteTest1", "FuenteTest3", "FuenteCubetaB", "CascadaTest",
            "CascadaTest1", "CascadaTest2", "CascadaTest3", "CascadaTest4", "CascadaTestB", "ControlGrifo", "ControlBloque" };
        // The missing names are joined and compared with "", so a failure prints exactly which
        // scripts never appeared.
        Assert.Equal("", string.Join(" ", agua.Where(a => !vistos.Contains(a))));
    }

    /// <summary>
    /// A fountain beside a basin of its own colour fills it, and removing the fountain empties it
    /// and stops the sound.
    /// </summary>
    [Fact]
    public void FuenteBesideBasinOfItsColourFillsItAndEmptiesWhenRemoved()
    {
        Nuevo();
        GameObject fuente = A.Poner(A.Fuente(2, 3), 0, 0);
        GameObject cub = A.Poner(A.Cubeta(2, new[] { 1, 3 }), 1, 0);
        Engine.Frames(2);
        AguasControlB ag = S<AguasControlB>(cub);
        Assert.Equal(1, ag.hayOrigen);
        Assert.Equal(1, ControladorJuego.numFuentes);
        Assert.Contains(Engine.log, l => l.StartsWith("sound play SonidoFuente"));
        Assert.NotNull(O(cub, "AguaCubeta2(Clone)"));
        // Waiting A.espera lets the fill finish, after which the exit sphere shows the water's
        // colour.
        Engine.Wait(A.espera);
        GameObject esfera3 = O(cub, "Esfera3");
        Assert.True(esfera3.activeInHierarchy);
        Assert.Equal("color2", esfera3.tag);
        Assert.True(ag.llenadoTerminado);

        // The fountain is removed outright, and three frames pass before the source, the count and
        // the sphere are read.
        Object.Destroy(fuente);
        Engine.Frames(3);
        Assert.Equal(0, ag.hayOrigen);
        Assert.Equal(0, ControladorJuego.numFuentes);
        Assert.Contains("sound stop SonidoFuente", Engine.log);
        Assert.False(esfera3.activeInHierarchy);
    }

    /// <summary>
    /// A grabber with one side against a base and the other against an empty cell wets only the
    /// first side; the piece two cells away gets no water.
    /// </summary>
    [Fact]
    public void SideWithNoNeighbourStaysDry()
    {
        Nuevo();
        GameObject grifo = A.Poner(A.Grifo(false, 1, 3), 1, 0);
        A.Poner(A.Base(), 0, 0);
        GameObject sola = A.Poner(A.Pieza(new[] { 1, 3 }), 3, 0);
        Engine.Frames(2);
        Assert.True(O(grifo, "Agua1").activeSelf);
        Assert.False(O(grifo, "Agua3").activeSelf);
        Engine.Wait(A.espera + 0.1f);
        Assert.True(O(grifo, "Esfera3").activeSelf);
        // The piece at (3, 0) is not next to the grabber, so it keeps no source and its sphere
        // stays off.
        Assert.Equal(0, S<AguasControl>(sola).hayOrigen);
        Assert.False(O(sola, "Esfera3").activeSelf);
    }

    /// <summary>
    /// A block starts dry and checks for water only when an object on the Objeto layer enters it;
    /// once its floor is gone, a new entry leaves it empty.
    /// </summary>
    [Fact]
    public void BloqueProbesWhenAnObjectEntersAndEmptiesWithoutFloor()
    {
        Nuevo();
        GameObject bloque = A.Poner(A.Grifo(true, 2, 4), 1, 1);
        A.Poner(A.Base(), 1, 2);
        Engine.Frames(1);
        Assert.False(O(bloque, "Agua2").activeSelf);
        // The probe object must be on the Objeto layer and have a collider to be seen entering the
        // block.
        GameObject cambio = new GameObject("Cambio") { layer = LayerMask.NameToLayer("Objeto") };
        cambio.AddComponent<SphereCollider>();
        cambio.transform.position = bloque.transform.position;
        Engine.Wait(A.espera + 0.1f);
        Assert.True(O(bloque, "Agua2").activeSelf);
        Assert.False(O(bloque, "Agua4").activeSelf);
        Assert.True(O(bloque, "Esfera4").activeSelf);

        // With Suelo removed, the probe is moved away and back so the block sees a fresh entry and
        // checks again.
        Object.Destroy(O(bloque, "Suelo"));
        cambio.transform.position = new Vector3(100, 0, 0);
        Engine.Frames(1);
        cambio.transform.position = bloque.transform.position;
        Engine.Frames(1);
        Assert.False(O(bloque, "Agua2").activeSelf);
        Assert.False(O(bloque, "Esfera4").activeSelf);
    }

    /// <summary>
    /// A piece built with the extra options takes water from the fountain below it and turns only
    /// the planes of the sides the water leaves by.
    /// </summary>
    [Fact]
    public void PiezaCTurnsThePlanesOfTheSidesTheWaterLeavesBy()
    {
        Nuevo();
        A.Poner(A.Fuente(3, 2), 0, 0);
        GameObject pieza = A.Poner(A.Pieza(new[] { 1, 2, 4 }, true, 1, 90, 0, 0, 0), 0, 1);
        Engine.Wait(A.espera + 0.1f);
        Assert.Equal(4, S<AguasControl3>(pieza).hayOrigen);
        Assert.Equal("Map", O(pieza, "Objeto").tag);
        Assert.Equal(LayerMask.NameToLayer("Suelo1"), O(pieza, "Objeto").layer);
        GameObject plano1 = O(pieza, "Plano1");
        Assert.True(plano1.activeSelf);
        // Plano1 takes the 90 degree turn passed to A.Pieza; the 2 is a tolerance in decimal
        // places.
        Assert.Equal(90f, plano1.transform.localRotation.eulerAngles.y, 2);
        Assert.False(O(pieza, "Plano4").activeSelf);
        Assert.Equal("color3", O(pieza, "Esfera2").tag);
    }

    /// <summary>
    /// When the side that fed a basin or piece loses its fountain, the water switches to the
    /// fountain on the other side without changing the fountain count.
    /// </summary>
    [Fact]
    public void WhenTheOwningSideEmptiesTheWaterGoesToAnotherSideWithWater()
    {
        Nuevo();
        GameObject izq = A.Poner(A.Fuente(2, 3), 0, 0);
        A.Poner(A.Fuente(2, 1), 2, 0);
        GameObject cub = A.Poner(A.Cubeta(2, new[] { 1, 3 }), 1, 0);
        GameObject izq2 = A.Poner(A.Fuente(1, 3), 0, 1);
        A.Poner(A.Fuente(1, 1), 2, 1);
        GameObject pieza = A.Poner(A.Pieza(new[] { 1, 3 }), 1, 1);
        Engine.Frames(2);
        AguasControlB ag = S<AguasControlB>(cub);
        Assert.Equal(1, ag.hayOrigen);
        Assert.Equal(1, S<AguasControl>(pieza).hayOrigen);
        // One fountain is only deactivated and the other destroyed, so both ways of losing a
        // source are covered.
        izq.SetActive(false);
        Object.Destroy(izq2);
        Engine.Frames(3);
        Assert.Equal(3, ag.hayOrigen);
        // The count stays 1 because the basin stays filled, now from side 3.
        Assert.Equal(1, ControladorJuego.numFuentes);
        Assert.Equal(3, S<AguasControl>(pieza).hayOrigen);
        // Index 1 picks the second FuenteTest1 in the piece's tree.
        Assert.Equal("color1", S<FuenteTest1>(pieza, 1).tagReceived);
    }

    /// <summary>
    /// A fountain's fall measures the drop to the ground below and shows its exit sphere again
    /// after the ground level changes.
    /// </summary>
    [Fact]
    public void FuenteFallShowsItsExitSphereAgainAfterTheDropChanges()
    {
        Nuevo();
        GameObject fuente = A.Poner(A.Fuente(1, 4), 0, 1, 2);
        GameObject suelo = A.Poner(A.Base(), 0, 0, 0);
        Engine.Frames(2);
        CascadaTest2 c = S<CascadaTest2>(fuente);
        // The fountain stands at level 2 on ground at level 0, so the drop is 2.
        Assert.Equal(2, c.altura);
        Assert.True(c.esferaSalida.activeSelf);
        Object.Destroy(suelo);
        A.Poner(A.Base(), 0, 0, 1);
        Engine.Frames(2);
        // With the new base at level 1 the drop becomes 2 - 1 = 1.
        Assert.Equal(1, c.altura);
        Assert.True(c.esferaSalida.activeSelf);
        Assert.Equal("color1", c.esferaSalida.tag);
    }

    /// <summary>
    /// Fixed pieces take the fixed material and layer 0, a floor-only piece hides its body, a
    /// fountain piece keeps only the origins for its sides, and a basin keeps its colour.
    /// </summary>
    [Fact]
    public void PiecesSetTheirLayersTagsAndMaterialsAndKeepOnlyTheirSides()
    {
        Nuevo();
        GameObject pieza = A.Poner(A.Pieza(new[] { 2 }), 0, 0);
        GameObject fijo = A.Poner(A.Fijo(), 1, 0);
        GameObject suelo = A.Poner(A.Fijo(true), 2, 0);
        GameObject pf = A.Poner(A.PFuente(1, 4), 3, 0);
        GameObject cub = A.Poner(A.Cubeta(5, new[] { 2 }), 4, 0);
        // The fixed flags are set before any frame runs, so the scripts read them when they first
        // run.
        pieza.GetComponent<ControlPieza>().esPiezaFija = fijo.GetComponent<ControlFijo>().esPiezaFija = true;
        pf.GetComponent<ControlPiezaPfuente>().esPiezaFija = cub.GetComponent<ControlPiezaCubetaB>().esPiezaFija = true;
        Engine.Frames(1);
        foreach (GameObject g in new[] { pieza, fijo, pf })
        {
            Assert.Equal("fijo", O(g, "Objeto").GetComponent<Renderer>().material.name);
            Assert.Equal(0, O(g, "Objeto").layer);
        }
        Assert.False(O(suelo, "Objeto").activeSelf);
        // PFuente(1, 4) keeps only Origen1 and Origen4, in tree order.
        Assert.Equal(new[] { "Origen1", "Origen4" }, Engine.All(pf.transform).Select(t => t.name).Where(n => n.StartsWith("Origen")));
        Assert.Equal("fijo1", O(cub, "Borde").GetComponent<Renderer>().material.name);
        Assert.Equal("Map", O(cub, "Cubeta").tag);
        Assert.Equal("Map1", O(pieza, "EsferaCentro").tag);
        Assert.Equal(5, Lado(cub, 2).colorCubeta);
    }

    /// <summary>
    /// A fall with no ground beside it ends in its own coloured plate, while a fall with a base
    /// beside it at the same level joins it with a union and hides the plate.
    /// </summary>
    [Fact]
    public void FallEndsInItsPlateWithNoGroundAndJoinsANeighbourAtItsLevel()
    {
        Nuevo();
        A.Poner(A.Fuente(2, 3), 0, 0);
        GameObject sola = A.Poner(A.Pieza(new[] { 1, 3 }), 1, 0);
        A.Poner(A.Fuente(2, 3), 0, 2);
        GameObject unida = A.Poner(A.Pieza(new[] { 1, 3 }), 1, 2);
        A.Poner(A.Base(), 2, 2);
        Engine.Wait(A.espera + 0.1f);
        GameObject fin = O(O(sola, "Cascada3"), "PlanoFin");
        // -1 marks a fall that found no ground.
        Assert.Equal(-1, O(sola, "Cascada3").GetComponent<CascadaTest>().altura);
        Assert.True(fin.activeInHierarchy);
        Assert.Equal("color2", fin.GetComponent<Renderer>().material.name);
        Assert.Equal(0, O(unida, "Cascada3").GetComponent<CascadaTest>().altura);
        Assert.NotNull(O(unida, "Union2(Clone)"));
        Assert.False(O(O(unida, "Cascada3"), "PlanoFin").activeSelf);
    }

    /// <summary>
    /// The other fall types measure their drop, rebuild their water when the colour changes, and
    /// fountains are built only while the space above them is clear.
    /// </summary>
    [Fact]
    public void OtherFallsMeasureTheDropAndFountainsNeedTheSpaceAboveClear()
    {
        Nuevo();
        GameObject b = A.Poner(A.Caida<CascadaTestB>(3, 3), 0, 0, 2);
        A.Poner(A.Base(), 1, 0, 1);
        GameObject c4 = A.Poner(A.Caida<CascadaTest4>(1, 4), 0, 3, 3);
        A.Poner(A.Base(), 0, 2, 0);
        GameObject f3 = A.Poner(A.Caida<CascadaTest3>(5), 3, 3);
        GameObject f1 = A.Poner(A.Caida<CascadaTest1>(2), 4, 4);
        Engine.Frames(2);
        Assert.Equal(1, S<CascadaTestB>(b).altura);
        Assert.NotNull(O(b, "Cas3_1(Clone)"));
        Assert.Equal("color3", S<CascadaTestB>(b).esferaSalida.tag);
        // Changing the colour from 3 to 2 makes the fall replace Cas3_1 with Cas2_1.
        S<CascadaTestB>(b).color = 2;
        Engine.Frames(2);
        Assert.NotNull(O(b, "Cas2_1(Clone)"));
        Assert.DoesNotContain(Engine.All(b.transform), t => t.name == "Cas3_1(Clone)");
        Assert.Equal(3, S<CascadaTest4>(c4).altura);
        // A drop of 3 gives the fall a vertical scale of 0.37, checked to 3 decimal places.
        Assert.Equal(0.37f, O(c4, "Cascada(Clone)").transform.localScale.y, 3);
        Assert.NotNull(O(f3, "Fuente5(Clone)"));
        Assert.Equal("color5", S<CascadaTest3>(f3).esferaSalida.tag);
        Assert.Null(S<CascadaTest1>(f1).fuente);
        S<CascadaTest1>(f1).activa = 1;
        // The base placed over f3 at level 1 both lets f1's fountain form and stops f3's.
        A.Poner(A.Base(), 3, 3, 1);
        Engine.Frames(2);
        Assert.NotNull(O(f1, "Fuente2(Clone)"));
        Assert.False(S<CascadaTest3>(f3).fuente);
    }

    /// <summary>
    /// Falls of colour 0 build no union or fall mesh, and a fall whose end plate is removed still
    /// measures and joins.
    /// </summary>
    [Fact]
    public void AFallOfNoColourBuildsNothingAndOneWithoutEndPlateStillFollowsTheDrop()
    {
        Nuevo();
        GameObject alta = A.Poner(A.Pieza(new[] { 1, 3 }), 0, 0, 1), baja = A.Poner(A.Pieza(new[] { 1, 3 }), 0, 2);
        GameObject sin = A.Poner(A.Pieza(new[] { 1, 3 }), 0, 4, 1);
        A.Poner(A.Base(), 1, 0);
        GameObject suelo = A.Poner(A.Base(), 1, 4);
        Engine.Frames(1);
        CascadaTest c1 = O(alta, "Cascada3").GetComponent<CascadaTest>(), c2 = O(baja, "Cascada3").GetComponent<CascadaTest>(), c3 = O(sin, "Cascada3").GetComponent<CascadaTest>();
        c1.color = c2.color = 0;
        c3.planoFin = null;
        // Each fall is activated directly after its colour or plate is changed, so it runs with
        // those values.
        foreach (CascadaTest c in new[] { c1, c2, c3 }) c.gameObject.SetActive(true);
        Engine.Wait(1.5f);
        Assert.Equal((1, -1, 1), (c1.altura_old, c2.altura_old, c3.altura_old));
        // Because && binds tighter than ||, this keeps names starting with Union, plus clones
        // whose names start with Cascada and end in ")"; the Cascada3 children themselves are left
        // out.
        Assert.Equal("", string.Join(" ", Engine.All(alta.transform).Concat(Engine.All(baja.transform)).Select(t => t.name).Where(n => n.StartsWith("Union") || n.StartsWith("Cascada") && n.EndsWith(")"))));
        Assert.False(c1.esferaSalida.activeSelf);
        Assert.NotNull(O(sin, "Cascada1_1(Clone)"));
        // Removing the ground beside the third piece turns its drop to -1, and a union is built
        // although it has no end plate.
        Object.Destroy(suelo);
        Engine.Wait(3.5f);
        Assert.Equal(-1, c3.altura_old);
        Assert.NotNull(O(sin, "Union1(Clone)"));
    }

    /// <summary>
    /// A side fall shows its end plane when nothing is beside it, hides the plane and exit sphere
    /// when ground stands level with it, and shows the sphere for a one-step drop.
    /// </summary>
    [Fact]
    public void SideFallHidesItsEndPlaneAndExitSphereWhenGroundComesLevelBesideIt()
    {
        Nuevo();
        CascadaTestB b = S<CascadaTestB>(A.Poner(A.Caida<CascadaTestB>(3, 3), 0, 0, 2));
        GameObject fin = O(b.gameObject, "PlanoFin");
        Engine.Frames(2);
        Assert.Equal((-1, true), (b.altura, fin.activeSelf));
        GameObject lado = A.Poner(A.Base(), 1, 0, 2);
        Engine.Frames(2);
        // Ground at the fall's own level 2 gives a drop of 0 and hides the end plane.
        Assert.Equal((0, false), (b.altura, fin.activeSelf));
        Object.Destroy(lado);
        A.Poner(A.Base(), 1, 0, 1);
        Engine.Frames(2);
        Assert.Equal((1, true), (b.altura, b.esferaSalida.activeSelf));
        A.Poner(A.Base(), 1, 0, 2);
        Engine.Frames(2);
        Assert.Equal((0, false), (b.altura, b.esferaSalida.activeSelf));
        // At drop 0 the fall mesh built for drop 1 is gone.
        Assert.DoesNotContain(Engine.All(b.transform), t => t.name == "Cas3_1(Clone)");
    }

    /// <summary>
    /// A running top fountain swaps its water for the new colour instead of keeping the old one.
    /// </summary>
    [Fact]
    public void TopFountainTakesTheNewColourWhileItRuns()
    {
        Nuevo();
        GameObject g = A.Poner(A.Caida<CascadaTest1>(2), 0, 0);
        Engine.Frames(1);
        CascadaTest1 f = S<CascadaTest1>(g);
        f.activa = 1;
        Engine.Frames(2);
        Assert.NotNull(O(g, "Fuente2(Clone)"));
        f.color = 1;
        Engine.Frames(2);
        // Only Fuente1(Clone) remains, so the colour 2 fountain was removed rather than kept
        // beside the new one.
        Assert.Equal("Fuente1(Clone)", string.Join(" ", Engine.All(g.transform).Select(t => t.name).Where(n => n.StartsWith("Fuente"))));
        Assert.Equal("color1", f.esferaSalida.tag);
    }

    /// <summary>
    /// A basin keeps its water when a foreign object passes through its side, and still empties
    /// when its own fountain goes, even with a foreign object sitting in that side.
    /// </summary>
    [Fact]
    public void BasinKeepsItsWaterWhenAnotherObjectInItsSideGoesAndEmptiesWhenItsOwnDoes()
    {
        Nuevo();
        GameObject fuente = A.Poner(A.Fuente(2, 3), 0, 0);
        GameObject cub = A.Poner(A.Cubeta(2, new[] { 1, 3 }), 1, 0);
        Engine.Frames(2);
        AguasControlB ag = S<AguasControlB>(cub);
        // Makes a collider object at the basin's side 1, where the fountain's water enters.
        GameObject Otro() { GameObject o = new GameObject("Otro"); o.AddComponent<SphereCollider>(); o.transform.position = Lado(cub, 1).transform.position; return o; }
        Object.Destroy(Otro());
        Engine.Frames(3);
        // The basin still has source 1, and the count is unchanged after the foreign object left.
        Assert.Equal((1, 1), (ag.hayOrigen, ControladorJuego.numFuentes));
        // This second object stays in the side while the fountain is removed, to show it does not
        // keep the water.
        Otro();
        Engine.Frames(2);
        Object.Destroy(fuente);
        Engine.Frames(3);
        Assert.Equal((0, 0), (ag.hayOrigen, ControladorJuego.numFuentes));
    }
}
