/*
 * Shows Unity rewarded videos and handles what follows. Game audio is stopped before a video and
 * restarted after any result. A finished view adds one to the solution count stored in
 * PlayerPrefs, copies it to SaveLoadManager and both labels, and enables their animator. Each show
 * and each result logs a custom analytics event. The event's process value is read from a field,
 * so that field must be set before doAnalytics runs. Start must run before any sound method,
 * because those methods use the audioManager it assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI; 
using UnityEngine.Analytics;

public class UnityAdsExample : MonoBehaviour
{
    public GameObject NoMoreSolutions;
    public Text textNumSombra, textNumS;
    public Animator animNumSol;

    AudioManager audioManager;

    string process_SE;

    string SonidoBuy = "SonidoBuy";
    string SonidoFuente = "SonidoFuente";
    string Chill = "Chill";
    string MusicaLevel = "MusicaLevel";

    // Use this for initialization
    public void Start()
    {
        audioManager = AudioManager.instance;
    }


    /// <summary>
    /// Any exception thrown by the readiness check is caught and reported as not ready.
    /// </summary>
    public bool checkIsReady()
    {
        bool isOk = false;
        try
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                isOk = true;
            }
        }
        catch (Exception)
        {
        }
        return isOk;
    }

    public void ShowRewardedAd()
    {
        // Does nothing when no video is ready. Unlike checkIsReady, it does not catch exceptions
        // from this check.
        if (Advertisement.IsReady("rewardedVideo"))
        {

            doPararSonido();

            NoMoreSolutions.SetActive(false);

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            process_SE = "Showed";
            doAnalytics();
        }
    }

    public void doPararSonido()
    {
        // Both settings default to 1 when the key is missing, so sounds are stopped unless the
        // player has turned them off.
        int sondidoApp = PlayerPrefs.GetInt("Soundlevel", 1);
        if (sondidoApp == 1)
        {
            audioManager.StopSound(Chill);
            audioManager.StopSound(SonidoFuente);
        }

        int musicaApp = PlayerPrefs.GetInt("MusicaON", 1);
        if (musicaApp == 1)
        {
            audioManager.StopSound(MusicaLevel);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                SaveLoadManager.numSoluciones++;

                // The stored count, defaulting to 0, drives the result. For example, a stored 3
                // becomes 4, is saved, and is copied to SaveLoadManager and both labels.
                int numSoluta = PlayerPrefs.GetInt("NumSoluciones", 0);
                numSoluta++;
                PlayerPrefs.SetInt("NumSoluciones", numSoluta);
                SaveLoadManager.numSoluciones = numSoluta;
                textNumSombra.text = string.Empty + numSoluta;
                textNumS.text = string.Empty + numSoluta;
                animNumSol.enabled = true;

                // This counter is reset only when a view finishes, not when it is skipped or
                // fails.
                PlayerPrefs.SetInt("contadorRewarded", 0);

                audioManager.PlaySound(SonidoBuy);

                process_SE = "Finished";
                doAnalytics();
                // Game audio is restarted after the purchase sound begins.
                doSonidos();

                break;
            case ShowResult.Skipped:

                doSonidos();

                process_SE = "Skipped";
                doAnalytics();
                break;
            case ShowResult.Failed:

                doSonidos();

                process_SE = "Failed";
                doAnalytics();
                break;
        }
    }


    public void doSonidos()
    {
        int sondidoApp = PlayerPrefs.GetInt("Soundlevel", 1);
        if (sondidoApp == 1)
        {
            audioManager.PlaySound(Chill);
            // The fountain sound is restarted only while at least one fountain exists.
            if (ControladorJuego.numFuentes > 0)
            {
                audioManager.PlaySound(SonidoFuente);
            }
        }

        int musicaApp = PlayerPrefs.GetInt("MusicaON", 1);
        if (musicaApp == 1)
        {
            audioManager.PlaySound(MusicaLevel);
        }
    }

    public void doAnalytics()
    {
        // If parte is not between 2 and 9, the event is sent with pack " " and level 0.
        string packN = " ";
        int level = 0;
        // Each pack is offset by 50 more levels than the one before. For example, parte 3 with
        // nivelActual 117 gives MASTER_I, level 17.
        if (UIManagerSelScript0.parte == 2)
        {
            packN = "HARD_I";
            level = ControladorJuego.nivelActual - 50;
        }
        if (UIManagerSelScript0.parte == 3)
        {
            packN = "MASTER_I";
            level = ControladorJuego.nivelActual - 100;
        }
        if (UIManagerSelScript0.parte == 4)
        {
            packN = "GENIUS_I";
            level = ControladorJuego.nivelActual - 150;
        }
        if (UIManagerSelScript0.parte == 5)
        {
            packN = "NEW_I";
            level = ControladorJuego.nivelActual - 200;
        }
        if (UIManagerSelScript0.parte == 6)
        {
            packN = "MIX_I";
            level = ControladorJuego.nivelActual - 250;
        }
        if (UIManagerSelScript0.parte == 7)
        {
            packN = "MIX2_I";
            level = ControladorJuego.nivelActual - 300;
        }
        if (UIManagerSelScript0.parte == 8)
        {
            packN = "MANIAC_I";
            level = ControladorJuego.nivelActual - 350;
        }
        if (UIManagerSelScript0.parte == 9)
        {
            packN = "EASY_I";
            level = ControladorJuego.nivelActual - 400;
        }

        // The three values are sent under the event name AdsUnity.
        AnalyticsEvent.Custom("AdsUnity", new Dictionary<string, object>
        {
            { "pack",  packN },
            { "level",  level },
            { "process", process_SE  }
        });
    }
}
