// The menus through the example's scenes and typed commands, and the branches
// they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenusTests
{
    /// <summary>
    /// Play taps the title's play button; Easy taps pack button 9, the EASY pack, whose levels
    /// count from 400 (square 24 becomes level 424 below).
    /// </summary>
    const string Play = "tap UIManagerPortScript.botonPlayDown", Easy = "tap UIManagerSelScript0.botonPartDown 9";

    /// <summary>
    /// Repeats one typed command n times, for buttons that count presses.
    /// </summary>
    static string[] Veces(int n, string tap) => Enumerable.Repeat(tap, n).ToArray();

    /// <summary>
    /// The eight buttons of the pack screen, seven packs and Back, which an open unlock box
    /// disables together and Cancel enables again.
    /// </summary>
    static GameObject[] Packs(UIManagerSelScript0 ui) => new[] { ui.basicButton, ui.easyButton, ui.hardButton, ui.masterButton, ui.geniusButton, ui.maniacButton, ui.bigButton, ui.backButton };

    [Fact]
    public void TitleOpensTheMenusAndTheEasyPack()
    {
        Juego.Nuevo();
        var ui = Juego.Get<UIManagerPortScript>();
        Assert.True(ui.PanelTitulo.activeSelf && ui.PanelButtons.activeSelf && ui.PanelGrupo.activeSelf);
        Assert.False(ui.PanelTitulo1.activeSelf || ui.panelExit.activeSelf);
        Juego.Run("tap UIManagerPortScript.botonOptionsDown");
        Assert.Equal("Settings", Juego.Escena);
        Juego.Run("tap UIManagerOptScript.botonBackDown", Play);
        Assert.Equal("SelLevel0", Juego.Escena);
        // doCallLevel is tapped by name on the title; with parte still at 9 it loads the EASY
        // board scene Levely5_basic.
        Juego.Run("tap UIManagerSelScript0.botonMenuDown", "tap UIManagerPortScript.doCallLevel");
        Assert.Equal(9, UIManagerSelScript0.parte);
        Assert.Equal("Levely5_basic", Juego.Escena);
    }

    [Fact]
    public void ExitDisablesButtonsCancelRestoresOkQuits()
    {
        Juego.Nuevo();
        var ui = Juego.Get<UIManagerPortScript>();
        // Play is tapped while the exit box is open: the title buttons are disabled, so the scene
        // stays on Portada.
        Juego.Run("tap UIManagerPortScript.botonExitDown", Play);
        Assert.False(ui.SettingsButton.GetComponent<Button>().interactable);
        Assert.True(ui.panelExit.activeInHierarchy);
        Assert.Equal("Portada", Juego.Escena);
        Juego.Run("tap UIManagerPortScript.botonCancelDown");
        Assert.True(ui.ExitButton.GetComponent<Button>().interactable);
        Juego.Run("tap UIManagerPortScript.botonExitDown", "tap UIManagerPortScript.botonCheckOkDown");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PacksOpenOrLockAndTheLockedOneLeadsToTheStore()
    {
        Juego.Nuevo();
        Juego.Run(Play);
        var ui = Juego.Get<UIManagerSelScript0>();
        // A player who has bought nothing gets the banner, with candado2 and candado3 both on.
        Assert.Equal(1, BannerHandle.mostrar);
        Assert.True(ui.BannerManager.activeSelf && ui.candado2.activeSelf && ui.candado3.activeSelf);
        Juego.Run(Easy);
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.Equal(9, UIManagerSelScript0.parte);
        // A bought MASTER and a finished EASY pack (levelMaxP9 450) open MASTER and 6x6.
        PlayerPrefs.SetInt("Master", 1);
        PlayerPrefs.SetInt("levelMaxP9", 450);
        // botonMenuDown loads SelLevel0 anew, so the two prefs just set are read there and ui must
        // be fetched again from the new scene.
        Juego.Run("tap UIManagerSelScript.botonMenuDown");
        ui = Juego.Get<UIManagerSelScript0>();
        Assert.False(ui.candado2.activeSelf || ui.candado3.activeSelf);
        Juego.Run("tap UIManagerSelScript0.botonPartDown 6");
        Assert.Equal(6, UIManagerSelScript0.parte);
        Juego.Run("tap UIManagerSelScript.botonMenuDown", "tap UIManagerSelScript0.botonPartDown 2");
        Assert.Equal(2, UIManagerSelScript0.parte);
        // Packs 6 and 2 opened above; pack 4 is still locked, so Ok on its unlock box leads to the
        // Store with callingScene 1.
        Juego.Run("tap UIManagerSelScript.botonMenuDown", "tap UIManagerSelScript0.botonPartDown 4", "tap UIManagerSelScript0.botonOkUnlockDown");
        Assert.Equal("Store", Juego.Escena);
        Assert.Equal(1, UIManagerSelScript0.callingScene);
    }

    [Fact]
    public void LockedPackShowsItsMessageOnEveryLabelUntilCancel()
    {
        Juego.Nuevo("SelLevel0");
        var ui = Juego.Get<UIManagerSelScript0>();
        // Pack 8, MANIAC, is locked, so the unlock box opens; the Easy tap after it does nothing
        // because the pack buttons are now disabled.
        Juego.Run("tap UIManagerSelScript0.botonPartDown 8", Easy);
        Assert.Equal("SelLevel0", Juego.Escena);
        Assert.True(ui.panelUnlock.activeSelf);
        // The labels textUnlock1 to textUnlock11 are separate numbered fields, so they are read by
        // reflection; each must hold the same message.
        for (int i = 1; i <= 11; i++)
            Assert.Equal("You need to Unlock MANIAC pack. Do you want to go to Store?", ((Text)typeof(UIManagerSelScript0).GetField("textUnlock" + i).GetValue(ui)).text);
        Assert.All(Packs(ui), b => Assert.False(b.GetComponent<Button>().interactable));
        Juego.Run("tap UIManagerSelScript0.botonCancelUnlockDown");
        Assert.False(ui.panelUnlock.activeSelf);
        Assert.All(Packs(ui), b => Assert.True(b.GetComponent<Button>().interactable));
        // With no pack chosen, Menu on this screen goes back to the title.
        Juego.Run("tap UIManagerSelScript0.botonMenuDown");
        Assert.Equal("Portada", Juego.Escena);
    }

    [Fact]
    public void DesignModeAndMaintenanceButtons()
    {
        Juego.Nuevo("SelLevel0");
        var ui = Juego.Get<UIManagerSelScript0>();
        // Two taps on Design1, then Design2, 3 and 4 in order, turn design mode on (var_design 1)
        // and show its panel.
        Juego.Run(Veces(2, "tap UIManagerSelScript0.botonDesign1Down"));
        Juego.Run("tap UIManagerSelScript0.botonDesign2Down", "tap UIManagerSelScript0.botonDesign3Down", "tap UIManagerSelScript0.botonDesign4Down");
        Assert.Equal(1, UIManagerSelScript0.var_design);
        Assert.True(ui.panelDesign.activeSelf);
        // The four maintenance taps leave the interval at 2, easyRewarded at 2, four solutions
        // saved and levelMaxP9 back at 400, so no EASY level counts as done.
        Juego.Run("tap UIManagerSelScript0.doAddInterval", "tap UIManagerSelScript0.botonEasyRewarded", "tap UIManagerSelScript0.buyOffDown", "tap UIManagerSelScript0.botonRestartDown");
        Assert.Equal(" 2", ui.textInterval.text);
        Assert.Equal(2, PlayerPrefs.GetInt("easyRewarded"));
        Assert.Equal(4, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.Equal(400, PlayerPrefs.GetInt("levelMaxP9"));
        // solu0 empties the saved solutions, and Design4 pressed in design mode turns it off
        // again.
        Juego.Run("tap UIManagerSelScript0.solu0", "tap UIManagerSelScript0.botonDesign4Down");
        Assert.Equal(0, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.Equal(0, UIManagerSelScript0.var_design);
        Assert.False(ui.panelDesign.activeSelf);
    }

    [Fact]
    public void DesignSequenceOutOfOrderStaysShutAndDesignOpensAnyLevel()
    {
        Juego.Nuevo("SelLevel0");
        var ui = Juego.Get<UIManagerSelScript0>();
        string[] orden = { "tap UIManagerSelScript0.botonDesign2Down", "tap UIManagerSelScript0.botonDesign3Down", "tap UIManagerSelScript0.botonDesign4Down" };
        // A third tap on 1 starts the sequence again.
        Juego.Run(Veces(3, "tap UIManagerSelScript0.botonDesign1Down"));
        // After three taps on 1 the sequence 2, 3, 4 opens nothing; one more tap on 1 then lets
        // the same sequence through.
        Juego.Run(orden);
        Assert.Equal(0, UIManagerSelScript0.var_design);
        Juego.Run("tap UIManagerSelScript0.botonDesign1Down");
        Juego.Run(orden);
        Assert.True(ui.panelDesign.activeSelf);
        // In design mode a locked pack opens, with the design buttons, and any level opens in the editor.
        Juego.Run("tap UIManagerSelScript0.botonPartDown 3");
        var sel = Juego.Get<UIManagerSelScript>();
        Assert.True(sel.botonDesign2.activeSelf && sel.botonSolucion.activeSelf);
        Juego.Run("tap UIManagerSelScript.botonDesignDown2", "tap UIManagerSelScript.Level 30");
        Assert.Equal(130, ControladorJuego.nivelActual);
        Assert.Equal("Levely5z", Juego.Escena);
    }

    [Fact]
    public void LevelSquaresOpenUpToLevelMaxAndTickBelowIt()
    {
        Juego.Nuevo();
        // levelMaxP9 403 means three EASY levels done: squares 0 to 2 (levels 401 to 403) are open
        // and ticked, square 3 (level 404) is open without a tick, squares 4 to 49 stay locked.
        PlayerPrefs.SetInt("levelMaxP9", 403);
        Juego.Run(Play, Easy);
        var sel = Juego.Get<SelectLevel1>();
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(i <= 3, sel.cuadroActivo[i].activeSelf);
            Assert.Equal(i > 3, sel.candados[i].activeSelf);
            Assert.Equal(i < 3, sel.checkOk[i].activeSelf);
        }
    }

    [Fact]
    public void ChoosingALevelSavesThePageAndOpensItsBoard()
    {
        Juego.Nuevo();
        // With levelMaxP9 423 the selector opens on page 3, and Menu saves that page in panelP9
        // for the next visit.
        PlayerPrefs.SetInt("levelMaxP9", 423);
        Juego.Run(Play, Easy);
        Assert.Equal(3, UIManagerSelScript.ventana);
        Juego.Run("tap UIManagerSelScript.botonMenuDown");
        Assert.Equal(3, PlayerPrefs.GetInt("panelP9"));
        // Square 24 of EASY is level 400 + 24 = 424.
        Juego.Run(Easy, "tap UIManagerSelScript.Level 24");
        Assert.Equal(424, ControladorJuego.nivelActual);
        Assert.Equal("Levely5_basic", Juego.Escena);
    }

    [Fact]
    public void FirstAndLastPacksCountTheirLevelsFromTheirStart()
    {
        Juego.Nuevo();
        // levelMaxP1 1 opens squares 1 and 2 of pack 1 only: Level 3 is refused and the scene
        // stays, while Level 2 loads level 2, as pack 1 counts from 0.
        PlayerPrefs.SetInt("levelMaxP1", 1);
        Juego.Run(Play, "tap UIManagerSelScript0.botonPartDown 1", "tap UIManagerSelScript.Level 3");
        Assert.Equal("SelLevel1", Juego.Escena);
        var sel = Juego.Get<SelectLevel1>();
        Assert.True(!sel.candados[1].activeSelf && sel.candados[2].activeSelf);
        Juego.Run("tap UIManagerSelScript.Level 2");
        Assert.Equal((2, "Levely5_basic"), (ControladorJuego.nivelActual, Juego.Escena));
        // Pack 10, which no pack button opens yet.
        PlayerPrefs.SetInt("levelMaxP10", 451);
        // No button sets parte 10, so it is set directly and the selector scene is loaded by hand;
        // one frame runs before its squares are read.
        UIManagerSelScript0.parte = 10;
        UnityEngine.SceneManagement.SceneManager.LoadScene("SelLevel1");
        Juego.Run("frames 1");
        Assert.False(Juego.Get<SelectLevel1>().candados[1].activeSelf);
        Juego.Run("tap UIManagerSelScript.Level 2");
        // levelMaxP10 451 opens square 2, and pack 10 counts from 450: 450 + 2 = 452.
        Assert.Equal(452, ControladorJuego.nivelActual);
    }

    [Fact]
    public void LevelPastLevelMaxPlusOneStaysShut()
    {
        Juego.Nuevo();
        PlayerPrefs.SetInt("Maniac", 1);
        // Maniac is bought but no level is done: Level 2 stays shut, Level 1 loads 351, the first
        // level of pack 8, in its 7x7 board scene.
        Juego.Run(Play, "tap UIManagerSelScript0.botonPartDown 8", "tap UIManagerSelScript.Level 2");
        Assert.Equal("SelLevel1", Juego.Escena);
        Juego.Run("tap UIManagerSelScript.Level 1");
        Assert.Equal(351, ControladorJuego.nivelActual);
        Assert.Equal("Levely5_7x7", Juego.Escena);
    }

    [Fact]
    public void TestPanelOpensThePackAndASecondRunRemembersIt()
    {
        Juego.Nuevo();
        Juego.Run(Play, Easy, "tap UIManagerSelScript.botonTestDown");
        var ui = Juego.Get<UIManagerSelScript>();
        Juego.Run(Veces(3, "tap UIManagerSelScript.botonTest1Down"));
        Juego.Run(Veces(5, "tap UIManagerSelScript.botonTestDown"));
        Assert.False(ui.test1.activeSelf);
        // Open marks the pack and quit ends the run; Host.Start begins a second run whose checks
        // read what the first one saved: every EASY square open and candado2 off.
        Juego.Run("tap UIManagerSelScript.botonTestDown", "tap UIManagerSelScript.botonOpenDown", "quit");
        Host.Start();
        Juego.Run(Play, Easy);
        Assert.All(Juego.Get<SelectLevel1>().cuadroActivo, c => Assert.True(c.activeSelf));
        Juego.Run("tap UIManagerSelScript.botonMenuDown");
        Assert.False(Juego.Get<UIManagerSelScript0>().candado2.activeSelf);
    }
}
