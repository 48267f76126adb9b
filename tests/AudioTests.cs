// Sounds and volumes, camera turns and page swipes through the
// example's scenes and typed commands, and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every fact begins from Juego.Nuevo, Nivel or Lista, which set the static fields and prefs the
/// scenes read before starting one, since statics keep their values from one fact to the next.
/// </summary>
public class AudioTests
{
    /// <summary>A new player on a level of the EASY pack, with prefs set before the board starts.</summary>
    static void Nivel(int nivel, params (string k, float v)[] prefs) => Nivel("Levely5_basic", 9, nivel, prefs);

    /// <summary>The same on a level of a pack in a board scene (Levely5: packs 1-5 after Next).</summary>
    static void Nivel(string escena, int parte, int nivel, params (string k, float v)[] prefs)
    {
        // Each call points GAME_DATA_DIR at a folder under the temp path with a fresh GUID in its
        // name, and only then reloads PlayerPrefs, so the reload happens with the new folder
        // already named.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "tuberias-test-" + Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        // RemoveAds and the float prefs are written before Host.Start so they are in place when
        // the scene starts; each pair is stored with SetFloat, e.g. ("Conf_music", 0.7f).
        PlayerPrefs.SetInt("RemoveAds", 1);
        foreach (var (k, v) in prefs) PlayerPrefs.SetFloat(k, v);
        // These statics outlive any scene, so they are reset here: the pack part, all three design
        // and solution switches to 0, the store flag, the level, and the block-moving and turn
        // flags.
        UIManagerSelScript0.parte = parte;
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = 0;
        SaveLoadManager.accesoStore = 0;
        ControladorJuego.nivelActual = nivel;
        MoveBloque.MoviendoBloque = UIManagerScript.giroDerecha = UIManagerScript.giroIzda = false;
        Engine.output = null;
        // The scene starts last, after every static and pref above is set.
        Host.Start(escena);
    }

    /// <summary>
    /// Picks the first scene object whose name ends in an underscore and the sound's name, so
    /// "Sound_3_MusicaLevel" is found by "MusicaLevel" but not by "Musica"; First throws if there
    /// is none.
    /// </summary>
    static AudioSource Fuente(string sonido) => Engine.SceneObjects.First(g => g.name.EndsWith("_" + sonido)).GetComponent<AudioSource>();
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as off.
    /// </summary>
    static bool Activo(string n) => Juego.Obj(n).activeInHierarchy;
    /// <summary>The log since the last load of a scene.</summary>
    static string[] DesdeEscena() => Engine.log.Skip(Engine.log.FindLastIndex(l => l.StartsWith("scene "))).ToArray();
    /// <summary>Where the camera's top points on the board, in degrees about the upright axis.</summary>
    static float Vista() { Vector3 u = Camera.main.transform.rotation * new Vector3(0, 1, 0); return (float)(Math.Atan2(u.x, u.z) * 180 / Math.PI + 360) % 360; }

    [Fact]
    public void PortadaPlaysChillAndMusicaSeedingVolumesOnce()
    {
        Juego.Nuevo();
        // Both menu sounds play at the seeded 0.30, and 0.3 is stored as Conf_sound.
        Assert.Contains("sound play Chill volume 0.30", Engine.log);
        Assert.Contains("sound play Musica volume 0.30", Engine.log);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Conf_sound"));
        Assert.Equal(60, Application.targetFrameRate);
        // A later run keeps the saved volumes: the seed is only for the first sound ever.
        PlayerPrefs.SetFloat("Conf_music", 0.8f);
        // Chill comes back at 0.80 after only Conf_music changed, so Chill follows the music
        // volume, not Conf_sound.
        Host.Start();
        Assert.Contains("sound play Chill volume 0.80", Engine.log);
    }

    [Fact]
    public void OneMenuManagerSurvivesLoadsAndGoesOnEnteringABoard()
    {
        Juego.Nuevo();
        AudioManager0 am = AudioManager0.instance;
        // Options and back reloads Portada; the same AudioManager0 is found, only one exists, and
        // Chill was played just once, so coming back neither adds a manager nor restarts the
        // music.
        Juego.Run("tap UIManagerPortScript.botonOptionsDown", "tap UIManagerOptScript.botonBackDown");
        Assert.Equal("Portada", Juego.Escena);
        Assert.Same(am, Juego.Get<AudioManager0>());
        Assert.Single(Engine.SceneObjects, g => g.GetComponent<AudioManager0>() != null);
        Assert.Single(Engine.log, l => l.StartsWith("sound play Chill"));
        // Set before doCallLevel so the board opens on level 401.
        ControladorJuego.nivelActual = 401;
        Juego.Run("tap UIManagerPortScript.doCallLevel");
        Assert.Equal("Levely5_basic", Juego.Escena);
        Assert.Contains("sound stop Chill", Engine.log);
        // Compared with == rather than Assert.Null, so an instance that UnityEngine.Object
        // equality reports as destroyed also passes.
        Assert.True(AudioManager0.instance == null);
        // No Sound_*_Musica object stays behind on the board either.
        Assert.DoesNotContain(Engine.SceneObjects, g => g.name.StartsWith("Sound_") && g.name.EndsWith("_Musica"));
    }

    [Fact]
    public void SettingsSlidersStartFromPrefsAndMusicFollowsOnNextUpdate()
    {
        Juego.Nuevo();
        Juego.Run("tap UIManagerPortScript.botonOptionsDown");
        var ui = Juego.Get<UIManagerOptScript>();
        // Both sliders open at the seeded 0.3.
        Assert.Equal(0.3f, ui.volumen1.value);
        Assert.Equal(0.3f, ui.volumen2.value);
        // Setting the value is followed by an explicit Invoke of onValueChanged, which stores
        // Conf_music at once.
        ui.volumen1.value = 0.8f;
        ui.volumen1.onValueChanged.Invoke();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("Conf_music"));
        // The Musica source keeps 0.3 until a frame runs; after Engine.Frame both Musica and Chill
        // are at 0.8, so the music volume is applied on the next update.
        Assert.Equal(0.3f, Fuente("Musica").volume);
        Engine.Frame();
        Assert.Equal(0.8f, Fuente("Musica").volume);
        Assert.Equal(0.8f, Fuente("Chill").volume);
        // The sound slider, unlike the music one, reaches the Click source without a frame, and
        // the back tap then plays Click at 0.50.
        Juego.Run("slider UIManagerOptScript.volumen2 0.5");
        Assert.Equal(0.5f, Fuente("Click").volume);
        Juego.Run("tap UIManagerOptScript.botonBackDown");
        Assert.Contains("sound play Click volume 0.50", Engine.log);
    }

    [Fact]
    public void BoardSoundsUseTheSavedVolumes()
    {
        // Sound 0.5 and music 0.7 differ so each play line shows which of the two volumes it used.
        Nivel(401, ("Conf_sound", 0.5f), ("Conf_music", 0.7f));
        // Three seconds so the level music has begun; the next fact shows it has not at 0.5 s.
        Juego.Run("wait 3");
        Assert.Contains("sound play Chill volume 0.70", Engine.log);
        Assert.Contains("sound play MusicaLevel volume 0.70", Engine.log);
        Juego.Run("tap UIManagerScript.botonSoundDown");
        Assert.Contains("sound play Click volume 0.50", Engine.log);
        // SonidoCompleted plays at 0.70, the music volume, while the button's Click uses 0.50;
        // checking Last shows nothing was logged after this play line.
        AudioManager.instance.PlaySound("SonidoCompleted");
        Assert.Equal("sound play SonidoCompleted volume 0.70", Engine.log.Last());
    }

    [Fact]
    public void MusicStartsAfterThreeSecondsAndSoundOnBringsBackAFullFountain()
    {
        Nivel(401);
        // At half a second the level music has not started.
        Juego.Run("wait 0.5");
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("sound play MusicaLevel"));
        // Sound off, then music off; music off logs a stop of MusicaLevel.
        Juego.Run("wait 3", "tap UIManagerScript.botonSoundDown", "tap UIManagerScript.botonMusicDown");
        Assert.Contains(Engine.log, l => l.StartsWith("sound play MusicaLevel"));
        Assert.Contains("sound stop MusicaLevel", Engine.log);
        // Sound back on restarts the fountain sound only while a fountain is full.
        ControladorJuego.numFuentes = 1;
        Engine.log.Clear();
        Juego.Run("tap UIManagerScript.botonSoundDown", "tap UIManagerScript.botonMusicDown");
        // Split(' ')[2] takes the name from "sound play X volume V"; the order is the sound
        // button's Click, Chill, the fountain sound because numFuentes is 1, then the music
        // button's Click and MusicaLevel.
        Assert.Equal(new[] { "Click", "Chill", "SonidoFuente", "Click", "MusicaLevel" }, Engine.log.Where(l => l.StartsWith("sound play")).Select(l => l.Split(' ')[2]));
        // With music back on, musicFuera is hidden and MusicaON is saved as 1.
        Assert.False(Activo("musicFuera"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicaON"));
    }

    [Fact]
    public void SoundOffSurvivesASceneChange()
    {
        Nivel(401);
        // Sound off, then the menu, with half a second for SelLevel1 to load.
        Juego.Run("tap UIManagerScript.botonSoundDown", "tap UIManagerScript.botonMenuDown", "wait 0.5");
        Assert.Equal("SelLevel1", Juego.Escena);
        // Four seconds passes the three-second music delay.
        Juego.Run("tap UIManagerSelScript.Level 1", "wait 4");
        Assert.Equal("Levely5_basic", Juego.Escena);
        // DesdeEscena keeps the check to lines after the board loaded, so the Chill played earlier
        // does not count; with sound off Chill stays silent yet the level music plays, and
        // soundOff is shown.
        Assert.DoesNotContain(DesdeEscena(), l => l.StartsWith("sound play Chill"));
        Assert.Contains(DesdeEscena(), l => l.StartsWith("sound play MusicaLevel"));
        Assert.True(Activo("soundOff"));
    }

    [Fact]
    public void BoardManagerLastsAcrossBoardsAndGoesInSelLevel1()
    {
        Nivel(401);
        AudioManager am = AudioManager.instance;
        // Loading the same board again keeps the same AudioManager, only one of it and one
        // Sound_3_MusicaLevel, so no second music source is made.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Levely5_basic");
        Engine.Frame();
        Assert.Same(am, AudioManager.instance);
        Assert.Single(Engine.SceneObjects, g => g.GetComponent<AudioManager>() != null);
        Assert.Single(Engine.SceneObjects, g => g.name == "Sound_3_MusicaLevel");
        // On SelLevel1 the board manager and its music object are gone while an AudioManager0
        // exists.
        Juego.Run("tap UIManagerScript.botonMenuDown", "wait 0.5");
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.True(AudioManager.instance == null);
        Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "Sound_3_MusicaLevel");
        Assert.NotNull(Juego.Get<AudioManager0>());
    }

    [Fact]
    public void RotateButtonsTurnTheViewInQuarterTurns()
    {
        // Scene Levely5, part 1, level 2.
        Nivel("Levely5", 1, 2);
        Juego.Run("wait 1");
        // Angles below are measured from this starting view.
        float inicio = Vista();
        float[] vistas = new float[3];
        string[] giros = { "RotacionDerecha", "RotacionDerecha", "RotacionIzquierda" };
        for (int i = 0; i < 3; i++)
        {
            // Three seconds lets each quarter turn finish, and both turn flags are down
            // afterwards.
            Juego.Run("tap UIManagerScript." + giros[i], "wait 3");
            // Normalised like Vista: a right turn reads -90 + 360 = 270.
            vistas[i] = (Vista() - inicio + 360) % 360;
            Assert.False(UIManagerScript.giroDerecha || UIManagerScript.giroIzda);
        }
        // Right, right, left gives 270, 180, 270; rounding alone would pass 179.5, so the half
        // turn is also held to within 0.2 degrees.
        Assert.Equal(new[] { 270f, 180f, 270f }, vistas.Select(v => (float)Math.Round(v)));
        Assert.InRange(vistas[1], 179.8f, 180.2f);
    }

    [Fact]
    public void FlickFromTheAreaBesideTheBoardTurnsTheView()
    {
        Nivel("Levely5", 1, 2);
        Juego.Run("wait 1");
        float inicio = Vista();
        // EsferaCamera is the pivot whose y angle the flicks change.
        Transform esfera = Juego.Obj("EsferaCamera").transform;
        // On the board itself, and while a block moves, a flick does nothing.
        Juego.Run("touch began 200 640", "touch moved 500 640", "touch ended 560 640", "wait 1");
        MoveBloque.MoviendoBloque = true;
        Juego.Run("touch began 200 150", "touch moved 500 150", "touch ended 560 150", "wait 1");
        Assert.Equal(0f, esfera.eulerAngles.y, 1);
        MoveBloque.MoviendoBloque = false;
        // The same left-to-right flick with no block moving turns the pivot to 90 and sets girado.
        Juego.Run("touch began 200 150", "touch moved 500 150", "touch ended 560 150", "wait 1");
        Assert.Equal(90f, esfera.eulerAngles.y, 1);
        Assert.True(SwipeHandler2.girado);
        // Buttons still turn the camera about the turned pivot.
        Juego.Run("tap UIManagerScript.RotacionIzquierda", "wait 3");
        Assert.Equal(180f, (Vista() - inicio + 360) % 360, 0);
        // A right-to-left flick turns it back to 0.
        Juego.Run("touch began 500 150", "touch moved 200 150", "touch ended 100 150", "wait 1");
        Assert.Equal(0f, esfera.eulerAngles.y, 1);
        // A drag held still before the release, or canceled, makes no flick: the view settles back.
        foreach (TouchPhase[] fin in new[] { new[] { TouchPhase.Stationary, TouchPhase.Ended }, new[] { TouchPhase.Canceled } })
        {
            Juego.Run("touch began 200 150", "touch moved 300 150");
            // Each phase is added with Engine.AddTouch and gets its own frame, so the Stationary
            // touch is seen before the release.
            foreach (TouchPhase p in fin) { Engine.AddTouch(p, new Vector2(300, 150)); Engine.Frame(); }
            Juego.Run("wait 1");
            Assert.Equal(0f, esfera.eulerAngles.y, 1);
        }
    }

    /// <summary>The level list of the EASY pack with its progress saved.</summary>
    static Transform Lista(int levelMax)
    {
        // A fresh Portada first, then levelMaxP9 and parte 9 are set before SelLevel1 is loaded,
        // and one frame lets the list start.
        Juego.Nuevo("Portada");
        PlayerPrefs.SetInt("levelMaxP9", levelMax);
        UIManagerSelScript0.parte = 9;
        UnityEngine.SceneManagement.SceneManager.LoadScene("SelLevel1");
        Engine.Frame();
        return Juego.Obj("Paneles").transform;
    }

    /// <summary>
    /// izquierda true drags right to left from x 600 to 100, false left to right from 100 to 600,
    /// both at y 640, then waits a second.
    /// </summary>
    static void Flick(bool izquierda) => Juego.Run(izquierda ? "touch began 600 640" : "touch began 100 640",
        izquierda ? "touch moved 300 640" : "touch moved 400 640", izquierda ? "touch ended 100 640" : "touch ended 600 640", "wait 1");

    [Fact]
    public void FlickMovesTheLevelListOnePageAndMenuRemembersIt()
    {
        // Progress 400 opens page 1; one page is 720 wide, so page 2 puts Paneles at -720.
        Transform paneles = Lista(400);
        Assert.Equal(1, UIManagerSelScript.ventana);
        Flick(true);
        Assert.Equal(2, UIManagerSelScript.ventana);
        Assert.Equal(-720f, paneles.position.x, 0);
        Flick(false);
        // Two flicks right from page 2 stop at page 1, at x 0.
        Flick(false);
        Assert.Equal(1, UIManagerSelScript.ventana);
        Assert.Equal(0f, paneles.position.x, 0);
        Flick(true);
        // Leaving by the menu after moving to page 2 saves panelP9 as 2.
        Juego.Run("tap UIManagerSelScript.botonMenuDown");
        Assert.Equal(2, PlayerPrefs.GetInt("panelP9"));
    }

    [Fact]
    public void ListOpensOnTheProgressPageAndStopsAtTheLast()
    {
        // Progress 445 opens page 5, at -(5 - 1) * 720 = -2880.
        Transform paneles = Lista(445);
        Assert.Equal(5, UIManagerSelScript.ventana);
        Assert.Equal(-2880f, paneles.position.x, 0);
        // A further left flick stays on page 5, while a right one goes to page 4.
        Flick(true);
        Assert.Equal(5, UIManagerSelScript.ventana);
        Assert.Equal(-2880f, paneles.position.x, 0);
        Flick(false);
        Assert.Equal(4, UIManagerSelScript.ventana);
    }
}
