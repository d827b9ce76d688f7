/*
 * Plays a one-time color show on the Light on this object: five colors twice over, a quarter
 * second each. After that it removes the script, so the light keeps its last color.
 */
using UnityEngine;

public class IntroLighting : MonoBehaviour
{
    public Color color0        = Color.red;

    public Color color1         = Color.blue;

    public Color color2        = Color.green;

    public Color color3       = Color.yellow;

    public Color color4    = Color.magenta;

    private float changeInterval = 0.25f;

    private float elapsedTime;

    public Light mainLight;

    public float duration = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Uses the Light on this same object and replaces any light set in the Inspector.
        mainLight = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;

        // Bands run 0.25 seconds each, and the second pass from 1.25 to 2.5 seconds repeats color0
        // to color4 in order, so 1.3 shows color0 again.
        if (elapsedTime < changeInterval)
        {
            mainLight.color = color0;
        }
        else if (elapsedTime < changeInterval * 2)
        {
            mainLight.color = color1;
        }
        else if (elapsedTime < changeInterval * 3)
        {
            mainLight.color = color2;
        }
        else if (elapsedTime < changeInterval * 4)
        {
            mainLight.color = color3;
        }
        else if (elapsedTime < changeInterval * 5)
        {
            mainLight.color = color4;
        }
        else if (elapsedTime < changeInterval * 6)
        {
            mainLight.color = color0;
        }
        else if (elapsedTime < changeInterval * 7)
        {
            mainLight.color = color1;
        }
        else if (elapsedTime < changeInterval * 8)
        {
            mainLight.color = color2;
        }
        else if (elapsedTime < changeInterval * 9)
        {
            mainLight.color = color3;
        }
        else if (elapsedTime < changeInterval * 10)
        {
            mainLight.color = color4;
        }
        else if ( elapsedTime > changeInterval * 10)
        {
            // Destroy(this) removes only this component, so updates stop and the light stays
            // color4.
            Destroy(this);
        }
    }

}
