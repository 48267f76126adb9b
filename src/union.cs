using UnityEngine;



public class union : MonoBehaviour
{
    public GameObject segmento;
    public Transform trSegmento;
    public float test1;
    public float test2;

    // Use this for initialization
    void Start ()
    {
        test1 = 0;
        test2 = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Copies the segment's position each frame so this object follows it; rotation is not
        // copied.
        transform.position = new Vector3(trSegmento.position.x, trSegmento.position.y, trSegmento.position.z);
	}
}
