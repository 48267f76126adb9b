// The board's floor and view: ConfigSuelo, RotateCamera1 and RotateCamera3 in the
// board scene of the EASY pack, through the example's menus and typed commands.
using UnityEngine;
using Xunit;

public class CamaraTests
{
    /// <summary>A new player opens EASY level n from the menus, with the levels before it done.</summary>
    static void Nivel(int n)
    {
        Juego.Nuevo();
        UIManagerSelScript0.var_design = UIManagerSelScript.var_design = UIManagerSelScript.var_solucion = 0;
        UIManagerScript.giroDerecha = UIManagerScript.giroIzda = false;
        PlayerPrefs.SetInt("levelMaxP9", 399 + n);
        Juego.Run("tap UIManagerPortScript.botonPlayDown", "tap UIManagerSelScript0.botonPartDown 9", "tap UIManagerSelScript.Level " + n);
    }

    static Transform Pivote => Juego.Obj("EsferaCamera").transform;

    [Fact]
    public void EasyLevelsOneAndFiveNarrowTheFloorAndMoveTheView()
    {
        Nivel(1);
        Assert.False(Juego.Obj("Linea2").activeSelf || Juego.Obj("Linea4").activeSelf);
        Assert.Equal(20f, Juego.Obj("Linea1").transform.position.z);
        // The camera's height over the pivot: the start turn keeps it.
        Assert.Equal(23f, Camera.main.transform.localPosition.y, 3);
        Assert.Equal(new Vector3(40, 0, 40), Pivote.position);
        Nivel(5);
        Assert.True(Juego.Obj("Linea2").activeSelf);
        Assert.False(Juego.Obj("Linea4").activeSelf);
        Assert.Equal(60f, Juego.Obj("Linea5").transform.position.z);
        Assert.Equal(new Vector3(40, 10, 30), Pivote.position);
        Assert.Equal(28.75f, Camera.main.transform.localPosition.y, 3);
    }

    [Fact]
    public void ViewTurnsAQuarterAboutThePivotAtTheStart()
    {
        Nivel(1);
        Juego.Run("wait 1");
        // ConfigSuelo's place for level 1, turned a quarter about the pivot.
        Vector3 lugar = Quaternion.Euler(0, 90, 0) * new Vector3(14.9f, 23f, -16.9f);
        Assert.True(Vector3.Distance(lugar, Camera.main.transform.localPosition) < 0.01f);
    }

    [Fact]
    public void RotateButtonsTurnTheEasyBoardsPivotRightRightLeft()
    {
        Nivel(1);
        float[] giros = new float[3];
        string[] botones = { "RotacionDerecha", "RotacionDerecha", "RotacionIzquierda" };
        for (int i = 0; i < 3; i++)
        {
            Juego.Run("tap UIManagerScript." + botones[i], "wait 3");
            giros[i] = Pivote.eulerAngles.y;
            Assert.False(UIManagerScript.giroDerecha || UIManagerScript.giroIzda);
        }
        Assert.Equal(new[] { 90f, 180f, 90f }, System.Array.ConvertAll(giros, g => (float)System.Math.Round(g)));
        // A turn pressed during a turn the other way follows it: right then left ends where it began.
        Juego.Run("tap UIManagerScript.RotacionDerecha", "tap UIManagerScript.RotacionIzquierda", "wait 3");
        Assert.Equal(90f, Pivote.eulerAngles.y, 0);
    }
}
