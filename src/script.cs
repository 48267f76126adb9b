using UnityEngine;

/// <summary>
/// Slides its object sideways every frame; nothing else changes.
/// </summary>
public class script : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along x at speed units per second; scaling by Time.deltaTime keeps the rate
        // independent of frame rate.
        transform.position = new Vector3(transform.position.x + Time.deltaTime * speed, transform.position.y, transform.position.z);
    }
}
