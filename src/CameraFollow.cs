using UnityEngine;

/// <summary>
/// Tracks the player on X and Z while keeping the camera's own height.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public GameObject playerObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Requires playerObject to be assigned in the inspector.
        transform.position = new Vector3(playerObject.transform.position.x, transform.position.y, playerObject.transform.position.z);
    }
}
