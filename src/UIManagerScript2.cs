/*
 * On Start, spawns one prefab from prefabLevel at the origin, chosen by nivelActual.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerScript2 : MonoBehaviour {
    public GameObject[] prefabLevel;
    int nivel;

    // Use this for initialization
    void Start () {
        nivel = 1;
        // Level N uses index N-1, and level 0 uses index 1.
        if(ControladorJuego.nivelActual != 0) {
            nivel = ControladorJuego.nivelActual - 1;
        }

        GameObject game = Instantiate(prefabLevel[nivel], new Vector3(0, 0, 0), Quaternion.identity);
        

    }
}
