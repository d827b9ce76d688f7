/*
 * xUnit tests that drive the example level through Program.Play, exactly as typed input would.
 * Each test gets a new instance, so a fresh Level resets the shared scene and clock, and console
 * output is captured in a StringWriter. The tests then check positions, velocities, tags, light
 * and material colours, and the text printed by the scripts. Helpers chain the key sequences:
 * picking boxes up, waiting frame by frame for a printed message, and recording colour changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the example's level with typed lines, as the example does. One class, so that
/// the tests, which share the one scene, run one after another.
/// </summary>
public class JobTests
{
    // Right onto BoxA and back to rest: BoxA is carried about 1.1 east of the player.
    private static readonly string[] PickUpA = { "d 10", "40", "a 10", "1" };
    // Then left past BoxB, which is picked up second, about 1.1 west of the player.
    private static readonly string[] PickUpB = { "a 10", "90", "d 10", "1" };

    /// <summary>
    /// Five colours in order, twice over. Colours drops repeated values, so this is the expected
    /// sequence of changes, not of frames.
    /// </summary>
    private static readonly Color[] TwiceOver =
    {
        Color.red, Color.blue, Color.green, Color.yellow, Color.magenta,
        Color.red, Color.blue, Color.green, Color.yellow, Color.magenta
    };

    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The field initializer runs before the constructor, so the Level, and its Engine.Clear, is in
    /// place before output is redirected.
    /// </summary>
    private readonly Level level = new Level();

    public JobTests()
    {
        // Process-wide redirection catches both the scripts' print calls and Program.Play's
        // rejection message.
        Console.SetOut(output);
    }

    private void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            // A mistyped line fails the test instead of silently running no frames.
            Assert.True(Program.Play(line));
        }
    }

    private void PlayUntil(string printed)
    {
        // The output is checked before each frame, so nothing is played if the text is already
        // there. After 100 frames (2 s), the assert below fails.
        for (int frame = 0; frame < 100 && !output.ToString().Contains(printed); frame++)
        {
            Play("1");
        }
        Assert.Contains(printed, output.ToString());
    }

    // Waits out the intro light, then carries BoxA south into ZoneA up to the completing frame.
    private void CompleteZoneA()
    {
        Play("130");
        Play(PickUpA);
        Play("s 10");
        PlayUntil("TRIGGERED!");
    }

    // The colours seen, one entry for each change, frame by frame.
    private List<Color> Colours(Func<Color> colour, int frames)
    {
        List<Color> seen = new List<Color>();
        for (int i = 0; i < frames; i++)
        {
            Play("1");
            // Exact Color equality; both colour() calls read the same state after the same frame.
            if (seen.Count == 0 || seen[seen.Count - 1] != colour())
            {
                seen.Add(colour());
            }
        }
        return seen;
    }

    /// <summary>
    /// An unknown name returns null from the indexer, so this throws.
    /// </summary>
    private Transform Of(string name) => level[name].transform;

    private Vector3 Velocity => level["Player"].GetComponent<Rigidbody>().velocity;

    private static void AssertNear(float x, float y, float z, Vector3 actual)
    {
        // Both values are rounded to three decimal places before comparing.
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
        Assert.Equal(z, actual.z, 3);
    }

    [Fact]
    public void CameraFollowsThePlayerOnXAndZ()
    {
        Play("w d 10");
        Vector3 player = Of("Player").position;
        Vector3 camera = Of("Main Camera").position;
        Assert.True(player.x > 0 && player.z > 0);
        // The camera keeps height 10 and matches the player's x and z exactly in the same frame.
        Assert.Equal((player.x, 10f, player.z), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void EachKeyPushesThePlayerItsWay()
    {
        // One frame with W and A gives (-0.3, 0, 0.3). Two frames of S and D then reach (0.3, 0,
        // -0.3), a change of 0.6 on each axis, or 0.3 per frame.
        Play("w a 1", "1");
        AssertNear(-0.3f, 0, 0.3f, Velocity);
        Play("s d 2", "1");
        AssertNear(0.3f, 0, -0.3f, Velocity);
    }

    [Fact]
    public void SpeedIsCappedAtMaxSpeedKeepingTheDirection()
    {
        Play("w d 60", "2");
        // A capped speed of 15 split evenly over x and z gives about 10.607 on each axis.
        AssertNear(15 / MathF.Sqrt(2), 0, 15 / MathF.Sqrt(2), Velocity);
    }

    [Fact]
    public void TouchedBoxesAreCollectedAndCarried()
    {
        Play(PickUpA);
        Play(PickUpB);
        Transform holder = Of("PlayerCollider");
        // The parent setter appends, so the children's order is the order of pick-up.
        Assert.Equal(new[] { Of("BoxA"), Of("BoxB") }, new[] { holder.GetChild(0), holder.GetChild(1) });
        Assert.Equal("Collected", level["BoxB"].tag);
        // BoxA started east of the player, BoxB at -2.5: both came along as the player went west.
        Assert.True(Of("BoxA").position.x < 0 && Of("BoxB").position.x < -3.5f);
    }

    [Fact]
    public void SpaceThrowsTheLastBoxAndRetagsItAfterAFifthOfASecond()
    {
        Play(PickUpA);
        Play(PickUpB);
        Play("space 1", "1");
        // The push, as printed by Vector3.ToString, points west toward BoxB, the last box taken.
        Assert.Contains("Box push = (-1.00, 0.00, 0.00)", output.ToString());
        Assert.Null(Of("BoxB").parent);
        Assert.Equal(Of("PlayerCollider"), Of("BoxA").parent);
        // The player moves east, opposite the push.
        AssertNear(5, 0, 0, Velocity);
        // With the two frames of the space line's step, this makes ten frames (0.2 s), and the box
        // is still tagged; three more frames see it Collectable again.
        Play("8");
        Assert.Equal("Collected", level["BoxB"].tag);
        Play("3");
        Assert.Equal("Collectable", level["BoxB"].tag);
        Assert.Null(Of("BoxB").parent);
    }

    [Fact]
    public void SpaceWithNothingHeldThrowsNothing()
    {
        Play("space 1", "1");
        Assert.Contains("No box push", output.ToString());
        AssertNear(0, 0, 0, Velocity);
    }

    [Fact]
    public void ListedBoxWhollyInsideCompletesTheZoneOnce()
    {
        CompleteZoneA();
        Assert.Null(Of("BoxA").parent);
        // The destroyed objects stay in level.objects, and their == null is true.
        Assert.True(level["Gate"] == null && level["Wall1"] == null && level["Wall2"] == null);
        // Destroying a child clears its parent, which removes it from the Walls children list.
        Assert.Equal(0, Of("Walls").childCount);
        Assert.Equal(new Color(0.5f, 0.25f, 0, 0.5f), level["MainLight"].GetComponent<Light>().color);
        Assert.True(level["ZoneA"].GetComponent<DropOffPuzzle>() == null);
    }

    [Fact]
    public void BoxPartlyInsideCompletesNothing()
    {
        Play(PickUpA);
        Play("s 10");
        // The box enters ZoneA from above; its left, right and top edges report inside, but its
        // bottom never does.
        PlayUntil("top inside");
        string printed = output.ToString();
        Assert.Contains("left inside", printed);
        Assert.Contains("right inside", printed);
        Assert.DoesNotContain("bottom inside", printed);
        Assert.DoesNotContain("TRIGGERED!", printed);
        Assert.True(level["Gate"] != null);
    }

    [Fact]
    public void SingleBoxWhollyInsideCompletesTheZone()
    {
        Play("130");
        // West onto BoxB and back to rest, then south into ZoneB at x = -4 and to rest again.
        Play("a 10", "40", "d 10", "1");
        Play("s 10", "40", "w 10", "1");
        Assert.Contains("TRIGGERED!", output.ToString());
        Assert.Null(Of("BoxB").parent);
        Assert.True(level["GateB"] == null);
        Assert.Equal(new Color(0, 0.25f, 0.5f, 0.5f), level["MainLight"].GetComponent<Light>().color);
    }

    [Fact]
    public void DestroyedGateShowsTheFinalCube()
    {
        Assert.False(level["FinalCube"].activeSelf);
        CompleteZoneA();
        Assert.True(level["FinalCube"].activeSelf);
    }

    [Fact]
    public void IntroLightCyclesTwiceThenStaysMagenta()
    {
        Light light = level["MainLight"].GetComponent<Light>();
        // 140 frames are 2.8 s. After that, the IntroLighting component is gone from the light.
        Assert.Equal(TwiceOver, Colours(() => light.color, 140));
        Assert.True(level["MainLight"].GetComponent<IntroLighting>() == null);
    }

    [Fact]
    public void DiscoLightCyclesTheMainLight()
    {
        CompleteZoneA();
        Light light = level["MainLight"].GetComponent<Light>();
        Assert.Equal(TwiceOver, Colours(() => light.color, 120));
    }

    [Fact]
    public void FinalCubeCyclesItsMaterial()
    {
        CompleteZoneA();
        Material material = level["FinalCube"].GetComponent<Renderer>().material;
        Assert.Equal(TwiceOver, Colours(() => material.color, 120));
    }
}
