using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableroTests
{
    /// <summary>A new player on a level of a pack, with prefs set before the board starts.</summary>
    static void Nivel(int nivel, int parte = 9, params (string k, int v)[] prefs) => Nuevo("Levely5_basic", nivel, parte, prefs);

    static void Nuevo(string escena, int nivel, int parte, params (string k, int v)[] prefs)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "tuberias-test-" + Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        UIManagerSelScript0.parte = parte;
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = 0;
        SaveLoadManager.accesoStore = 0;
        UIManagerScript.giroDerecha = UIManagerScript.giroIzda = UIManagerScript.mostradoInterstitial = false;
        ControladorJuego.nivelActual = nivel;
        Engine.output = null;
        Host.Start(escena);
    }

    static string En(int c, int f) { Vector3 p = Camera.main.WorldToScreenPoint(Escenas.Celda(c, f, 4)); return $"{p.x:0} {p.y:0}"; }

    /// <summary>Presses on the first cell, moves over the others one frame each, releases on the last.</summary>
    static void Arrastrar(params (int c, int f)[] celdas)
    {
        Juego.Run("mouse down " + En(celdas[0].c, celdas[0].f));
        foreach (var x in celdas.Skip(1)) Juego.Run("mouse move " + En(x.c, x.f));
        Juego.Run("mouse up " + En(celdas.Last().c, celdas.Last().f));
    }

    /// <summary>The laid pieces of a colour, as "name@column,row".</summary>
    static string Linea(int color) => string.Join(" ", Engine.SceneObjects
        .Where(g => g.tag == "color" + color && g.transform.parent == null && (g.name.StartsWith("Recta") || g.name.StartsWith("Curva")))
        .Select(g => g.name.Replace("(Clone)", "") + "@" + g.transform.position.x / 20 + "," + g.transform.position.z / 20));

    static bool Activo(string n) => Juego.Obj(n) is GameObject g && g.activeInHierarchy;
    static bool Pulsable(string n) => Juego.Obj(n).GetComponent<Button>().interactable;

    [Fact]
    public void CargaElNivelDeResources()
    {
        Nivel(402);
        var piezas = Engine.SceneObjects.Where(g => g.name.EndsWith("(Clone)") && g.transform.parent == null && g.tag.StartsWith("color"))
            .Select(g => g.name + " " + g.tag + " " + g.transform.position);
        Assert.Equal(new[] { "Circulo1(Clone) color1 (20.00, 0.00, 20.00)", "Cub1(Clone) color1 (60.00, 0.00, 20.00)",
            "Circulo2(Clone) color2 (20.00, 0.00, 60.00)", "Cub2(Clone) color2 (60.00, 0.00, 40.00)" }, piezas);
        Assert.Equal(2, ControladorJuego.requiredFuentes);
        Assert.Equal("6", Escenas.tablero.slm.textNumS.text);
        Assert.Equal(LayerMask.NameToLayer("Suelo1"), Juego.Obj("Cubeta").layer);
    }

    [Fact]
    public void ArrastrarDesdeUnCirculoPoneLaTuberia()
    {
        Nivel(401);
        Arrastrar((1, 1), (1, 2), (1, 3), (2, 3));
        Assert.Equal("Recta6t_2@1,1 Recta2t@1,2 Curva3t@1,3 Recta1t@2,3", Linea(1));
        Juego.Run("tap MoveLinea.doRestartLine");
        Assert.Equal("", Linea(1));
        Assert.Contains("sound play Click volume 0.00", Engine.log);
    }

    [Fact]
    public void TocarUnaPiezaCortaSoltarEnLaPrimeraBorra()
    {
        Nivel(401);
        // Back onto a laid piece during the drag: the line is cut after it.
        Arrastrar((1, 1), (1, 2), (1, 3), (2, 3), (1, 2));
        Assert.Equal("Recta6t_2@1,1 Recta2t@1,2", Linea(1));
        // A new drag from the last piece goes on from it, turning there.
        Arrastrar((1, 2), (2, 2));
        Assert.Equal("Recta6t_2@1,1 Curva3t@1,2 Recta1t@2,2", Linea(1));
        // Releasing on the first piece clears the whole line.
        Arrastrar((1, 1));
        Assert.Equal("", Linea(1));
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void UnaPiezaPuestaNoSeLevantaComoUnBloque()
    {
        Nivel(401);
        Arrastrar((1, 1), (1, 2), (1, 3));
        // Pressed on a laid piece and released three cells away: the line is cut there, nothing moves.
        Arrastrar((1, 2), (4, 2));
        Juego.Run("frames 40");
        Assert.Equal("Recta6t_2@1,1 Recta2t@1,2", Linea(1));
        Assert.Equal(3.95f, Juego.Obj("Recta2t(Clone)").transform.position.y);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void ReiniciarLineaBorraCadaColorAunqueSeSigaElUltimo()
    {
        Nivel(402);
        // A third colour's circle on cell 4,4.
        UnityEngine.Object.Instantiate(Escenas.tablero.prefabPiezas.First(p => p.name == "Circulo3"), Escenas.Celda(4, 4), Quaternion.identity);
        Juego.Run("frames 1");
        Arrastrar((1, 1), (2, 1));
        Arrastrar((1, 3), (2, 3));
        Arrastrar((4, 4), (3, 4));
        // The newest line goes on from its last piece.
        Arrastrar((3, 4), (2, 4));
        Assert.NotEqual("", Linea(3));
        // Each restart clears one colour, the newest first.
        Juego.Run("tap MoveLinea.doRestartLine");
        Assert.Equal("", Linea(3));
        Assert.NotEqual("", Linea(2));
        Juego.Run("tap MoveLinea.doRestartLine", "tap MoveLinea.doRestartLine");
        Assert.Equal("", Linea(2) + Linea(1));
    }

    [Fact]
    public void OtroColorUnaDiagonalOUnSaltoParanElArrastre()
    {
        Nivel(402);
        Arrastrar((1, 1), (1, 2), (1, 3), (2, 2));
        Assert.Equal("Recta6t_2@1,1 Recta2t@1,2", Linea(1));
        Assert.Equal("", Linea(2));
        Arrastrar((1, 3), (2, 2), (2, 3));
        Arrastrar((1, 3), (3, 3), (3, 4));
        Assert.Equal("", Linea(2));
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void NivelCompletoGuardaElProgresoYNextAbreElSiguiente()
    {
        // A new player with ads off opens the first level of EASY from the level list.
        Nuevo("SelLevel1", 0, 9, ("RemoveAds", 1));
        Juego.Run("tap UIManagerSelScript.Level 1");
        Assert.Equal(("Levely5_basic", 401), (Juego.Escena, ControladorJuego.nivelActual));
        Arrastrar((1, 1), (1, 2), (1, 3), (2, 3), (3, 3));
        Assert.Equal(1, ControladorJuego.numFuentes);
        Juego.Run("wait 6");
        Assert.False(Pulsable("MenuButton"));
        Assert.False(Pulsable("RestartButton"));
        Assert.Contains(Engine.log, l => l.StartsWith("sound play SonidoCompleted"));
        Assert.Equal(401, PlayerPrefs.GetInt("levelMaxP9"));
        Assert.Equal("LEVEL 1", Juego.Obj("labelLevel1").GetComponent<Text>().text);
        Assert.True(Activo("ButtonNext") && Activo("ButtonHome") && !Activo("ButtonHome1"));
        Juego.Run("tap UIManagerScript.botonNextDown");
        Assert.Equal(("Levely5_basic", 402), (Juego.Escena, ControladorJuego.nivelActual));
        Assert.NotNull(Juego.Obj("Circulo2(Clone)"));
        Assert.True(Pulsable("MenuButton"));
        // Back in the list: the first square ticked, the second open, the third locked.
        Juego.Run("tap UIManagerScript.botonMenuDown", "wait 0.3");
        SelectLevel1 sel = Juego.Get<SelectLevel1>();
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.True(sel.checkOk[0].activeSelf && !sel.candados[1].activeSelf && !sel.checkOk[1].activeSelf && sel.candados[2].activeSelf);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void ReiniciarJustoTrasLaLineaNoCompletaElNivel()
    {
        // The click runs inside its frame: the pipes it destroys fill no basin afterwards.
        Nivel(401);
        Arrastrar((1, 1), (1, 2), (1, 3), (2, 3), (3, 3));
        Juego.Run("tap SaveLoadManager.doRestartLevel", "wait 8");
        Assert.Equal(0, ControladorJuego.numFuentes);
        Assert.Equal(0, PlayerPrefs.GetInt("levelMaxP9"));
    }

    [Fact]
    public void UltimoNivelDelPackSoloHomeYConAnunciosElInterstitialVaAntes()
    {
        // Level 450 has no file, so with no basin it is complete at once.
        Nivel(450);
        Juego.Run("wait 6");
        Assert.Equal("LEVEL 50", Juego.Obj("labelLevel1").GetComponent<Text>().text);
        Assert.True(!Activo("ButtonNext") && !Activo("ButtonHome") && Activo("ButtonHome1"));
        Juego.Run("tap UIManagerScript.botonHomeDown");
        Assert.Equal(2, ControlInterstitialAppLovin.option);
        Assert.Contains("ad video Finished", Engine.log);
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Theory]
    [InlineData(1, "Levely5", 5)]
    [InlineData(6, "Levely5_6x6", 6)]
    [InlineData(8, "Levely5_7x7", 7)]
    public void NextAbreElTableroDelPack(int parte, string escena, int n)
    {
        Nivel(49 + 50 * (parte - 1), parte, ("RemoveAds", 1));
        Juego.Run("wait 6", "tap UIManagerScript.botonNextDown");
        Assert.Equal(escena, Juego.Escena);
        var celdas = Engine.SceneObjects.Where(g => g.layer == LayerMask.NameToLayer("Suelo")).Select(g => g.transform.position).ToList();
        Assert.Equal(n * n, celdas.Count);
        // Every board ends at 80; a bigger one grows toward negative x and z.
        Assert.Equal((80 - 20f * (n - 1), 80f), (celdas.Min(p => Math.Min(p.x, p.z)), celdas.Max(p => Math.Max(p.x, p.z))));
    }

    [Fact]
    public void BotonesDeSonidoMusicaReinicioTiendaYMenu()
    {
        // Level 401 is one of those that show the rotation help again.
        Nivel(401, 9, ("helpRotation", 1));
        Assert.True(Activo("helpRotate"));
        Assert.Contains("analytics LevelStart EASY_I 1", Engine.log);
        Juego.Run("tap UIManagerScript.botonSoundDown", "tap UIManagerScript.botonMusicDown");
        Assert.Equal(0, PlayerPrefs.GetInt("Soundlevel", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicaON", 1));
        Assert.True(Activo("soundOff") && Activo("musicFuera"));
        Assert.Contains("sound stop Chill", Engine.log);
        Juego.Run("tap UIManagerScript.botonSoundDown");
        Assert.Equal(1, PlayerPrefs.GetInt("Soundlevel", 0));
        Assert.False(Activo("soundOff"));

        Arrastrar((1, 1), (1, 2));
        Juego.Run("tap SaveLoadManager.doRestartLevel");
        Assert.Equal("", Linea(1));
        Assert.Single(Engine.SceneObjects, g => g.name == "Circulo1(Clone)");

        Juego.Run("tap SaveLoadManager.botonStoreDown");
        Assert.Equal(("Store", 5), (Juego.Escena, UIManagerSelScript0.callingScene));
        Nivel(401);
        Juego.Run("tap UIManagerScript.botonMenuDown", "wait 0.3");
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void PideValorarEnLosNivelesDeLaLista()
    {
        Nivel(410);
        Juego.Run("wait 2.1");
        Assert.True(Activo("cajaRate"));
        Assert.False(Pulsable("MenuButton"));
        Juego.Run("tap SaveLoadManager.doNotNow");
        Assert.False(Activo("cajaRate"));
        Assert.True(Pulsable("MenuButton"));
        // Asked once per level: entering it again shows nothing.
        Host.Start("Levely5_basic");
        Juego.Run("wait 2.1");
        Assert.False(Activo("cajaRate"));
        Nivel(411, 9, ("helpRotation", 1));
        Juego.Run("wait 2.1");
        Assert.False(Activo("cajaRate"));
        Assert.False(Activo("helpRotate"));
    }

    [Fact]
    public void ReiniciarElNivelVuelveAPonerSusPiezasUnaVez()
    {
        // Level 3 of EASY: its blocks, stones, fountain and basin are pieces (tag Pieza), not colours.
        Nivel(403);
        string Piezas() => string.Join(" ", GameObject.FindGameObjectsWithTag("Pieza").Select(g => g.name + "@" + g.transform.position));
        string antes = Piezas();
        Juego.Run("tap SaveLoadManager.doRestartLevel", "frames 1");
        Assert.Equal(antes, Piezas());
        // Level 2's two basins still count two: once both colours' paths are shown the bulb greys out.
        Nivel(402, 9, ("NumSoluciones", 2));
        Juego.Run("tap SaveLoadManager.doRestartLevel", "frames 1");
        for (int i = 0; i < 2; i++) Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.okSolution");
        Assert.False(Pulsable("SolutionButton"));
    }
}
