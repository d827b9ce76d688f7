/*
 * Runs the game's scripts without the editor. Level builds the scene object by object and sets the
 * scripts' fields. Main then reads lines from standard input until it ends, and Play turns each
 * line into held keys and a frame count and calls Engine.Frame that many times. After each
 * accepted line, Main prints every object that Level created, destroyed ones included, so each
 * step of a run can be followed. The tests use Level's own list and name indexer to find objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level as the scene would hold it, with the inspector's values set in code.
/// </summary>
public class Level
{
    /// <summary>
    /// Holds every object this level made, in creation order, and keeps destroyed ones. Print and
    /// the indexer depend on that.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();

    public Level()
    {
        // The scene, coroutines, held keys and time are static. Without this call, a second Level,
        // such as the one each test builds, would run alongside the objects of the one before.
        Engine.Clear();

        GameObject player = Add("Player", 0, 0, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<playerMovementScript>();
        // A little larger than the player, so that boxes stick on contact.
        GameObject playerCollider = Add("PlayerCollider", 0, 0, 0);
        playerCollider.transform.localScale = new Vector3(1.2f, 1, 1.2f);
        // The parent setter keeps the world position. Both sit at the origin, so the offset is
        // zero and the collider moves with the player.
        playerCollider.transform.parent = player.transform;
        playerCollider.AddComponent<Collider>().isTrigger = true;
        playerCollider.AddComponent<CollisionScript>();

        Add("Main Camera", 0, 10, 0).AddComponent<CameraFollow>().playerObject = player;
        GameObject mainLight = Add("MainLight", 0, 5, 0);
        mainLight.AddComponent<Light>();
        mainLight.AddComponent<IntroLighting>();

        GameObject boxA = Box("BoxA", 2.5f);
        GameObject boxB = Box("BoxB", -2.5f);

        // The parent setter keeps world positions, so Wall1 and Wall2 sit 1 west and 1 east of
        // Walls and move with it.
        GameObject walls = Add("Walls", 0, 0, 4);
        Add("Wall1", -1, 0, 4).transform.parent = walls.transform;
        Add("Wall2", 1, 0, 4).transform.parent = walls.transform;
        GameObject finalCube = Add("FinalCube", 0, 0, 6);
        finalCube.AddComponent<Renderer>();
        finalCube.AddComponent<FinalCubeColorChange>();
        finalCube.AddComponent<DiscoLighting>();
        // Inactive objects are left out of the engine's Live lists, so the cube's scripts neither
        // start nor update until it is activated.
        finalCube.SetActive(false);
        GameObject gate = Add("Gate", 0, 0, 5);
        gate.AddComponent<WInningScript>().objectToShowOnWin = finalCube;

        DropOffPuzzle zoneA = Zone("ZoneA", 4, new Color(1, 0.5f, 0));
        zoneA.puzzleSolutionBoxList = new[] { boxA };
        zoneA.objectsToDestroyOnCompletion = new[] { gate };
        zoneA.groupToDelete = walls;

        DropOffPuzzle zoneB = Zone("ZoneB", -4, new Color(0, 0.5f, 1));
        zoneB.puzzleSolutionBox = boxB;
        // ZoneB names its box through the single field and lists none.
        zoneB.puzzleSolutionBoxList = new GameObject[0];
        zoneB.objectsToDestroyOnCompletion = new[] { Add("GateB", -4, 0, -6) };
    }

    /// <summary>
    /// Searches the objects list, not the scene, so a destroyed object is still returned and
    /// compares equal to null. A name that was never added gives a real null.
    /// </summary>
    public GameObject this[string name] => objects.Find(o => o.name == name);

    /// <summary>
    /// The GameObject constructor also adds the object to the engine's static scene, and the
    /// position set here is a world position.
    /// </summary>
    private GameObject Add(string name, float x, float y, float z)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        objects.Add(gameObject);
        return gameObject;
    }

    private GameObject Box(string name, float x)
    {
        GameObject box = Add(name, x, 0, 0);
        box.tag = "Collectable";
        box.AddComponent<Collider>();
        box.AddComponent<Renderer>();
        return box;
    }

    // A flat 3 by 3 zone, 3 south of the boxes' row.
    private DropOffPuzzle Zone(string name, float x, Color color)
    {
        // The engine's box is a unit cube scaled by localScale. For ZoneA at x = 4 this spans x
        // 2.5 to 5.5 and z -4.5 to -1.5.
        GameObject zone = Add(name, x, 0, -3);
        zone.transform.localScale = new Vector3(3, 0.1f, 3);
        zone.AddComponent<Collider>().isTrigger = true;
        zone.AddComponent<Renderer>().material.color = color;
        return zone.AddComponent<DropOffPuzzle>();
    }

    public void Print()
    {
        // Formats with the invariant culture, so the decimal separator is a point on any system.
        Console.WriteLine(FormattableString.Invariant($"t = {Time.time:F2} s"));
        foreach (GameObject o in objects)
        {
            if (o == null)
            {
                // o is never a real null here. The overloaded == reports the destroyed flag, so
                // the name can still be read.
                Console.WriteLine($"  {o.name}: destroyed");
                continue;
            }
            string line = $"  {o.name}: {o.transform.position}";
            if (o.transform.parent != null)
            {
                line += ", parent " + o.transform.parent.gameObject.name;
            }
            line += ", tag " + o.tag + (o.activeSelf ? "" : ", inactive");
            Light light = o.GetComponent<Light>();
            if (light != null)
            {
                line += ", light " + light.color;
            }
            Renderer renderer = o.GetComponent<Renderer>();
            if (renderer != null)
            {
                line += ", material " + renderer.material.color;
            }
            // Only the game's scripts derive from MonoBehaviour; the light, renderer, collider and
            // rigidbody are plain components and are not listed.
            MonoBehaviour[] scripts = o.GetComponents<MonoBehaviour>();
            if (scripts.Length > 0)
            {
                line += ", scripts " + string.Join(" ", scripts.Select(s => s.GetType().Name));
            }
            Console.WriteLine(line);
        }
    }
}

/// <summary>
/// Does the engine's part: builds the level, then runs its frames from typed lines such as
/// "w d 25" (keys held, then the number of frames) and prints the scene after each line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame advances time by 0.02 s, so "w d 25" holds W and D for 0.5 s.
    /// </summary>
    private const float FrameLength = 0.02f;

    /// <summary>
    /// Only these lower-case words count as keys. "W" or "Space" makes the line fail.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["w"] = KeyCode.W, ["a"] = KeyCode.A, ["s"] = KeyCode.S, ["d"] = KeyCode.D, ["space"] = KeyCode.Space
    };

    public static void Main()
    {
        Level level = new Level();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A rejected line runs no frames and prints no scene.
            if (Play(line))
            {
                level.Print();
            }
        }
    }

    /// <summary>
    /// Runs one typed line; false, after naming the word, when a word is neither a key nor a count.
    /// </summary>
    public static bool Play(string line)
    {
        List<KeyCode> held = new List<KeyCode>();
        int frames = 0;
        // Every count overwrites frames, so the last count wins. A line with keys but no count
        // runs zero frames, yet still returns true and prints. A negative count also runs nothing.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (keys.TryGetValue(word, out KeyCode key))
            {
                held.Add(key);
            }
            else if (!int.TryParse(word, out frames))
            {
                Console.WriteLine($"Not a key or a count: {word}; line skipped");
                return false;
            }
        }
        for (int i = 0; i < frames; i++)
        {
            // The same keys are held for every frame of the line. Input.GetKeyDown is therefore
            // true only in the first frame, and only if the previous frame did not hold that key.
            Engine.Frame(FrameLength, held.ToArray());
        }
        return true;
    }
}
