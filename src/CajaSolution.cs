using UnityEngine;

/// <summary>
/// Solution box: both buttons become visible when it appears.
/// </summary>
public class CajaSolution : MonoBehaviour
{

    public GameObject buttonCancel;
    public GameObject buttonOk;
    // Start is called before the first frame update
    void Start()
    {
        buttonCancel.SetActive(true);
        buttonOk.SetActive(true);

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void activarBotones(){

    }
}
