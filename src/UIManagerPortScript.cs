/*
 * Drives the title screen: Awake hides the four title panels, and Start fetches the AudioManager0
 * singleton, hides the exit dialog and shows the panels again through doCheckFirstTime. The button
 * handlers play a click and load a scene, and botonesActivos blocks Play, Settings and Exit while
 * the exit confirmation is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class UIManagerPortScript : MonoBehaviour
{
    public GameObject panelExit;
    private AudioManager0 audioManager;
    public static bool sonidoPortada = true;
    private bool botonesActivos = true;

    public GameObject PlayButton;
    public GameObject SettingsButton;
    public GameObject ExitButton;
    public GameObject PanelTitulo;
    public GameObject PanelTitulo1;
    public GameObject PanelButtons;
    public GameObject PanelGrupo;
    private string click = "Click" ;
    public static int [] nums ;
    public static int displayData; 
    void Awake()
    {
        PanelTitulo.SetActive(false);
        PanelTitulo1.SetActive(false);
        PanelButtons.SetActive(false);
        PanelGrupo.SetActive(false);
    }


    void Start()
    {
        audioManager=AudioManager0.instance;
        panelExit.SetActive(false);
        botonesActivos = true;
        doCheckFirstTime();
    }
    public void botonPlayDown()
    {
        if (botonesActivos)
        {
            audioManager.PlaySound(click);
                SceneManager.LoadScene("SelLevel0");
        }
    }

    public void botonOptionsDown()
    {
        if (botonesActivos)
        {
            audioManager.PlaySound(click);
            SceneManager.LoadScene("Settings");
        }
    }

    public void botonCheckOkDown()
    {
        audioManager.PlaySound(click);
            Application.Quit();
     }
    public void botonCancelDown()
    {
        audioManager.PlaySound(click);
        botonesActivos = true;
        PlayButton.GetComponent<Button>().interactable = true;
        SettingsButton.GetComponent<Button>().interactable = true;
        ExitButton.GetComponent<Button>().interactable = true;
        panelExit.SetActive(false);

    }
    /// <summary>
    /// Opens the exit confirmation: the three main buttons become non-interactable and
    /// botonesActivos is cleared; botonCancelDown undoes both, and botonCheckOkDown quits.
    /// </summary>
    public void botonExitDown()
    {
        if (botonesActivos)
        {
            audioManager.PlaySound(click);
            botonesActivos = false;
            PlayButton.GetComponent<Button>().interactable = false;
            SettingsButton.GetComponent<Button>().interactable = false;
            ExitButton.GetComponent<Button>().interactable = false;
            panelExit.SetActive(true);
        }
    }

    /// <summary>
    /// Reads three PlayerPrefs values (absent keys give 0) and resets fromSelLev to 0 on every
    /// start; the panels are shown whatever the values are.
    /// </summary>
    public void doCheckFirstTime()
        {
            int firstTimeGame = PlayerPrefs.GetInt("levelMaxP9");
            int firstTimeApp = PlayerPrefs.GetInt("instalado",0);
            int fromSelLev = PlayerPrefs.GetInt("fromSelLev",0);
            PlayerPrefs.SetInt("fromSelLev", 0);

            PanelTitulo.SetActive(true);
            PanelTitulo1.SetActive(false);
            PanelButtons.SetActive(true);
            PanelGrupo.SetActive(true);
            



        }

        public void doCallLevel()
        {
  
                // The static field is set before the scene load, since static values persist
                // across it.
                UIManagerSelScript0.parte = 9;
            SceneManager.LoadScene("Levely5_basic");


    }

    
}
