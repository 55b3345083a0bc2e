// The game's parts, run through the start's own scene and the stand-in's frames and input, then the
// rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine, GUI and Cursor hold static state, so the assembly attribute runs these tests one at a
/// time rather than side by side.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a new scene filled by
    /// Scenes.Main; a test that needs another scene calls NewScene itself.
    /// </summary>
    public GameTests()
    {
        Engine.NewScene();
        Scenes.Main();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Only non-public fields are looked up, so a public or misspelled name gives null from
    /// GetField and a NullReferenceException here.
    /// </summary>
    static object Field(object obj, string name) => obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
    static Player.PlayerState State() => (Player.PlayerState)Field(Object.FindObjectOfType<Player>(), "state");
    static bool Met(string description) => Object.FindObjectOfType<Globals>().currentMission.GetCondition(description).met;
    /// <summary>
    /// For a turn about the vertical axis, forward.x is the sine of the yaw, so 0.7071 gives 45;
    /// Asin only spans -90 to 90.
    /// </summary>
    static float Degrees(float sine) => MathF.Asin(sine) * Mathf.Rad2Deg;

    /// <summary>
    /// The one-second run lets the frames pick up the mouse move; the mouse-look test expects 15
    /// units of move to turn the player 45 degrees.
    /// </summary>
    static void Aim(float mouseX)
    {
        Engine.MoveMouse(mouseX, 0);
        Engine.Run(1);
    }

    /// <summary>
    /// Aims 15 units, where the tests expect the computer, and clicks the left mouse button on it;
    /// several tests drive the menu this opens.
    /// </summary>
    static void OpenComputer()
    {
        Engine.Run(3);
        Aim(15);
        Engine.Press(KeyCode.Mouse0);
    }

    /// <summary>
    /// Swaps Console.Out for a buffer while the action runs; the finally restores the real writer
    /// even when the action or an assertion in it throws, so later output is not lost.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void OpeningCutsceneWalksThePathThenHandsOverToThePlayer()
    {
        Path path = Object.FindObjectOfType<Path>();
        Transform person = GameObject.Find("PersonRoot").transform;
        Engine.Frame();
        Assert.Equal(Player.PlayerState.Cutscene, State());
        // nodeIndex leaves 0 once the person reaches the first node, which the next assertion
        // expects near z 20.
        while (path.nodeIndex == 0)
            Engine.Frame();
        Assert.InRange(person.position.z, 19, 21);
        Vector3 walking = person.forward;
        // The facing is saved before each frame, so when the loop ends it holds the direction of
        // the last frame before the path concluded.
        while (!path.pathConcluded)
        {
            walking = person.forward;
            Engine.Frame();
        }
        Assert.InRange(person.position.z, 7, 9);
        Vector3 turned = person.forward;
        // A ground-plane dot product below -0.99 means the person ended facing within about 8
        // degrees of straight back (cos 172° ≈ -0.99).
        Assert.True(walking.x * turned.x + walking.z * turned.z < -0.99f);
        Engine.Run(1);
        // Compares the printed forms, so a second later the facing must match to the precision
        // ToString shows, not bit for bit.
        Assert.Equal(turned.ToString(), person.forward.ToString());
        Assert.False(GameObject.Find("SecurityCamera").transform.GetComponentInChildren<Camera>().enabled);
        Assert.Equal(Player.PlayerState.Normal, State());
        Assert.True(Find<Image>("Marker").enabled);
    }

    [Fact]
    public void FadeClearsTheScreenInFiveSeconds()
    {
        Engine.Run(2.5f);
        // Assert.Equal with precision 2 rounds both to two decimals; half the alpha gone at 2.5
        // seconds and none at 5 fits a linear fade.
        Assert.Equal(0.5f, GUI.color.a, 2);
        Engine.Run(2.5f);
        Assert.Equal(0f, GUI.color.a, 3);
    }

    [Fact]
    public void MouseLookTurnsThePlayerAndTiltsTheCameraWithinLimits()
    {
        Engine.Run(3);
        Transform player = GameObject.Find("Player").transform, camera = Object.FindObjectOfType<Player>().cam.transform;
        Aim(15);
        Assert.Equal(45, Degrees(player.forward.x), 1);
        Aim(100);
        // At 45 degrees per 15 units, 115 units would be 345 degrees and read about -15; reading
        // 90 shows the yaw held at a limit.
        Assert.Equal(90, Degrees(player.forward.x), 1);
        Engine.MoveMouse(0, 100);
        Engine.Run(1);
        // Moving the mouse 100 up tilts the camera's forward to 60 degrees above level, the pitch
        // limit this test expects.
        Assert.Equal(60, Degrees(camera.forward.y), 1);
    }

    [Fact]
    public void AimingOutlinesTheObjectUntilTheAimMovesAwayAndNotThroughABlock()
    {
        Engine.Run(3);
        Material computer = Find<MeshRenderer>("Computer").materials[0];
        Aim(15);
        // The first aim lands on the computer and gives it an outline of 0.2; the second Aim(15)
        // turns a further 45 degrees off it and the outline goes back to 0.
        Assert.Equal(0.2f, computer.GetFloat("_Outline"));
        Aim(15);
        Assert.Equal(0f, computer.GetFloat("_Outline"));
        // The next second's console output must name the wall, and the person behind it stays at
        // 0, so an object behind a blocker is not outlined.
        Assert.Contains("Blocked by: Wall", Output(() => Engine.Run(1)));
        Assert.Equal(0f, Find<MeshRenderer>("Person").materials[0].GetFloat("_Outline"));
    }

    [Fact]
    public void ClickingTheComputerOpensItsMenuAndFreesTheCursor()
    {
        OpenComputer();
        Assert.NotNull(GameObject.Find("ComputerMenu"));
        Assert.Equal(Player.PlayerState.InMenu, State());
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void QuestioningThePersonTicksConditionsAndCloseReturnsToNormal()
    {
        Engine.Run(3);
        // With no aim the click goes straight ahead, where the test expects the person.
        Engine.Press(KeyCode.Mouse0);
        var dialogue = Object.FindObjectOfType<CharacterDialogueScript>();
        Assert.Equal("PersonPortrait", dialogue.portrait.sprite.name);
        Assert.Equal("Alex", dialogue.transform.GetChild(0).GetComponent<Text>().text);
        // Each Click result is asserted, so a button label that is not on screen fails the test at
        // that step.
        Assert.True(Engine.Click("Where were you?"));
        Assert.True(Engine.Click("OK"));
        Assert.True(Met("Asked about the alibi"));
        Assert.True(Engine.Click("Why him?"));
        Assert.True(Met("Found the motive"));
        Assert.Equal("Motive", Object.FindObjectOfType<PopupMenu>().transform.GetChild(0).GetComponent<Text>().text);
        Assert.True(Engine.Click("Close"));
        // Close must destroy the dialogue clone, give control back and clear Person's private
        // talking flag.
        Assert.Null(GameObject.Find("CharacterDialogue(Clone)"));
        Assert.Equal(Player.PlayerState.Normal, State());
        Assert.False((bool)Field(Object.FindObjectOfType<Person>(), "talking"));
    }

    [Fact]
    public void CallingDispatchFromThePhoneTicksTheBackupCall()
    {
        Engine.Run(3);
        // -15 turns the opposite way from the computer, to where the test expects the phone.
        Aim(-15);
        Engine.Press(KeyCode.Mouse0);
        Assert.True(Engine.Click("Call"));
        Assert.Equal("PhonePortrait", Object.FindObjectOfType<CharacterDialogueScript>().portrait.sprite.name);
        Assert.True(Engine.Click("Send backup"));
        Assert.True(Engine.Click("OK"));
        Assert.True(Met("Called for backup"));
    }

    [Fact]
    public void RaidShowsOneCheckRowPerCondition()
    {
        // One condition is set ahead of time so the rows below must copy each condition's state,
        // in the mission's order, not all read false.
        Object.FindObjectOfType<Globals>().currentMission.SetCondition("Found the motive", true);
        OpenComputer();
        Engine.Click("Raid");
        Toggle[] rows = GameObject.Find("MarkupUI").GetComponentsInChildren<Toggle>();
        Assert.Equal(new[] { false, true, false }, rows.Select(row => row.isOn));
        Assert.Equal(new[] { "Asked about the alibi", "Found the motive", "Called for backup" }, rows.Select(row => row.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void ToggleSpaceAlternatesTheSkyboxAndGoToSpaceSetsSpace()
    {
        OpenComputer();
        Engine.Click("Toggle space");
        Assert.Equal("Space", RenderSettings.skybox.name);
        Engine.Click("Toggle space");
        Assert.Equal("Sky", RenderSettings.skybox.name);
        // Go to space is clicked while the skybox is Sky, so it sets Space rather than flipping
        // it.
        Engine.Click("Go to space");
        Assert.Equal("Space", RenderSettings.skybox.name);
    }

    [Fact]
    public void EscapeAndEndGameQuit()
    {
        Engine.Press(KeyCode.Escape);
        Assert.True(Engine.Ended);
        // Escape has already ended the run, so a fresh scene is built before the End game button
        // is tried.
        Engine.NewScene();
        Scenes.Main();
        OpenComputer();
        Engine.Click("End game");
        Assert.True(Engine.Ended);
    }

    [Fact]
    public void DoorOpensThenClosesAfterItsOpenTime()
    {
        Transform left = GameObject.Find("LeftDoor").transform, right = GameObject.Find("RightDoor").transform;
        Engine.Run(2);
        // After two seconds each door has slid about 15 units along local z, the two mirrored; by
        // twelve seconds both are back within 0.2 of zero.
        Assert.InRange(left.localPosition.z, 15, 15.2f);
        Assert.InRange(right.localPosition.z, -15.2f, -15);
        Engine.Run(10);
        Assert.InRange(left.localPosition.z, -0.2f, 0);
        Assert.InRange(right.localPosition.z, 0, 0.2f);
    }

    [Fact]
    public void DrawArcAndCurveArcPlaceTheLinePoints()
    {
        OpenComputer();
        LineRenderer line = Find<LineRenderer>("Arc");
        line.transform.position = new Vector3(2, 0, 3);
        Engine.Click("Curve arc");
        // The expected points start at (0, 0, 0) despite the move to (2, 0, 3); the inner x values
        // are thirds of 10, printed as 3.33 and 6.67.
        Assert.Equal(new[] { "(0, 0, 0)", "(3.33, 1.33, 0)", "(6.67, 1.33, 0)", "(10, 0, 0)" }, Enumerable.Range(0, line.numPositions).Select(i => line.GetPosition(i).ToString()));
        Engine.Click("Draw arc");
        Assert.Equal(5, line.numPositions);
        // Draw arc resizes the line to five points, and only indexes 0, 1 and 4 are checked.
        Assert.Equal(new[] { "(0, 0, 0)", "(5, 0, 0)", "(10, 0, 0)" }, new[] { 0, 1, 4 }.Select(i => line.GetPosition(i).ToString()));
    }

    [Fact]
    public void MenuTestOpensTheVictimsDialogueWithoutPortrait()
    {
        Engine.NewScene();
        Scenes.MenuTest();
        Engine.Frame();
        var dialogue = Object.FindObjectOfType<CharacterDialogueScript>();
        Assert.Equal("Alex", dialogue.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(dialogue.portrait.enabled);
    }

    [Fact]
    public void EfficiencyDropsAHundredthASecondPastFiveMinutes()
    {
        // Frames run until the state leaves Cutscene, so the 350.7 seconds that follow start from
        // the hand-over to the player.
        while (State() == Player.PlayerState.Cutscene)
            Engine.Frame();
        Engine.Run(350.7f);
        Assert.Equal(4.5f, Object.FindObjectOfType<Player>().EfficiencyRating, 3);
    }

    [Fact]
    public void AConditionTheMissionDoesNotHoldWarnsAndCannotBeSet()
    {
        Mission mission = Object.FindObjectOfType<Globals>().currentMission;
        // GetCondition prints a warning and gives null for a description the mission lacks;
        // SetCondition on one throws instead of adding it.
        Assert.Contains("Condition: 'Stole the car' was not found.", Output(() => Assert.Null(mission.GetCondition("Stole the car"))));
        Assert.Throws<NullReferenceException>(() => mission.SetCondition("Stole the car", true));
    }

    [Fact]
    public void TStartsATalkAnimationOnlyFromIdle()
    {
        Engine.Run(3);
        Animator animator = Find<Animator>("PersonRoot");
        Engine.Press(KeyCode.T);
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Engine.Run(0.5f);
        // The second T comes 0.5 s after the first; had it replayed the talk state, 0.5 s later
        // that state would still be under a second old and not Idle, so Idle here shows it was
        // ignored.
        Engine.Press(KeyCode.T);
        Engine.Run(0.5f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }
}
