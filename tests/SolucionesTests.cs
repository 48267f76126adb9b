/*
 * Drives the solution bulb, the buy box, the rewarded video and the hint mover on an EASY board
 * level. Nivel gives every test a new player: it points GAME_DATA_DIR at a new directory, reloads
 * PlayerPrefs, resets the static fields that outlive a scene, sets how the next video ends and
 * starts the host on Levely5_basic, returning that board's SaveLoadManager. Tests then act through
 * typed taps and mouse drags, and read the board back through Pista and the shown objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SolucionesTests
{
    /// <summary>A new player on a board level of the EASY pack, with that many solutions saved.</summary>
    static SaveLoadManager Nivel(int nivel, int soluciones, bool video = true)
    {
        // A new GUID on every call, so no test sees solutions or levels saved by an earlier one.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "tuberias-test-" + Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        PlayerPrefs.SetInt("NumSoluciones", soluciones);
        UIManagerSelScript0.parte = 9;
        // Static fields keep their values between tests in one process, so design and solution
        // modes are cleared by hand.
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = 0;
        SaveLoadManager.accesoStore = 0;
        ControladorJuego.nivelActual = nivel;
        InicializarInterstAppLovin.estadoRewarded = 0;
        // Whether a video is ready, and how the next one shown will end.
        Advertisement.ready = video;
        Advertisement.nextResult = ShowResult.Finished;
        Engine.output = null;
        Host.Start("Levely5_basic");
        return Escenas.tablero.slm;
    }

    static void Arrastrar(params (int c, int f)[] celdas)
    {
        // Turns a column and row into whole screen pixels through the main camera, in the form the
        // mouse commands take.
        string En((int c, int f) x) { Vector3 p = Camera.main.WorldToScreenPoint(Escenas.Celda(x.c, x.f, 4)); return $"{p.x:0} {p.y:0}"; }
        // Press on the first cell, move through each later one, release on the last; an empty list
        // throws on celdas[0].
        Juego.Run("mouse down " + En(celdas[0]));
        foreach (var x in celdas.Skip(1)) Juego.Run("mouse move " + En(x));
        Juego.Run("mouse up " + En(celdas.Last()));
    }

    /// <summary>The solution pieces shown for a colour, as "name@column,row".</summary>
    static string Pista(int color) => string.Join(" ", Engine.SceneObjects
        .Where(g => g.tag == "color" + color && (g.name.StartsWith("Circulo3c") || g.name.StartsWith("Rectac") || g.name.StartsWith("Curvac")))
        .Select(g => g.name.Replace("(Clone)", "") + "@" + g.transform.position.x / 20 + "," + g.transform.position.z / 20));

    static bool Activo(string n) => Juego.Obj(n).activeInHierarchy;
    static bool Pulsable(string n) => Juego.Obj(n).GetComponent<Button>().interactable;

    [Fact]
    public void DosSolucionesBombillaOkOtraVezYLuegoNingunaQueda()
    {
        SaveLoadManager s = Nivel(402, 2);
        Juego.Run("tap SaveLoadManager.showSolution");
        Assert.True(Activo("cajaSolution") && Activo("OkSolution") && Activo("CancelSolution"));
        // With two saved, Ok spends one (2 to 1) and lays out colour 1's path, cells 1,1 and 2,1
        // taken from positions divided by 20.
        Juego.Run("tap SaveLoadManager.okSolution");
        Assert.False(Activo("cajaSolution"));
        Assert.Equal("1", s.textNumS.text);
        Assert.Equal("1", s.textNumSombra.text);
        Assert.Equal(1, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.Equal("Circulo3c1@1,1 Rectac1@2,1", Pista(1));
        Assert.Equal("", Pista(2));
        Assert.True(Pulsable("SolutionButton"));

        // The second Ok spends the last one and shows colour 2's path.
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.okSolution");
        Assert.Equal("0", s.textNumS.text);
        Assert.Equal("Circulo3c2@1,3 Curvac2@2,3 Curvac2@2,2", Pista(2));
        // Every colour has been shown: the bulb greys out.
        Assert.False(Pulsable("SolutionButton"));

        // After a restart the count is still 0, so the bulb opens the no-more box instead.
        Juego.Run("tap SaveLoadManager.doRestartLevel", "tap SaveLoadManager.showSolution");
        Assert.True(Activo("cajaNoMore"));
        Assert.False(Activo("cajaSolution"));
    }

    [Fact]
    public void UnColorYaPuestoMuestraElCaminoDelOtro()
    {
        Nivel(402, 2);
        // Colour 1 is drawn by hand from 1,1 to 3,1, so the one solution spent goes to colour 2.
        Arrastrar((1, 1), (2, 1), (3, 1));
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.okSolution");
        Assert.Equal("", Pista(1));
        Assert.Equal("Circulo3c2@1,3 Curvac2@2,3 Curvac2@2,2", Pista(2));
    }

    [Fact]
    public void CancelarCierraLaCajaSinGastarNinguna()
    {
        SaveLoadManager s = Nivel(402, 2);
        // Cancel leaves the count at 2, shows no path and lets the pieces move again.
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.cancelSolution");
        Assert.False(Activo("cajaSolution"));
        Assert.True(ControladorJuego.piezasMovibles);
        Assert.Equal("2", s.textNumS.text);
        Assert.Equal("", Pista(1));
    }

    [Fact]
    public void SinSolucionesOkBuyDaCuatroYCancelBuyCierra()
    {
        SaveLoadManager s = Nivel(402, 0);
        // With none left the bulb opens the buy box; Cancel closes it with nothing changed, Ok
        // adds four, after which the bulb opens the solution box.
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.cancelBuy");
        Assert.False(Activo("cajaNoMore"));
        Assert.True(ControladorJuego.piezasMovibles);
        Assert.Equal("0", s.textNumS.text);
        Juego.Run("tap SaveLoadManager.showSolution", "tap SaveLoadManager.okBuy");
        Assert.False(Activo("cajaNoMore"));
        Assert.Equal("4", s.textNumS.text);
        Assert.Equal(4, PlayerPrefs.GetInt("NumSoluciones"));
        Juego.Run("tap SaveLoadManager.showSolution");
        Assert.True(Activo("cajaSolution"));
    }

    [Fact]
    public void UnVideoTerminadoDaUnaSolucion()
    {
        SaveLoadManager s = Nivel(402, 0);
        Juego.Run("wait 4", "tap SaveLoadManager.showSolution");
        Assert.True(Activo("RewardedButton") && Pulsable("RewardedButton"));
        int antes = Engine.log.Count;
        // A finished video stops both tracks, adds one solution with the buy sound, logs Finished,
        // resumes the music and logs Showed; level=2 is 402 minus EASY's 400.
        Juego.Run("tap UnityAdsExample.ShowRewardedAd");
        var log = Engine.log.Skip(antes).ToList();
        Assert.False(Activo("cajaNoMore"));
        Assert.Equal(new[] { "sound stop Chill", "sound stop MusicaLevel", "ad rewardedVideo Finished", "sound play SonidoBuy volume 0.00",
            "analytics AdsUnity pack=EASY_I level=2 process=Finished", "sound play Chill volume 0.00", "sound play MusicaLevel volume 0.00",
            "analytics AdsUnity pack=EASY_I level=2 process=Showed" }, log);
        Assert.Equal(1, SaveLoadManager.numSoluciones);
        Assert.Equal(1, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.Equal("1", s.textNumS.text);
        Assert.Equal("1", s.textNumSombra.text);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void UnVideoSaltadoOFallidoNoDaNinguna(ShowResult r)
    {
        SaveLoadManager s = Nivel(402, 0);
        Advertisement.nextResult = r;
        // Skipped or failed videos are logged with their result but add nothing and play no buy
        // sound.
        Juego.Run("tap UnityAdsExample.ShowRewardedAd");
        Assert.Contains("analytics AdsUnity pack=EASY_I level=2 process=" + r, Engine.log);
        Assert.Equal("0", s.textNumS.text);
        Assert.Equal(0, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("sound play SonidoBuy"));
    }

    [Fact]
    public void ElBotonDelVideoSoloSinSolucionesYActivoCuandoHayVideo()
    {
        // Nivel runs three times here, each a new player: the video button hides while solutions
        // remain, shows disabled with no video ready (estadoRewarded 0), and is enabled once one
        // is ready (estadoRewarded 1).
        Nivel(402, 2);
        Assert.False(Activo("RewardedButton"));
        Nivel(402, 0, video: false);
        Assert.True(Activo("RewardedButton"));
        Assert.False(Pulsable("RewardedButton"));
        Assert.Equal(0, InicializarInterstAppLovin.estadoRewarded);
        Nivel(402, 0);
        Assert.Equal(1, InicializarInterstAppLovin.estadoRewarded);
        Assert.True(Pulsable("RewardedButton"));
    }

    [Fact]
    public void LaPistaLlevaUnaPiezaMalPuestaASuSitio()
    {
        // Level 405 has no files: the board and its solution are the test's.
        Nivel(405, 2);
        // Places a new piece tagged Pieza at a board cell.
        Transform P(string n, int c, int f) { var g = new GameObject(n) { tag = "Pieza" }; g.transform.position = Escenas.Celda(c, f); return g.transform; }
        // Two pieces out of place, listed on the board in another order than in the solution; one in place; a side brick, fixed in the solution.
        Transform b = P("Curva1t", 0, 0), a = P("Recta1t", 4, 4), c = P("Recta2t", 2, 2), l = P("LadrilloLat", 0, 4);
        Save so = new Save();
        foreach (var (n, x, z, f) in new[] { ("Recta1t", 1, 1, "N"), ("Curva1t", 3, 3, "N"), ("LadrilloLat", 0, 4, "Y"), ("Recta2t", 2, 2, "N") })
        {
            // The solution stores cells times 20 on x and z, with height 0; fijo Y marks the side
            // brick as fixed.
            so.pieza.Add(n); so.positionx.Add(x * 20); so.positiony.Add(0); so.positionz.Add(z * 20); so.fijo.Add(f);
        }
        Juego.Get<ControladorHints>().save = so;
        // Curva1t, first on the board, goes from 0,0 to its place 3,3, while Recta1t stays at 4,4
        // though its place is 1,1.
        Juego.Run("tap ControladorHints.ControlHint", "wait 8");
        // Only the first misplaced piece on the board's list is taken to its solution place.
        Assert.Equal("Recta1t@4,4 Curva1t@3,3 Recta2t@2,2 LadrilloLat@0,4", string.Join(" ", new[] { a, b, c, l }.Select(t => t.name + "@" + t.position.x / 20 + "," + t.position.z / 20)));
    }
}
