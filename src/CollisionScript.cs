using UnityEngine;

/// <summary>
/// Attached to the player's collider; sticks collectable boxes to it on contact.
/// </summary>
public class CollisionScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag.Equals("Collectable"))
        {
            // Retagging stops the same box being picked up again until a throw restores the tag.
            other.gameObject.tag = "Collected";

            // Parenting makes the box move with the player and puts it last among the children.
            other.gameObject.transform.parent = gameObject.transform;

        }
    }
}
