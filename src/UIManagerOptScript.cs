/*
 * Drives an options screen. It shows or hides the banner object from the saved RemoveAds flag,
 * loads both volume sliders from the saved music and sound levels, and saves each slider change
 * while raising AudioManager0.changedVolume. Its buttons play a click sound before loading the
 * Portada or Store scene or opening a web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class UIManagerOptScript : MonoBehaviour
{

    private AudioManager0 audioManager;
    public Slider volumen1;
    public Slider volumen2;
    public float valor1;
    public float valor2;
   
    private int indicadorAds;
    public GameObject BannerManager;

    private string click = "Click";

    void Start()
    {
        audioManager = AudioManager0.instance;
        // A missing key reads as 0 and shows the banner; any nonzero saved value hides it.
        indicadorAds = PlayerPrefs.GetInt("RemoveAds", 0);
        if (indicadorAds == 0)
        {
            BannerManager.SetActive(true);
        }
        else
        {
            BannerManager.SetActive(false);
        }
        
        // A missing key reads as 0, so on a first run both sliders start at 0.
        valor1 = PlayerPrefs.GetFloat("Conf_music");
        volumen1.value = valor1;
        valor2 = PlayerPrefs.GetFloat("Conf_sound");
        volumen2.value = valor2;
    }

    public void botonBackDown()
    {
        audioManager.PlaySound(click);
        PlayerPrefs.SetInt("fromSelLev", 1);
        SceneManager.LoadScene("Portada");
    }
    
    public void volumenMusicChanged()
    {
        valor1=volumen1.value;
        PlayerPrefs.SetFloat("Conf_music", valor1);
        // Nothing here changes a playing volume directly; it saves the value and raises the shared
        // static flag.
        AudioManager0.changedVolume = true;
    }
    public void volumenSoundChanged()
    {
        valor2 = volumen2.value;
        PlayerPrefs.SetFloat("Conf_sound", valor2);
        AudioManager0.changedVolume = true;
    }
    public void botonStoreDown()
    {
        audioManager.PlaySound(click);
        // Set before the scene change, which keeps the value for the Store scene to read.
        UIManagerSelScript0.callingScene = 0;
        SceneManager.LoadScene("Store");
    }

    public void botonRateDown()
    {
        audioManager.PlaySound(click);
        
        // RateDone is saved as soon as the button is pressed, before the page is opened.
        PlayerPrefs.SetInt("RateDone", 1);
        
        
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Zaltarix.flowfountain");
       


    }
}
