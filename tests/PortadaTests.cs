using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PortadaTests
{
    [Fact]
    public void ExitDisablesButtonsCancelRestoresOkQuits()
    {
        Juego.Nuevo();
        var ui = Juego.Get<UIManagerPortScript>();
        Juego.Run("tap UIManagerPortScript.botonExitDown");
        Assert.False(ui.PlayButton.GetComponent<Button>().interactable);
        Assert.True(ui.panelExit.activeInHierarchy);
        Juego.Run("tap UIManagerPortScript.botonPlayDown");
        Assert.Equal("Portada", Juego.Escena);
        Juego.Run("tap UIManagerPortScript.botonCancelDown");
        Assert.True(ui.ExitButton.GetComponent<Button>().interactable);
        Juego.Run("tap UIManagerPortScript.botonExitDown", "tap UIManagerPortScript.botonCheckOkDown");
        Assert.True(Engine.quit);
    }
}
