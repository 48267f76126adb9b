// Water of the pieces: static builders of each piece kind with its water children (sources, falls,
// spheres, planes, aguas) as its prefab holds them, for the board scene and the tests. A piece's root
// sits at its cell's centre at water height (cells 20 apart, levels 7.92 apart) and its ground
// ("Suelo", layer Suelo1) fills the level below that height. The water part a piece spawns at a tenth
// of its scale, so the water prefabs' local units are tenths of the world's. Sides: 1 -x, 2 +z, 3 +x,
// 4 -z, 5 the centre, 6 above it. Water coming in sits 8 inside a side, where AguasControl's probe
// is, and the side's source (trigger, layer entrada, 9 inside, reaching the edge) feels it; water
// going out (spheres tagged with the colour, layer Objeto) sits 12 out, 8 inside the next cell.
// Falls land on the next cell's centre.
using System.Linq;
using UnityEngine;

public static partial class Escenas
{
    public static class Agua
    {
        public const float celda = 20f, nivel = 7.92f;
        public static LayerMask Suelos => LayerMask.GetMask("Suelo", "Suelo1");
        public static LayerMask Objetos => LayerMask.GetMask("Objeto");
        public static Material[] colores = Enumerable.Range(1, 6).Select(i => new Material { name = "color" + i }).ToArray();
        public static float espera = 0.5f;

        /// <summary>A prefab is built as a scene is: its scripts wake only once it is placed.</summary>
        static bool Desde() { bool b = Engine.building; Engine.building = true; return b; }
        static GameObject Hecho(GameObject g, bool b) { Engine.building = b; return Engine.Asset(g); }

        /// <summary>Places a piece prefab in cell (c, f), n levels up; its Awake and water start now.</summary>
        public static GameObject Poner(GameObject prefab, int c, int f, int n = 0) =>
            Object.Instantiate(prefab, new Vector3(c * celda, n * nivel, f * celda), Quaternion.identity);

        /// <summary>The level's audio manager with the fountain sound (FuenteCubetaB plays it).</summary>
        public static AudioManager Audio()
        {
            GameObject g = new GameObject("AudioManager");
            g.SetActive(false);
            AudioManager am = g.AddComponent<AudioManager>();
            am.sounds = new[] { "SonidoFuente", "SonidoCompleted" }.Select(s => new Sound2 { name2 = s, clip2 = new AudioClip { name = s }, loop2 = s == "SonidoFuente" }).ToArray();
            g.SetActive(true);
            return am;
        }

        static Vector3 Lado(int lado, float d) => lado == 1 ? new Vector3(-d, 0, 0) : lado == 2 ? new Vector3(0, 0, d) : lado == 3 ? new Vector3(d, 0, 0) : lado == 4 ? new Vector3(0, 0, -d) : lado == 6 ? new Vector3(0, d / 2, 0) : Vector3.zero;

        static GameObject Obj(string name, Transform parent, Vector3 pos, bool activo = true, string capa = "Default")
        {
            GameObject g = new GameObject(name) { layer = LayerMask.NameToLayer(capa) };
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = pos;
            g.transform.localScale = new Vector3(1, 1, 1);
            g.SetActive(activo);
            return g;
        }

        static GameObject Esfera(string name, Transform parent, Vector3 pos, float radio, string capa, bool activo, bool trigger = false)
        {
            GameObject g = Obj(name, parent, pos, activo, capa);
            SphereCollider s = g.AddComponent<SphereCollider>();
            s.radius = radio;
            s.isTrigger = trigger;
            return g;
        }

        static GameObject Visible(string name, Transform parent, Vector3 pos, bool activo = true)
        {
            GameObject g = Obj(name, parent, pos, activo);
            g.AddComponent<Renderer>();
            return g;
        }

        /// <summary>Six prefabs name1..name6 (and the suffix), one a colour.</summary>
        static GameObject[] Seis(string name, string sufijo = "") => Enumerable.Range(1, 6).Select(i => Engine.Asset(Visible(name + i + sufijo, null, Vector3.zero))).ToArray();

        /// <summary>Sets the fields named by the pattern ({0} is 1..n) of a script to the values in order.</summary>
        static void Serie(object o, string patron, params object[] v)
        {
            for (int i = 0; i < v.Length; i++) o.GetType().GetField(string.Format(patron, i + 1)).SetValue(o, v[i]);
        }

        /// <summary>
        /// A piece's root with its ground: the level below its water height, layer Suelo1, as wide
        /// as the piece's block (14), so the cell's edge around it stays in reach of a drop's ray.
        /// </summary>
        static GameObject Raiz(string name, string tag = "Untagged")
        {
            GameObject g = new GameObject(name) { tag = tag };
            GameObject s = Obj("Suelo", g.transform, Vector3.zero, true, "Suelo1");
            BoxCollider b = s.AddComponent<BoxCollider>();
            b.center = new Vector3(0, -1.1f - (nivel - 1.15f) / 2, 0);
            b.size = new Vector3(14, nivel - 1.15f, 14);
            return g;
        }

        /// <summary>Ground only: a block of one level in a cell.</summary>
        public static GameObject Base() => Hecho(Raiz("Base"), Desde());

        /// <summary>
        /// The falls of the four sides (CascadaTest, off until water leaves by that side) at the
        /// piece's centre, at ten times the world's scale, with their exit spheres, planes and prefabs.
        /// </summary>
        static GameObject[] Cascadas(Transform parent)
        {
            GameObject[] cas1 = Seis("Cascada", "_1"), cas2 = Seis("Cascada", "_2"), union = Seis("Union");
            return Enumerable.Range(1, 4).Select(lado =>
            {
                GameObject g = Obj("Cascada" + lado, parent, Vector3.zero, false);
                g.transform.localScale = new Vector3(100, 100, 100);
                CascadaTest c = g.AddComponent<CascadaTest>();
                Serie(c, "cascada{0}", lado == 1, lado == 2, lado == 3, lado == 4);
                c.esferaSalida = Esfera("EsferaSalida", g.transform, Vector3.zero, 0.1f, "Objeto", false);
                c.esferaFiltrante = Visible("EsferaFiltrante", g.transform, Vector3.zero, false);
                c.plano = Visible("Plano", g.transform, Vector3.zero);
                c.planoCurvo = Visible("PlanoCurvo", g.transform, Vector3.zero, false);
                c.planoFin = Visible("PlanoFin", g.transform, Lado(lado, 1.7f), false);
                Serie(c, "prefabCas{0}_1", cas1);
                Serie(c, "prefabCas{0}_2", cas2);
                Serie(c, "prefabUnion{0}", union);
                Serie(c, "materialColor{0}", colores);
                c.mascaraSuelo = Suelos;
                c.mascaraDefault = LayerMask.GetMask("Default");
                return g;
            }).ToArray();
        }

        /// <summary>
        /// A normal piece (ControlPieza, water AguaControl with FuenteTest1 sources) or, with c, a
        /// ControlPiezaC piece (AguaControlC, FuenteTest3, AguasControl3) whose sides carry water
        /// (1..6; 5 takes falls at the centre); dirs are dirCentro1..4.
        /// </summary>
        public static GameObject Pieza(int[] lados, bool c = false, int tipoPieza = 0, params int[] dirs)
        {
            bool b0 = Desde();
            GameObject g = Raiz(c ? "PiezaC" : "Pieza");
            GameObject objeto = Visible("Objeto", g.transform, Vector3.zero);
            GameObject agua = Obj(c ? "AguaControlC" : "AguaControl", null, Vector3.zero);
            MonoBehaviour ac = c ? agua.AddComponent<AguaControlC>() : agua.AddComponent<AguaControl>();
            GameObject aguas = Obj("Aguas", agua.transform, Vector3.zero);
            MonoBehaviour acs = c ? aguas.AddComponent<AguasControl3>() : aguas.AddComponent<AguasControl>();
            acs.GetType().GetField("mascaraObjeto").SetValue(acs, Objetos);
            GameObject[] cascadas = Cascadas(agua.transform);
            GameObject[] esferas = new[] { 1, 2, 3, 4, 6 }.Select(i => Esfera("Esfera" + i, agua.transform, i == 6 ? new Vector3(0, -40, 0) : Lado(i, 120), 10, "Objeto", false)).ToArray();
            GameObject centro = Visible("PlanoCentro", agua.transform, Vector3.zero, false);
            GameObject[] planos = Enumerable.Range(1, 4).Select(i => Visible("Plano" + i, agua.transform, Lado(i, 60), false)).ToArray();
            GameObject[] origenes = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                GameObject o = origenes[i] = Esfera("Origen" + (i + 1), agua.transform, Lado(i + 1, 90), 10, "entrada", true, true);
                MonoBehaviour f = c ? o.AddComponent<FuenteTest3>() : o.AddComponent<FuenteTest1>();
                var t = f.GetType();
                t.GetField("origen").SetValue(f, i + 1);
                t.GetField("Aguas").SetValue(f, aguas);
                t.GetField("espera").SetValue(f, espera);
                t.GetField("planoCentro").SetValue(f, centro);
                Serie(f, "esfera{0}", esferas.Take(4).ToArray());
                t.GetField("esfera6").SetValue(f, esferas[4]);
                Serie(f, "Cascada{0}", cascadas);
                if (c) Serie(f, "plano{0}", planos);
            }
            Serie(acs, "orig{0}", origenes);
            Serie(ac, "origen{0}", origenes);
            Serie(ac, "cascada{0}", cascadas);
            ac.GetType().GetField("aguas").SetValue(ac, aguas);
            ac.GetType().GetField("esferaCentro").SetValue(ac, Esfera("EsferaCentro", agua.transform, Vector3.zero, 10, "Suelo1", true));

            MonoBehaviour cp = c ? g.AddComponent<ControlPiezaC>() : g.AddComponent<ControlPieza>();
            var tp = cp.GetType();
            tp.GetField("objeto").SetValue(cp, objeto);
            tp.GetField("materialFijo").SetValue(cp, new Material { name = "fijo" });
            tp.GetField("prefabAguaControl").SetValue(cp, Engine.Asset(agua));
            Serie(cp, "origen{0}", Enumerable.Range(1, 6).Select(i => (object)lados.Contains(i)).ToArray());
            Serie(cp, "dirCentro{0}", dirs.Select(d => (object)d).ToArray());
            if (c) ((ControlPiezaC)cp).tipoPieza = tipoPieza;
            return Hecho(g, b0);
        }

        /// <summary>
        /// A basin of colour c (ControlPiezaCubetaB, or with conC ControlPiezaCubetaC) open at the
        /// given sides (1..5), with its water part (AguaCubeta).
        /// </summary>
        public static GameObject Cubeta(int c, int[] lados, bool conC = false, int tipoFuente = 1)
        {
            bool b0 = Desde();
            GameObject g = Raiz("Cub" + c, "color" + c);
            GameObject bowl = Visible("Cubeta", g.transform, Vector3.zero);
            MonoBehaviour cp = conC ? g.AddComponent<ControlPiezaCubetaC>() : g.AddComponent<ControlPiezaCubetaB>();
            var tp = cp.GetType();
            tp.GetField("objeto").SetValue(cp, bowl);
            tp.GetField("prefabAguaControl").SetValue(cp, AguaCubeta(conC));
            tp.GetField("color").SetValue(cp, c);
            tp.GetField("tipoFuente").SetValue(cp, tipoFuente);
            Serie(cp, "ori{0}", Enumerable.Range(1, 5).Select(i => (object)lados.Contains(i)).ToArray());
            if (cp is ControlPiezaCubetaB b)
            {
                b.objeto1 = Visible("Borde", g.transform, Vector3.zero);
                b.materialFijo = new Material { name = "fijo" };
                b.materialFijo1 = new Material { name = "fijo1" };
            }
            return Hecho(g, b0);
        }

        /// <summary>
        /// A basin's water part (AguaControlCubB, or with conC AguaControlCubC) with its water alto
        /// above the basin's root: FuenteCubetaB sources, AguasControlB, the falls and spheres of its
        /// sides, the blocking plane and the water and fountain prefabs.
        /// </summary>
        public static GameObject AguaCubeta(bool conC = false, float alto = 0)
        {
            bool b0 = Desde();
            GameObject g = Obj("AguaControlCub", null, Vector3.zero);
            MonoBehaviour ac = conC ? g.AddComponent<AguaControlCubC>() : g.AddComponent<AguaControlCubB>();
            Transform agua = Obj("Agua", g.transform, new Vector3(0, alto * 10, 0)).transform;
            GameObject aguas = Obj("Aguas", agua, Vector3.zero);
            aguas.AddComponent<AguasControlB>();
            GameObject[] cascadas = Cascadas(agua);
            GameObject[] esferas = Enumerable.Range(1, 4).Select(i => Esfera("Esfera" + i, agua, Lado(i, 120), 10, "Objeto", false)).ToArray();
            GameObject noEntra = Visible("PlanoNoEntra", agua, Vector3.zero, false);
            GameObject[] aguasP = Seis("AguaCubeta"), fuentes = Seis("FuenteCubeta");
            GameObject[] origenes = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject o = origenes[i] = Esfera("Origen" + (i + 1), agua, Lado(i + 1, 90), 10, "entrada", true, true);
                FuenteCubetaB f = o.AddComponent<FuenteCubetaB>();
                f.origen = i + 1;
                f.Aguas = aguas;
                f.espera = espera;
                Serie(f, "Cascada{0}", cascadas);
                Serie(f, "esfera{0}", esferas);
                Serie(f, "esferaCascada{0}", cascadas.Select(k => k.GetComponent<CascadaTest>().esferaSalida).ToArray());
                Serie(f, "prefabAgua{0}", aguasP);
                Serie(f, "prefabFuente{0}", fuentes);
                Serie(f, "materialColor{0}", colores);
                f.planoNoEntra = noEntra;
                f.mascaraObjeto = Objetos;
            }
            Serie(ac, "origen{0}", origenes);
            Serie(ac, "cascada{0}", cascadas);
            ac.GetType().GetField("aguas").SetValue(ac, aguas);
            return Hecho(g, b0);
        }

        /// <summary>
        /// A source of colour c (ControlPiezaFuente): its water part (AguaControlFuente, kept at full
        /// scale) shows the spheres of the given sides with the colour, and their falls (CascadaTest2).
        /// </summary>
        public static GameObject Fuente(int c, params int[] lados)
        {
            bool b0 = Desde();
            GameObject g = Raiz("Fuente" + c);
            GameObject objeto = Visible("Objeto", g.transform, Vector3.zero);
            GameObject agua = Obj("AguaControlFuente", null, Vector3.zero);
            AguaControlFuente ac = agua.AddComponent<AguaControlFuente>();
            GameObject[][] chorros = { Seis("Chorro", "_1"), Seis("Chorro", "_2"), Seis("Chorro", "_3") };
            for (int i = 1; i <= 4; i++)
            {
                GameObject k = Obj("Cascada" + i, agua.transform, Vector3.zero);
                k.transform.localScale = new Vector3(10, 10, 10);
                CascadaTest2 ct = k.AddComponent<CascadaTest2>();
                Serie(ct, "cascada{0}", i == 1, i == 2, i == 3, i == 4);
                ct.esferaSalida = Esfera("EsferaSalida", k.transform, Vector3.zero, 0.1f, "Objeto", false);
                ct.esferaFiltrante = Visible("EsferaFiltrante", k.transform, Vector3.zero, false);
                ct.circulo = Visible("Circulo", k.transform, Vector3.zero, false);
                for (int n = 1; n <= 3; n++) Serie(ct, "prefabCas{0}_" + n, chorros[n - 1]);
                Serie(ct, "materialColor{0}", colores);
                ct.mascaraSuelo = Suelos;
                Serie(ac, "casc" + i, k);
                Serie(ac, "esfera" + i, Esfera("Esfera" + i, agua.transform, Lado(i, 12), 1, "Objeto", false));
            }
            ControlPiezaFuente cp = g.AddComponent<ControlPiezaFuente>();
            cp.objeto = objeto;
            cp.color = c;
            Serie(cp, "cascada{0}", lados.Contains(1), lados.Contains(2), lados.Contains(3), lados.Contains(4));
            cp.prefabAguaControl = Engine.Asset(agua);
            return Hecho(g, b0);
        }

        /// <summary>A small source (ControlPiezaPfuente): AguaControlPFuente keeps the sources of the given sides.</summary>
        public static GameObject PFuente(params int[] lados)
        {
            bool b0 = Desde();
            GameObject g = Raiz("PFuente");
            GameObject agua = Obj("AguaControlPFuente", null, Vector3.zero);
            AguaControlPFuente ac = agua.AddComponent<AguaControlPFuente>();
            Serie(ac, "origen{0}", Enumerable.Range(1, 4).Select(i => Visible("Origen" + i, agua.transform, Lado(i, 80))).ToArray());
            ControlPiezaPfuente cp = g.AddComponent<ControlPiezaPfuente>();
            cp.objeto = Visible("Objeto", g.transform, Vector3.zero);
            cp.materialFijo = new Material { name = "fijo" };
            Serie(cp, "ori{0}", lados.Contains(1), lados.Contains(2), lados.Contains(3), lados.Contains(4));
            cp.prefabAguaControl = Engine.Asset(agua);
            return Hecho(g, b0);
        }

        /// <summary>A fixed piece (ControlFijo) or, with suelo, a piece whose objeto ControlFuenSuelo hides in play.</summary>
        public static GameObject Fijo(bool suelo = false)
        {
            bool b0 = Desde();
            GameObject g = Raiz(suelo ? "FuenSuelo" : "Fijo");
            GameObject objeto = Visible("Objeto", g.transform, Vector3.zero);
            objeto.layer = LayerMask.NameToLayer("bloque");
            if (suelo) g.AddComponent<ControlFuenSuelo>().objeto = objeto;
            else
            {
                ControlFijo f = g.AddComponent<ControlFijo>();
                f.objeto = objeto;
                f.materialFijo = new Material { name = "fijo" };
            }
            return Hecho(g, b0);
        }

        /// <summary>
        /// A tap (ControlGrifo) or, with bloque, a block (ControlBloque, probing when something on
        /// layer Objeto enters its trigger): the water of each given side shows when a piece is next
        /// to it, and after espera the spheres of the other sides.
        /// </summary>
        public static GameObject Grifo(bool bloque, params int[] lados)
        {
            bool b0 = Desde();
            GameObject g = Raiz(bloque ? "Bloque" : "Grifo");
            MonoBehaviour s = bloque ? g.AddComponent<ControlBloque>() : g.AddComponent<ControlGrifo>();
            if (bloque) { SphereCollider t0 = g.AddComponent<SphereCollider>(); t0.isTrigger = true; t0.radius = 5; }
            else ((ControlGrifo)s).esferita = Obj("Esferita", g.transform, Vector3.zero);
            Serie(s, "lado{0}", lados.Contains(1), lados.Contains(2), lados.Contains(3), lados.Contains(4));
            Serie(s, "agua{0}", Enumerable.Range(1, 4).Select(i => Visible("Agua" + i, g.transform, Lado(i, 5), false)).ToArray());
            Serie(s, "esfera{0}", Enumerable.Range(1, 4).Select(i => Esfera("Esfera" + i, g.transform, Lado(i, 12), 1, "Objeto", false)).ToArray());
            var t = s.GetType();
            t.GetField("sphereRadius").SetValue(s, 2f);
            t.GetField("distancia").SetValue(s, celda);
            t.GetField("espera").SetValue(s, espera);
            t.GetField("mascara").SetValue(s, (LayerMask)LayerMask.GetMask("Suelo1"));
            t.GetField("mascaraSuelo").SetValue(s, Suelos);
            return Hecho(g, b0);
        }

        /// <summary>
        /// A piece with one fall or fountain script of the others (CascadaTestB or CascadaTest4 on
        /// the given side; CascadaTest1 or CascadaTest3 on top) and what it needs, colour c.
        /// </summary>
        public static GameObject Caida<T>(int c, int lado = 0) where T : MonoBehaviour, new()
        {
            bool b0 = Desde();
            GameObject g = Raiz(typeof(T).Name);
            GameObject k = Obj("Agua", g.transform, Vector3.zero);
            k.transform.localScale = new Vector3(10, 10, 10);
            T s = k.AddComponent<T>();
            var t = typeof(T);
            foreach (string f in new[] { "cascada1", "cascada2", "cascada3", "cascada4" })
                t.GetField(f)?.SetValue(s, f == "cascada" + lado);
            t.GetField("esferaSalida").SetValue(s, Esfera("EsferaSalida", k.transform, Vector3.zero, 0.1f, "Objeto", false));
            t.GetField("esferita")?.SetValue(s, Obj("Esferita", k.transform, Vector3.zero));
            t.GetField("planoFin")?.SetValue(s, Visible("PlanoFin", k.transform, Vector3.zero, false));
            t.GetField("color")?.SetValue(s, c);
            t.GetField("mascaraSuelo").SetValue(s, Suelos);
            t.GetField("distan_y")?.SetValue(s, nivel / 2);
            foreach (var f in t.GetFields().Where(f => f.Name.StartsWith("prefabCas") || f.Name.StartsWith("prefabFuente") || f.Name.StartsWith("materialColor")))
                f.SetValue(s, f.FieldType == typeof(Material) ? (object)colores[f.Name.Last() - '1'] : Engine.Asset(Visible(f.Name.Substring(6), null, Vector3.zero)));
            return Hecho(g, b0);
        }
    }
}
