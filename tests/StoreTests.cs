using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    /// <summary>A new player opens the store from Settings (callingScene 0); billing starts afresh.</summary>
    static Purchaser Tienda(bool billing = true, string desde = "Settings", params string[] pasos)
    {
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
    public void StoreShowsPricesBuyIsRefusedNothingUnlocks()
    {
        Purchaser p = Tienda();
        Assert.True(Log("billing ready"));
        Assert.Equal("0,99 €", p.priceText1.text);
        Assert.Equal("0,99 €", p.priceText6.text);
        Assert.False(p.cajaErrorIAP.activeInHierarchy);
        Juego.Run("tap Purchaser.BuyNonConsumable1", "tap Purchaser.BuyConsumable1", "tap Purchaser.RestorePurchases");
        Assert.True(Log("billing purchase com.zaltarix.flowfountain.removeads unpaid"));
        Assert.True(Log("billing purchase com.zaltarix.flowfountain.extrahints unpaid"));
        Assert.False(Log("billing restore"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(6, PlayerPrefs.GetInt("NumSoluciones", 6));
        Assert.Equal("Store", Juego.Escena);
    }

    [Fact]
    public void BillingUnavailableShowsErrorOnNineLabelsAndDisablesBuyButtons()
    {
        Purchaser p = Tienda(false);
        Assert.True(p.cajaErrorIAP.activeInHierarchy);
        Assert.Equal("Billing disabled!", p.errorText9.text);
        Juego.Run("tap Purchaser.BuyConsumable1");
        Assert.False(Log("billing purchase com.zaltarix.flowfountain.extrahints unpaid"));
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
        Tienda(true, "SelLevel0", "tap UIManagerSelScript0.botonPartDown 3", "tap UIManagerSelScript0.botonOkUnlockDown");
        Assert.True(Log("banner banner"));
        Juego.Run("tap Purchaser.testBuyNonConsumable3", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Master"));
        Assert.Equal(0, PlayerPrefs.GetInt("Genius"));
        Engine.log.Clear();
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

    [Fact]
    public void BackFromSettingsStoreReturnsToSettings()
    {
        Tienda();
        Juego.Run("tap UIManagerStoreScript.botonBackDown");
        Assert.Equal("Settings", Juego.Escena);
    }
}
