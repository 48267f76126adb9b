// Store scene: Purchaser (billing, prices, error box, MANUAL test buttons) and UIManagerStoreScript.
// The audio managers come from the scene that opened the store; the board scenes' interstitial
// object is built here too.
using UnityEngine;

public static partial class Escenas
{
    static void Store()
    {
        UIManagerStoreScript ui = Host.Script<UIManagerStoreScript>("Canvas");
        Host.Boton("BackButton", ui, "botonBackDown", ui.transform);
        Purchaser p = Host.Script<Purchaser>("Purchaser");
        p.cajaErrorIAP = Host.Obj("cajaErrorIAP", ui.transform);
        for (int i = 1; i <= 9; i++)
            typeof(Purchaser).GetField("errorText" + i).SetValue(p, Host.Label("errorText" + i, p.cajaErrorIAP.transform));
        // 1 and 6 are the two billing products (priceText1 and priceText6 show their prices); 2..5,
        // the packs, have none in the code (their MANUAL test buttons unlock them).
        string[] compra = { "BuyNonConsumable1", null, null, null, null, "BuyConsumable1" };
        for (int i = 1; i <= 6; i++)
            typeof(Purchaser).GetField("botonbuy" + i).SetValue(p, Host.Boton("botonbuy" + i, compra[i - 1] == null ? null : p, compra[i - 1], ui.transform));
        p.botonRestore = Host.Boton("botonRestore", p, "RestorePurchases", ui.transform);
        GameObject test = Host.Obj("panelTest", ui.transform);
        foreach (string m in new[] { "testBuyConsumable1", "testBuyNonConsumable1", "testBuyNonConsumable2", "testBuyNonConsumable3", "testBuyNonConsumable4", "testBuyNonConsumable5" })
            Host.Boton(m, p, m, test.transform);
        // Nothing in the code shows the MANUAL test panel: a shipped store holds it hidden.
        test.SetActive(false);
        Host.Fill(p);
        p.cajaErrorIAP.SetActive(false);
    }

    /// <summary>The interstitial object of a board scene: a root object, so it can stay across scenes, inactive until shown.</summary>
    static GameObject Interstitial()
    {
        GameObject g = Host.Script<ControlInterstitialAppLovin>("interstitialAppLovin").gameObject;
        g.SetActive(false);
        return g;
    }
}
