// The small prefab and test scripts on the objects of the example's Pruebas scene (and
// ObjectRemoteS in SelLevel0), run by the frame loop with typed input.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PruebasTests
{
    /// <summary>
    /// Screen position of a named object as the main camera sees it; its z is the depth from the
    /// camera.
    /// </summary>
    static Vector3 Pantalla(string name) => Camera.main.WorldToScreenPoint(Juego.Obj(name).transform.position);

    /// <summary>
    /// Passes when the screen point lies within one pixel of x and y.
    /// </summary>
    static void Cerca(float x, float y, Vector3 p) { Assert.InRange(p.x, x - 1, x + 1); Assert.InRange(p.y, y - 1, y + 1); }

    /// <summary>
    /// A component added only here, recording each trigger call in order with the other collider's
    /// name.
    /// </summary>
    public class Espia : MonoBehaviour
    {
        public string visto = "";
        void OnTriggerEnter(Collider other) { visto += "enter " + other.name + ";"; }
        void OnTriggerExit(Collider other) { visto += "exit " + other.name + ";"; }
    }

    [Fact]
    public void Test1DragsItsCubeFromMouseDownToMouseUp()
    {
        Juego.Nuevo("Pruebas");
        // testDrag is switched off so only test1 answers the press at its cube's screen point.
        Juego.Obj("testDrag").SetActive(false);
        Juego.Run("mouse down 138 862", "mouse move 300 700");
        Cerca(300, 700, Pantalla("test1"));
        // Held still, it keeps its depth.
        float z = Pantalla("test1").z;
        Juego.Run("frames 30");
        Assert.Equal(z, Pantalla("test1").z, 3);
        // The cube stops where the first release happened; the later release at 500 500 does not
        // move it.
        Juego.Run("mouse up 300 700", "mouse up 500 500");
        Cerca(300, 700, Pantalla("test1"));
    }

    [Fact]
    public void Test2JumpsToTheClickedPoint()
    {
        Juego.Nuevo("Pruebas");
        Juego.Run("mouse down 600 300");
        Cerca(600, 300, Pantalla("test2"));
        Assert.Equal(1.95f, Juego.Obj("test2").transform.position.z, 3);
    }

    [Fact]
    public void TestDragDragsAClickedObjectButNotTheMap()
    {
        Juego.Nuevo("Pruebas");
        Juego.Run("mouse down 582 862", "mouse move 500 700", "mouse up 500 700");
        Cerca(500, 700, Pantalla("Caja"));
        Assert.Equal(0, Juego.Obj("Caja").transform.position.z, 3);
        // Dragging from a point on the map does not move Suelo.
        Juego.Run("mouse down 100 300", "mouse move 200 400", "mouse up 200 400");
        Cerca(360, 640, Pantalla("Suelo"));
    }

    [Fact]
    public void Test3GetsItsTriggerCallsAsTheSegmentPasses()
    {
        Juego.Nuevo("Pruebas");
        Espia espia = Juego.Obj("test3").AddComponent<Espia>();
        // Cambio moves 2 units a second along x, so within 2.5 seconds it enters test3's trigger
        // and leaves it again.
        Juego.Run("wait 2.5");
        Assert.StartsWith("enter Cambio;", espia.visto);
        Assert.Contains("exit Cambio;", espia.visto);
    }

    [Fact]
    public void TestPiezaSpawnsItsChildOnItself()
    {
        Juego.Nuevo("Pruebas");
        Transform hijo = Juego.Obj("testPieza").transform.Find("Pieza(Clone)");
        Assert.Equal(new Vector3(-2, -2, 0), hijo.position);
    }

    [Fact]
    public void TestInstaSpawnsItsChildAtItsFixedPlace()
    {
        Juego.Nuevo("Pruebas");
        Transform hijo = Juego.Obj("testInsta").transform.Find("Edificio(Clone)");
        Assert.Equal(new Vector3(-3.07f, -1.5f, 0), hijo.position);
    }

    [Fact]
    public void ScriptSlidesAlongXAtItsSpeed()
    {
        Juego.Nuevo("Pruebas");
        float x = Juego.Obj("Cambio").transform.position.x;
        Juego.Run("wait 1");
        Assert.Equal(x + 2, Juego.Obj("Cambio").transform.position.x, 3);
    }

    [Fact]
    public void UnionFollowsItsSegment()
    {
        Juego.Nuevo("Pruebas");
        Juego.Run("wait 0.5");
        Assert.Equal(Juego.Obj("Cambio").transform.position, Juego.Obj("union").transform.position);
        Assert.NotEqual(-3f, Juego.Obj("union").transform.position.x);
    }

    [Fact]
    public void TiltWindowTiltsTowardThePointerWithinItsRange()
    {
        Juego.Nuevo("Pruebas");
        // With the pointer at 720, 640 the window turns about y only, and after two seconds its
        // yaw sits just under 5 degrees.
        Juego.Run("mouse up 720 640", "wait 2");
        Vector3 e = Juego.Obj("Ventana").transform.eulerAngles;
        Assert.InRange(e.y, 4.9f, 5f);
        Assert.Equal(0, e.x, 2);
    }

    [Fact]
    public void SubMenuItemFiresOnlyOnTheCentredMenu()
    {
        Juego.Nuevo("Pruebas");
        Text texto = Juego.Get<Text>();
        // Taps on the other two menu positions change nothing; only the tap at 194 fires Opcion1.
        Juego.Run("touch ended 526 1139", "touch ended 360 1139");
        Assert.Equal("", texto.text);
        Juego.Run("touch ended 194 1139");
        Assert.Equal("Opcion1", texto.text);
    }

    [Fact]
    public void ObjectRemoteSStoresItsIntervalZeroAsOne()
    {
        Juego.Nuevo("SelLevel0");
        ObjectRemoteS rs = Juego.Get<ObjectRemoteS>();
        // A stored interval of 0 is saved back as 1, while the second label keeps showing 0.
        Assert.Equal(1, PlayerPrefs.GetInt("intervalRewarded"));
        Assert.Equal(" 1", rs.textInterval.text);
        Assert.Equal(" 0", rs.textInterval1.text);
    }
}
