/*
 * Cycles this object's material color through five colors in a repeating loop, holding each for
 * changeInterval seconds of accumulated frame time.
 */
using UnityEngine;

public class FinalCubeColorChange : MonoBehaviour
{
    public Color color0        = Color.red;

    public Color color1         = Color.blue;

    public Color color2        = Color.green;

    public Color color3       = Color.yellow;

    public Color color4    = Color.magenta;

    private float changeInterval = 0.25f;

    private Material cubeMaterial;

    private float elapsedTime;

    // Start is called before the first frame update
    void Start()
    {
        // Renderer.material returns this renderer's own material instance, so the color changes
        // affect only this object.
        cubeMaterial = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // elapsedTime grows by each frame's duration and selects the band below; for example 0.8
        // is under 1.0 and shows color3.
        elapsedTime += Time.deltaTime;

        if (elapsedTime < changeInterval)
        {
            cubeMaterial.color = color0;
        }
        else if (elapsedTime < changeInterval * 2)
        {
            cubeMaterial.color = color1;
        }
        else if (elapsedTime < changeInterval * 3)
        {
            cubeMaterial.color = color2;
        }
        else if (elapsedTime < changeInterval * 4)
        {
            cubeMaterial.color = color3;
        }
        else if (elapsedTime < changeInterval * 5)
        {
            cubeMaterial.color = color4;
        }
        else
        {
            // Resets once the fifth band ends at 1.25 seconds, and that frame keeps color4.
            elapsedTime = 0;
        }
    }
}
