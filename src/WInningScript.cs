using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Shows the win object when this component is destroyed.
/// </summary>
public class WInningScript : MonoBehaviour
{
    public GameObject objectToShowOnWin;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        // Also runs on scene unload, and requires objectToShowOnWin to be assigned.
        objectToShowOnWin.SetActive(true);
    }
}
