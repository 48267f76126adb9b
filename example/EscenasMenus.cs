// Menu scenes: Portada, Settings, SelLevel0 and SelLevel1.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Escenas
{
    /// <summary>The menus' audio manager with the sounds their code names (effect first, then the two tracks).</summary>
    static void AudioMenus()
    {
        AudioManager0 am = Host.Script<AudioManager0>();
        am.sounds = new[] { "Click", "Chill", "Musica" }.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, loop = n != "Click" }).ToArray();
    }

    /// <summary>The banner object at the bottom of a menu (shown unless RemoveAds).</summary>
    static GameObject BannerMenus() => Host.Obj("BannerManager").AddComponent<BannerHandle>().gameObject;

    static void Portada()
    {
        AudioMenus();
        Host.Script<RotateCamera5>("Main Camera");
        UIManagerPortScript ui = Host.Fill(Host.Script<UIManagerPortScript>("Canvas"));
        Host.Wire(ui.PlayButton.GetComponent<Button>(), ui, "botonPlayDown");
        Host.Wire(ui.SettingsButton.GetComponent<Button>(), ui, "botonOptionsDown");
        Host.Wire(ui.ExitButton.GetComponent<Button>(), ui, "botonExitDown");
        Host.Boton("EasyButton", ui, "doCallLevel", ui.PanelButtons.transform);
        Host.Boton("OkButton", ui, "botonCheckOkDown", ui.panelExit.transform);
        Host.Boton("CancelButton", ui, "botonCancelDown", ui.panelExit.transform);
    }

    static void Settings()
    {
        AudioMenus();
        UIManagerOptScript ui = Host.Script<UIManagerOptScript>("Canvas");
        ui.BannerManager = BannerMenus();
        Host.Fill(ui);
        ui.volumen1.onValueChanged.AddListener(ui.volumenMusicChanged);
        ui.volumen2.onValueChanged.AddListener(ui.volumenSoundChanged);
        Host.Boton("BackButton", ui, "botonBackDown", ui.transform);
        Host.Boton("StoreButton", ui, "botonStoreDown", ui.transform);
        Host.Boton("RateButton", ui, "botonRateDown", ui.transform);
    }

    static void SelLevel0()
    {
        AudioMenus();
        UIManagerSelScript0 ui = Host.Script<UIManagerSelScript0>("Canvas");
        ui.BannerManager = BannerMenus();
        Host.Fill(ui);
        // Each pack button's On Click calls botonPartDown with its pack: basic 1, hard 2, master 3,
        // genius 4, 6x6 6, maniac 8, easy 9; the padlocks sit on the locked ones.
        var packs = new[] { (ui.basicButton, 1), (ui.hardButton, 2), (ui.masterButton, 3), (ui.geniusButton, 4), (ui.bigButton, 6), (ui.maniacButton, 8), (ui.easyButton, 9) };
        foreach (var (boton, parte) in packs) Host.Wire(boton.GetComponent<Button>(), ui, "botonPartDown", parte);
        Host.Wire(ui.backButton.GetComponent<Button>(), ui, "botonMenuDown");
        GameObject[] conCandado = { ui.hardButton, ui.bigButton, ui.masterButton, ui.geniusButton, ui.maniacButton };
        GameObject[] candados = { ui.candado1, ui.candado2, ui.candado3, ui.candado4, ui.candado5 };
        for (int i = 0; i < 5; i++) candados[i].transform.parent = conCandado[i].transform;
        // The unlock panel: the same message on eleven labels (one a language), OK and Cancel.
        for (int i = 1; i <= 11; i++) ((Text)typeof(UIManagerSelScript0).GetField("textUnlock" + i).GetValue(ui)).transform.parent = ui.panelUnlock.transform;
        Host.Boton("OkButton", ui, "botonOkUnlockDown", ui.panelUnlock.transform);
        Host.Boton("CancelButton", ui, "botonCancelUnlockDown", ui.panelUnlock.transform);
        ui.panelUnlock.SetActive(false);
        // Hidden design buttons, and the design panel with the maintenance buttons.
        for (int i = 1; i <= 4; i++) Host.Boton("Design" + i, ui, "botonDesign" + i + "Down", ui.transform);
        foreach (string m in new[] { "buyOffDown", "solu0", "botonRestartDown", "botonPoolsRewarded", "botonEasyRewarded", "botonMixRewarded", "botonHardRewarded", "doAddInterval" })
            Host.Boton(m, ui, m, ui.panelDesign.transform);
        ui.textInterval.transform.parent = ui.panelDesign.transform;
        ui.panelDesign.SetActive(false);
        // The rewarded interval from the remote settings, shown on the design panel's labels.
        ObjectRemoteS rs = Host.Script<ObjectRemoteS>();
        rs.textInterval = ui.textInterval;
        rs.textInterval1 = Host.Label("textInterval1", ui.panelDesign.transform);
    }

    static void SelLevel1()
    {
        AudioMenus();
        UIManagerSelScript ui = Host.Script<UIManagerSelScript>("Canvas");
        ui.BannerManager = BannerMenus();
        Host.Fill(ui);
        Host.Boton("MenuButton", ui, "botonMenuDown", ui.transform);
        Host.Boton("TestButton", ui, "botonTestDown", ui.transform);
        Host.Boton("Test1Button", ui, "botonTest1Down", ui.transform);
        // The hidden test panel with the pack's restart and open buttons and the design choices.
        Host.Boton("RestartButton", ui, "botonRestartDown", ui.test1.transform);
        Host.Boton("OpenButton", ui, "botonOpenDown", ui.test1.transform);
        Host.Boton("DesignButton", ui, "botonDesignDown", ui.test1.transform);
        ui.test1.SetActive(false);
        Host.Wire(ui.botonDesign2.GetComponent<Button>(), ui, "botonDesignDown2");
        Host.Wire(ui.botonSolucion.GetComponent<Button>(), ui, "botonDesignSolucion");
        ui.botonDesign2.SetActive(false);
        ui.botonSolucion.SetActive(false);

        // Five pages of ten level squares, 720 apart, in the container the swipe moves.
        SwipeHandler1 sw = Host.Script<SwipeHandler1>();
        sw.paneles = Host.Obj("Paneles", ui.transform).transform;
        sw.flickType = SwipeHandler1.FlickType.MoveOne;
        sw.smoothSpeed = 10;
        SelectLevel1 sel = Host.Script<SelectLevel1>();
        sel.cuadroActivo = new GameObject[50];
        sel.candados = new GameObject[50];
        sel.checkOk = new GameObject[50];
        Transform page = null;
        for (int n = 0; n < 50; n++)
        {
            if (n % 10 == 0)
            {
                page = Host.Obj("Panel" + (n / 10 + 1), sw.paneles).transform;
                page.localPosition = new Vector3(720 * (n / 10), 0, 0);
                if (n == 0) sw.panel1 = page;
                if (n == 10) sw.panel2 = page;
            }
            Transform cuadro = Host.Obj("Cuadro" + (n + 1), page).transform;
            sel.cuadroActivo[n] = Host.Boton("CuadroActivo", ui, "Level", cuadro, n + 1);
            Host.Label("Num", sel.cuadroActivo[n].transform).text = "" + (n + 1);
            // A locked square is pressed too: Level lets it open only in design mode.
            sel.candados[n] = Host.Boton("Candado", ui, "Level", cuadro, n + 1);
            sel.checkOk[n] = Host.Obj("CheckOk", cuadro);
            sel.checkOk[n].SetActive(false);
        }
        Host.Fill(sel);
    }
}
