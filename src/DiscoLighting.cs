/*
 * Cycles the MainLight's color through five colors without end, holding each for a quarter second
 * of accumulated frame time.
 */
using UnityEngine;

public class DiscoLighting : MonoBehaviour
{
    public Color color0 = Color.red;

    public Color color1 = Color.blue;

    public Color color2 = Color.green;

    public Color color3 = Color.yellow;

    public Color color4 = Color.magenta;

    private float changeInterval = 0.25f;

    public Light mainLight;

    private float elapsedTime;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any light set in the Inspector, so the scene needs an object named MainLight
        // that has a Light component.
        mainLight = GameObject.Find("MainLight").GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;

        // Each band spans changeInterval, so with 0.25 an elapsed time of 0.6 falls in the third
        // band and shows color2.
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
        else
        {
            // Past 1.25 seconds the timer restarts, and on that frame the color stays at color4.
            elapsedTime = 0;
        }
    }
}
