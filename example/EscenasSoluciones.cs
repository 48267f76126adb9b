// Solutions, hints and the rewarded video on a board scene: the solution box's CajaSolution, the
// hint controller, and the rewarded button's panel (checkRewarded, CheckUnityAds) with the ads
// (UnityAdsExample, InicializarInterstAppLovin).
using UnityEngine;
using UnityEngine.UI;

public static partial class Escenas
{
    static partial void TableroSoluciones(Tablero t)
    {
        SaveLoadManager s = t.slm;
        Transform p = t.canvas.transform;
        Host.Script<InicializarInterstAppLovin>("InicializarInterstAppLovin");

        // The solution box shows its two buttons when it first appears.
        CajaSolution cs = s.cajaSolution.AddComponent<CajaSolution>();
        cs.buttonOk = s.cajaSolution.transform.Find("OkSolution").gameObject;
        cs.buttonCancel = s.cajaSolution.transform.Find("CancelSolution").gameObject;
        cs.buttonOk.SetActive(false);
        cs.buttonCancel.SetActive(false);

        // The hint: moves one misplaced piece to its place in so<level>.
        ControladorHints h = Host.Script<ControladorHints>("ControladorHints");
        h.prefabPiezas = s.prefabPiezas;
        Boton("HintButton", p, h, "ControlHint");

        // The rewarded button lives in a panel that checkRewarded shows when no solutions are left;
        // CheckUnityAds enables the button each time the panel appears, once a video is ready.
        UnityAdsExample ads = Host.Script<UnityAdsExample>("UnityAds");
        ads.NoMoreSolutions = s.cajaNoMore;
        ads.textNumS = s.textNumS;
        ads.textNumSombra = s.textNumSombra;
        ads.animNumSol = s.botonNumSol.AddComponent<Animator>();
        ads.animNumSol.enabled = false;
        GameObject panel = Host.Obj("RewardedVAppLovin", p);
        s.RewardedButton.transform.parent = panel.transform;
        Host.Wire(s.RewardedButton.GetComponent<Button>(), ads, "ShowRewardedAd");
        CheckUnityAds cu = panel.AddComponent<CheckUnityAds>();
        cu.rewardedVButtonAppLovin = s.RewardedButton;
        cu.botonNumSol3 = Boton("botonNumSol3", s.RewardedButton.transform);
        cu.numSol3 = Host.Label("numSol3", s.RewardedButton.transform);
        Host.Fill(cu);
        Host.Script<checkRewarded>("checkRewarded").RewardedVAppLovin = panel;
    }
}
