/*
 * Drives the store scene and the ads around the levels. Tienda clears Purchaser's private static
 * billing controller by reflection, sets whether billing is available, opens the store from
 * Settings or through given taps, and runs a frame before restoring availability, so only that
 * first start sees the setting. Nivel puts a new player straight into a board scene with the
 * interstitial flags cleared. Tests read results from PlayerPrefs, the scene objects and the lines
 * in Engine.log.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    /// <summary>A new player opens the store from Settings (callingScene 0); billing starts afresh.</summary>
    static Purchaser Tienda(bool billing = true, string desde = "Settings", params string[] pasos)
    {
        // Both fields are static and would keep the last test's controller, so billing would not
        // start again.
        foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityPurchasing.available = billing;
        UIManagerStoreScript.changed = false;
        Juego.Nuevo(desde);
        Juego.Run(pasos.Length > 0 ? pasos : new[] { "tap UIManagerOptScript.botonStoreDown" });
        Juego.Run("frames 1");
        UnityPurchasing.available = true;
        return Juego.Get<Purchaser>();
    }

    static bool Log(string line) => Engine.log.Contains(line);

    [Fact]
    public void StoreShowsPricesBuyIsRefusedNothingUnlocksBackToSettings()
    {
        Purchaser p = Tienda();
        Assert.True(Log("billing ready"));
        Assert.Equal("0,99 €", p.priceText1.text);
        Assert.Equal("0,99 €", p.priceText6.text);
        Assert.False(p.cajaErrorIAP.activeInHierarchy);
        Juego.Run("tap Purchaser.BuyNonConsumable1", "tap Purchaser.BuyConsumable1", "tap Purchaser.RestorePurchases");
        // With no paid purchase queued, each buy only logs an unpaid attempt.
        Assert.True(Log("billing purchase com.zaltarix.flowfountain.removeads unpaid"));
        Assert.True(Log("billing purchase com.zaltarix.flowfountain.extrahints unpaid"));
        Assert.False(Log("billing restore"));
        // Only the scene's buttons are pressed: no button calls these, the test panel is hidden.
        Juego.Run("tap Purchaser.doActiveAll", "tap Purchaser.ProcessPurchase x", "tap Purchaser.testBuyNonConsumable2");
        Assert.Equal(0, PlayerPrefs.GetInt("Genius") + PlayerPrefs.GetInt("Master") + PlayerPrefs.GetInt("Maniac"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        // The default 6 is returned when the key is absent, so this passes only if NumSoluciones
        // was never written or holds 6.
        Assert.Equal(6, PlayerPrefs.GetInt("NumSoluciones", 6));
        Juego.Run("tap UIManagerStoreScript.botonBackDown");
        Assert.Equal("Settings", Juego.Escena);
    }

    [Fact]
    public void BillingUnavailableShowsErrorOnNineLabelsAndDisablesBuyButtons()
    {
        Purchaser p = Tienda(false);
        Assert.True(p.cajaErrorIAP.activeInHierarchy);
        Assert.Equal("Billing disabled!", p.errorText9.text);
        Juego.Run("tap Purchaser.BuyConsumable1");
        Assert.False(Log("billing purchase com.zaltarix.flowfountain.extrahints unpaid"));
        // The nine error labels and the six buy buttons are separate numbered fields, read by
        // reflection.
        for (int i = 1; i <= 9; i++)
            Assert.Equal("No products available for purchase! Check billing in device settings", ((Text)typeof(Purchaser).GetField("errorText" + i).GetValue(p)).text);
        for (int i = 1; i <= 6; i++)
            Assert.False(((GameObject)typeof(Purchaser).GetField("botonbuy" + i).GetValue(p)).GetComponent<Button>().interactable);
    }

    [Fact]
    public void PaidPurchaseAddsTwentySolutionsOrRemovesAds()
    {
        Tienda();
        PlayerPrefs.SetInt("NumSoluciones", 3);
        // PayNext makes the next purchase paid: 3 + 20 = 23 solutions, and a consumable does not
        // set changed.
        UnityPurchasing.PayNext();
        Juego.Run("tap Purchaser.BuyConsumable1");
        Assert.Equal(23, PlayerPrefs.GetInt("NumSoluciones"));
        Assert.False(UIManagerStoreScript.changed);
        UnityPurchasing.PayNext();
        Juego.Run("tap Purchaser.BuyNonConsumable1");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // changed: the store is read anew, once.
        Juego.Run("frames 2");
        Assert.False(UIManagerStoreScript.changed);
        Assert.Equal(2, Engine.log.Count(l => l == "scene Store"));
        Assert.Equal(1, Engine.log.Count(l => l == "billing ready"));
        Assert.Equal("0,99 €", Juego.Get<Purchaser>().priceText1.text);
    }

    [Fact]
    public void ManualUnlockOfMasterOpensItsLockAndRemovesTheBanner()
    {
        // Pack 3 is locked for a new player, so Ok on its unlock box opens the store from
        // SelLevel0 with the banner up.
        Tienda(true, "SelLevel0", "tap UIManagerSelScript0.botonPartDown 3", "tap UIManagerSelScript0.botonOkUnlockDown");
        Assert.True(Log("banner banner"));
        // The MANUAL test panel is hidden in the store; only a test shows it.
        Juego.Run("tap Purchaser.testBuyNonConsumable3");
        Assert.Equal(0, PlayerPrefs.GetInt("Master"));
        Juego.Obj("panelTest").SetActive(true);
        Juego.Run("tap Purchaser.testBuyNonConsumable3", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Master"));
        Assert.Equal(0, PlayerPrefs.GetInt("Genius"));
        Engine.log.Clear();
        // Back returns to SelLevel0, where Master now opens candado3 but not candado4, and the
        // banner neither shows nor logs.
        Juego.Run("tap UIManagerStoreScript.botonBackDown");
        Assert.Equal("SelLevel0", Juego.Escena);
        var ui = Juego.Get<UIManagerSelScript0>();
        Assert.False(ui.candado3.activeSelf);
        Assert.True(ui.candado4.activeSelf);
        Assert.False(ui.BannerManager.activeSelf);
        Assert.False(Log("banner banner"));
        Juego.Run("tap UIManagerSelScript0.botonPartDown 3");
        Assert.Equal("SelLevel1", Juego.Escena);
    }

    /// <summary>A new player on a level of EASY (Levely5_basic), ads on unless RemoveAds; no interstitial shown yet.</summary>
    static void Nivel(int nivel, int removeAds = 0, int parte = 9, string escena = "Levely5_basic")
    {
        Juego.Nuevo();
        // The prefs and statics are set after Juego.Nuevo and before the scene loads, so the level
        // reads them as it starts.
        PlayerPrefs.SetInt("RemoveAds", removeAds);
        UIManagerSelScript0.parte = parte;
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = 0;
        SaveLoadManager.accesoStore = 0;
        UIManagerScript.mostradoInterstitial = UIManagerScript.salidaInterstitial = false;
        ControladorJuego.nivelActual = nivel;
        Engine.LoadScene(escena);
        Juego.Run("frames 1");
    }

    /// <summary>Home on a pack's last level (the complete box's only button), then a frame.</summary>
    [Fact]
    public void StoreFromALevelReturnsToItWithItsSounds()
    {
        // Level 401 sets callingScene 5 when it opens the store; Back reloads that same level with
        // accesoStore cleared, both music tracks playing, its pieces rebuilt and no error lines.
        Nivel(401);
        Juego.Run("tap SaveLoadManager.botonStoreDown", "frames 1");
        Assert.Equal(("Store", 5), (Juego.Escena, UIManagerSelScript0.callingScene));
        Engine.log.Clear();
        Juego.Run("tap UIManagerStoreScript.botonBackDown");
        Assert.Equal(("Levely5_basic", 401), (Juego.Escena, ControladorJuego.nivelActual));
        Assert.Equal(0, SaveLoadManager.accesoStore);
        Assert.Contains(Engine.log, l => l.StartsWith("sound play Chill"));
        Assert.Contains(Engine.log, l => l.StartsWith("sound play MusicaLevel"));
        Assert.NotNull(Juego.Obj("Circulo1(Clone)"));
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void WithAdsNextAndHomeShowTheInterstitialThenGoOn()
    {
        // Levels 449 and 450 have no file, so each is complete at once.
        Nivel(449);
        // Six seconds pass on the level before Next, which shows the interstitial and then loads
        // 450 with misionComplete cleared.
        Juego.Run("wait 6", "tap UIManagerScript.botonNextDown");
        Assert.True(Log("ad video Finished"));
        Assert.Equal(("Levely5_basic", 450), (Juego.Escena, ControladorJuego.nivelActual));
        Assert.False(ControladorJuego.misionComplete);
        // Once shown, the first interstitial object stays and shows the later ones; Home on the last level.
        Engine.log.Clear();
        Juego.Run("wait 6");
        // Home on 450 shows a second interstitial through the same object, then opens the level
        // selector.
        Juego.Run("tap UIManagerScript.botonHomeDown");
        Assert.True(Log("ad video Finished"));
        Assert.Equal("SelLevel1", Juego.Escena);
        Assert.Single(Engine.SceneObjects, g => g.GetComponent<ControlInterstitialAppLovin>() != null);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
    }

    [Fact]
    public void WithRemoveAdsNoInterstitialAndNoBanner()
    {
        Nivel(449, 1);
        // With RemoveAds 1 the same path through Next, Home and Menu reaches SelLevel0 with no ad
        // or banner line and no interstitial marked as shown.
        Juego.Run("wait 6", "tap UIManagerScript.botonNextDown", "wait 6");
        Juego.Run("tap UIManagerScript.botonHomeDown");
        Juego.Run("tap UIManagerSelScript.botonMenuDown");
        Assert.Equal("SelLevel0", Juego.Escena);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("ad ") || l.StartsWith("banner"));
        Assert.False(UIManagerScript.mostradoInterstitial);
    }

    [Fact]
    public void LevelStartAnalyticsOfThePackWithItsNumber()
    {
        // Pack 5 counts from 200, so level 207 is logged as 7 of NEW_I.
        Nivel(207, 0, 5, "Levely5");
        Assert.True(Log("analytics LevelStart NEW_I 7"));
    }
}
