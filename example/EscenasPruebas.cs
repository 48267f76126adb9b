// Scene Pruebas: the small test objects no scene of the game names (test1, test2, testDrag, test3,
// testPieza, testInsta, script, union, TiltWindow, a swipe menu with SubMenuItem), each on an
// object as a scene would hold it, in front of a camera at z -10 looking along +z.
using UnityEngine;
using UnityEngine.UI;
using SwipeMenu;

public static partial class Escenas
{
    static GameObject Caja(string name, float x, float y, float z = 0)
    {
        GameObject g = Host.Obj(name);
        g.transform.position = new Vector3(x, y, z);
        g.AddComponent<BoxCollider>();
        return g;
    }

    static void Pruebas()
    {
        GameObject cam = Host.Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject suelo = Caja("Suelo", 0, 0, 2);
        suelo.tag = "Map";
        suelo.GetComponent<BoxCollider>().size = new Vector3(40, 40, 0.1f);

        // Pointer tests: test1 drags its own cube, test2 jumps to each click's hit point, testDrag
        // drags whatever is clicked (not the Map).
        Caja("test1", -2, 2).AddComponent<test1>();
        Host.Obj("test2").AddComponent<test2>();
        Host.Obj("testDrag").AddComponent<testDrag>();
        Caja("Caja", 2, 2);

        // Spawners, each with its prefab.
        GameObject pieza = Engine.Asset(Caja("Pieza", 0, 0));
        GameObject edificio = Engine.Asset(Caja("Edificio", 0, 0));
        GameObject tp = Host.Obj("testPieza");
        tp.transform.position = new Vector3(-2, -2, 0);
        tp.AddComponent<testPieza>().childPrefab = pieza;
        Host.Obj("testInsta").AddComponent<testInsta>().prefab = edificio;

        // A segment sliding along x through test3's triggers, and union following it.
        GameObject cambio = Host.Obj("Cambio");
        cambio.transform.position = new Vector3(-3, -4, 0);
        cambio.AddComponent<SphereCollider>().radius = 0.25f;
        cambio.AddComponent<script>().speed = 2;
        union u = Host.Obj("union").AddComponent<union>();
        u.segmento = cambio;
        u.trSegmento = cambio.transform;
        GameObject t3 = Host.Obj("test3");
        t3.transform.position = new Vector3(0, -4, 0);
        test3 s3 = t3.AddComponent<test3>();
        s3.colliderPieza = t3.AddComponent<BoxCollider>();
        s3.colliderPieza.isTrigger = true;
        s3.colliderEsfera = t3.AddComponent<SphereCollider>();
        s3.colliderEsfera.isTrigger = true;

        Host.Obj("Ventana").AddComponent<TiltWindow>().transform.position = new Vector3(0, 4, 0);

        // A swipe menu of two entries (the first centred), each with one option whose On Click
        // writes its name on a label.
        Menu menu = Host.Obj("Menu").AddComponent<Menu>();
        Text texto = Host.Label("Texto");
        menu.menuItems = new MenuItem[2];
        for (int i = 0; i < 2; i++)
        {
            menu.menuItems[i] = Host.Obj("Menu" + (i + 1), menu.transform).AddComponent<MenuItem>();
            GameObject op = Caja("Opcion" + (i + 1), i == 0 ? -1.5f : 1.5f, 4.5f);
            op.transform.parent = menu.menuItems[i].transform;
            SubMenuItem sub = op.AddComponent<SubMenuItem>();
            sub.OwnerMenu = menu.menuItems[i];
            sub.OnClick = new Button.ButtonClickedEvent();
            sub.OnClick.AddListener(() => texto.text = op.name);
        }
    }
}
