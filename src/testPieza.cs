using UnityEngine;

public class testPieza : MonoBehaviour
{
    public GameObject childPrefab;
    public GameObject childInstance;

    // Use this for initialization
    void Awake()
    {
        // Done in Awake so the child exists before any Start runs; it is parented first, then
        // centred on this object.
        childInstance = Instantiate(childPrefab);
        childInstance.transform.parent = transform;
        childInstance.transform.localPosition = Vector3.zero;
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
    }
}
