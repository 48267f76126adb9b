using UnityEngine;

public class testInsta : MonoBehaviour
{
    public GameObject prefab;
	private GameObject building;

	// Use this for initialization
	void Start () {
        // The copy is placed at a fixed world position, then parented without moving it in world
        // space.
        building = Instantiate(prefab, new Vector3(-3.07f , -1.5f, 0), Quaternion.identity);
        building.transform.parent = this.transform;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
