// Menu scenes: Portada.
using System.Linq;
using UnityEngine;

public static partial class Escenas
{
    /// <summary>The menus' audio manager with the sounds their code names (effect first, then the two tracks).</summary>
    static void AudioMenus()
    {
        AudioManager0 am = Host.Script<AudioManager0>();
        am.sounds = new[] { "Click", "Chill", "Musica" }.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, loop = n != "Click" }).ToArray();
    }

    static void Portada()
    {
        AudioMenus();
        Host.Script<RotateCamera5>("Main Camera");
        UIManagerPortScript ui = Host.Fill(Host.Script<UIManagerPortScript>("Canvas"));
        Host.Wire(ui.PlayButton.GetComponent<UnityEngine.UI.Button>(), ui, "botonPlayDown");
        Host.Wire(ui.SettingsButton.GetComponent<UnityEngine.UI.Button>(), ui, "botonOptionsDown");
        Host.Wire(ui.ExitButton.GetComponent<UnityEngine.UI.Button>(), ui, "botonExitDown");
    }
}
