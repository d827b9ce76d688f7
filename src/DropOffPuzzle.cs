/*
 * Detects when a target box lies fully inside this object's footprint on the X/Z plane, then
 * completes the puzzle. On completion it detaches the box, destroys the listed objects and the
 * cached children of a group, and sets the main light to a dimmed copy of this object's color. In
 * the list case it also removes itself. Start caches the sizes, the light and the group's
 * children, and OnTriggerStay runs the test while a solution box overlaps the trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropOffPuzzle : MonoBehaviour
{
    public GameObject puzzleSolutionBox;
    public GameObject[] puzzleSolutionBoxList;
    public GameObject[] objectsToDestroyOnCompletion;
    /// <summary>
    /// Filled in Start from groupToDelete's children as they are at that moment, and left null when
    /// no group is set.
    /// </summary>
    private List<GameObject> extraObjectsToDelete;
    public GameObject groupToDelete;

    private float boxWidth;
    private float boxHeight;

    private float solutionBoxWidth;
    private float solutionBoxHeight;

    /// <summary>
    /// Static, so every instance shares the one light found by whichever Start ran last.
    /// </summary>
    private static Light mainLight;
    private Color lightColor;


    // Start is called before the first frame update
    void Start()
    {
        mainLight = GameObject.Find("MainLight").GetComponent<Light>();

        lightColor = GetComponent<Renderer>().material.color;

        // Dividing a Color scales all four channels, alpha included, so red (1,0,0,1) becomes
        // (0.5,0,0,0.5).
        lightColor /= 2f;

        // bounds is the world-space box, so X gives the width and Z gives the depth that is used
        // as height on the ground plane.
        Vector3 boxSize = GetComponent<Renderer>().bounds.size;
        boxWidth        = boxSize.x;
        boxHeight       = boxSize.z;

        if (puzzleSolutionBox != null)
        {
            Vector3 solutionBoxSize     = puzzleSolutionBox.GetComponent<Renderer>().bounds.size;
            solutionBoxWidth            = solutionBoxSize.x;
            solutionBoxHeight           = solutionBoxSize.z;
        }

        if (groupToDelete != null)
        {
            extraObjectsToDelete = new List<GameObject>();

            foreach(Transform t in groupToDelete.transform)
            {
                extraObjectsToDelete.Add(t.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        // Reacts only to overlap with the single solution box or with a box from the list, and
        // ignores other colliders.
        if (other.gameObject == puzzleSolutionBox || ArrayContains(puzzleSolutionBoxList, other.gameObject))
        {
            // A non-empty list takes precedence, and every listed box is tested, not only the one
            // overlapping now.
            if (puzzleSolutionBoxList.Length != 0) {
                foreach (GameObject box in puzzleSolutionBoxList)
                {
                    float left = transform.position.x - boxWidth / 2;
                    float right = transform.position.x + boxWidth / 2;
                    // top is the smaller Z edge and bottom the larger one, so with this object at
                    // z=0 and a depth of 4 they are -2 and 2.
                    float top = transform.position.z - boxHeight / 2;
                    float bottom = transform.position.z + boxHeight / 2;

                    float solutionLeft, solutionRight, solutionTop, solutionBottom;


                    Vector3 solutionBoxSize = box.GetComponent<Renderer>().bounds.size;
                    solutionLeft = box.transform.position.x - solutionBoxSize.x / 2;
                    solutionRight = box.transform.position.x + solutionBoxSize.x / 2;
                    solutionTop = box.transform.position.z - solutionBoxSize.z / 2;
                    solutionBottom = box.transform.position.z + solutionBoxSize.z / 2;

                    if (solutionLeft >= left)
                    {
                        print("left inside");
                    }
                    if (solutionRight <= right)
                    {
                        print("right inside");
                    }
                    if (solutionTop >= top)
                    {
                        print("top inside");
                    }
                    if (solutionBottom <= bottom)
                    {
                        print("bottom inside");
                    }

                    // All four edges must lie inside; a box at x=1 with width 2 spans 0 to 2 and
                    // fits within -2 to 2.
                    if (solutionLeft >= left && solutionRight <= right && solutionTop >= top && solutionBottom <= bottom)
                    {
                        print("TRIGGERED!");
                        // Clearing the parent releases a box that CollisionScript attached to its
                        // carrier.
                        box.transform.parent = null;
                        DestroyObjectsForCompletion();
                        UpdateLightColorForCompletion();
                        // Removing this component stops further checks, and the return skips the
                        // rest of the list in this call.
                        Destroy(this);
                        return;
                    }

                }
            } else
            {
                float left = transform.position.x - boxWidth / 2;
                float right = transform.position.x + boxWidth / 2;
                float top = transform.position.z - boxHeight / 2;
                float bottom = transform.position.z + boxHeight / 2;

                // Uses the sizes cached in Start, while the list path reads each box's bounds on
                // every call.
                float solutionLeft = puzzleSolutionBox.transform.position.x - solutionBoxWidth / 2;
                float solutionRight = puzzleSolutionBox.transform.position.x + solutionBoxWidth / 2;
                float solutionTop = puzzleSolutionBox.transform.position.z - solutionBoxHeight / 2;
                float solutionBottom = puzzleSolutionBox.transform.position.z + solutionBoxHeight / 2;

                if (solutionLeft >= left && solutionRight <= right && solutionTop >= top && solutionBottom <= bottom)
                {
                    print("TRIGGERED!");
                    DestroyObjectsForCompletion();
                    UpdateLightColorForCompletion();
                    puzzleSolutionBox.transform.parent = null;
                }
            }
        }
    }

    private void DestroyObjectsForCompletion()
    {
        foreach (GameObject objectToDestroy in objectsToDestroyOnCompletion)
        {
            Destroy(objectToDestroy);
        }
        if (extraObjectsToDelete != null)
        {
            foreach (GameObject objectToDestroy in extraObjectsToDelete)
            {
                Destroy(objectToDestroy);
            }
        }
    }

    private void UpdateLightColorForCompletion()
    {
        mainLight.color = lightColor;
    }

    /// <summary>
    /// Compares by reference in a linear scan and returns false for an empty array.
    /// </summary>
    private bool ArrayContains(GameObject[] array, GameObject g)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == g)
            {
                return true;
            }
        }
        return false;
    }
}
