// The start: builds a scene in code, as Unity would load it, then plays the host's part, running
// frames from the commands typed on standard input, one a line (see README.md).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Main";
        Engine.NewScene();
        if (scene == "Main")
            Scenes.Main();
        else if (scene == "MenuTest")
            Scenes.MenuTest();
        else
        {
            Console.WriteLine($"Unknown scene {scene}: Main or MenuTest");
            return;
        }
        string line;
        while (!Engine.Ended && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "key": Engine.Press(Enum.Parse<KeyCode>(rest)); break;
                    case "mouse":
                        string[] move = rest.Split(' ');
                        Engine.MoveMouse(float.Parse(move[0], CultureInfo.InvariantCulture), float.Parse(move[1], CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        if (!Engine.Click(rest))
                            Console.WriteLine($"No active button labelled {rest}");
                        break;
                    case "show": Console.Write(Engine.Show(rest == "" ? null : rest)); break;
                    case "": break;
                    default: Console.WriteLine($"Unknown command: {line}"); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine($"Unknown command: {line}");
            }
        }
    }
}

/// <summary>The scenes, built as Unity would load them, with the sample mission's assets.</summary>
public static class Scenes
{
    public static void Main()
    {
        var (mission, dispatch) = SampleMission();
        Globals globals = Make("Globals").AddComponent<Globals>();
        globals.outlineColour = Color.yellow;
        globals.currentMission = mission;
        globals.playWithCutscene = true;
        Transform canvas = Make("Canvas").transform;
        Image marker = Make("Marker", canvas).AddComponent<Image>();
        ObjectMenu computerMenu = Menu("ComputerMenu", canvas), phoneMenu = Menu("PhoneMenu", canvas);

        Player player = Make("Player").AddComponent<Player>();
        player.cam = Make("Camera", player.transform).AddComponent<Camera>();
        player.cam.gameObject.AddComponent<CameraFade>().fadeTexture = new Texture2D(1, 1);
        player.marker = marker;
        player.cursorText = new Texture2D(1, 1);

        Transform personRoot = Make("PersonRoot", null, new Vector3(0, 0, 30)).transform;
        personRoot.gameObject.AddComponent<Animator>();
        Person person = Interactable<Person>("Person", personRoot, Vector3.zero);
        person.pTransform = personRoot;
        person.portraitSprite = MenuElements.personPortrait;
        Transform path = Make("Path").AddComponent<Path>().transform;
        Node("Node1", path, 20);
        Node("Node2", path, 8);

        SecurityCamera securityCamera = Make("SecurityCamera", null, new Vector3(0, 3, 0)).AddComponent<SecurityCamera>();
        securityCamera.person = personRoot;
        Make("Camera", securityCamera.transform).AddComponent<Camera>();

        Computer computer = Interactable<Computer>("Computer", null, new Vector3(10, 0, 10));
        computer.menu = computerMenu;
        computer.space = new Material { name = "Space" };
        computer.defSkybox = RenderSettings.skybox = new Material { name = "Sky" };
        Phone phone = Interactable<Phone>("Phone", null, new Vector3(-10, 0, 10));
        phone.menu = phoneMenu;
        phone.portraitSprite = Resources.Load("UI/PhonePortrait") as Sprite;

        GameObject wall = Make("Wall", null, new Vector3(10, 0, 0));
        wall.layer = LayerMask.NameToLayer("Block");
        wall.AddComponent<BoxCollider>();

        Door door = Make("Door").AddComponent<Door>();
        door.leftDoor = Make("LeftDoor", door.transform).transform;
        door.rightDoor = Make("RightDoor", door.transform).transform;

        GameObject arcObject = Make("Arc");
        arcObject.AddComponent<LineRenderer>();
        LineArc arc = arcObject.AddComponent<LineArc>();
        arc.segments = 4;
        arc.radius = new Vector2(5, 5);
        arc.start = Make("ArcStart", arc.transform).transform;
        arc.end = Make("ArcEnd", arc.transform, new Vector3(10, 0, 0)).transform;
        arc.lineCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 2), new Keyframe(1, 0));

        AddButton(computerMenu, "Raid", () => computer.Raid(true));
        AddButton(computerMenu, "Go to space", computer.GoToSpace);
        AddButton(computerMenu, "Toggle space", computer.ToggleSpaceMode);
        AddButton(computerMenu, "Draw arc", arc.CreateArc);
        AddButton(computerMenu, "Curve arc", arc.CreateArcFromCurve);
        AddButton(computerMenu, "End game", computer.EndGame);
        AddButton(phoneMenu, "Call", () => phone.Call(dispatch));
    }

    public static void MenuTest()
    {
        Mission mission = SampleMission().mission;
        Make("Canvas");
        Make("Globals").AddComponent<Globals>().currentMission = mission;
        Make("MenuTest").AddComponent<global::MenuTest>().mission = mission;
    }

    /// <summary>Alex, the victim, to question, and Dispatch, to call, as a scene's assets would set them.</summary>
    public static (Mission mission, Character dispatch) SampleMission()
    {
        Choice alexHub = Asset<Choice>("Alex", "What do you want to ask?");
        alexHub.choicesText = new[] { "Where were you?", "Why him?" };
        alexHub.conditionInd = 1;
        alexHub.choices = new[] { Answer("Alibi", "I was at the cinema all evening.", "Asked about the alibi", alexHub), Answer("Motive", "He owed me money.", "Found the motive", null) };
        Choice dispatchHub = Asset<Choice>("Dispatch", "Dispatch here. What do you need?");
        dispatchHub.choicesText = new[] { "Send backup" };
        dispatchHub.conditionInd = -1;
        dispatchHub.choices = new[] { Answer("Backup", "Units are on their way.", "Called for backup", null) };

        Mission mission = ScriptableObject.CreateInstance<Mission>();
        mission.victim = Character("Alex", alexHub);
        mission.conditions = new[] { Condition("Asked about the alibi"), Condition("Found the motive"), Condition("Called for backup") };
        return (mission, Character("Dispatch", dispatchHub));
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = position;
        return obj;
    }

    static T Interactable<T>(string name, Transform parent, Vector3 position) where T : InteractableObject
    {
        GameObject obj = Make(name, parent, position);
        obj.layer = LayerMask.NameToLayer("Interactable");
        obj.AddComponent<BoxCollider>();
        obj.AddComponent<MeshRenderer>().materials = new[] { new Material { name = name } };
        return obj.AddComponent<T>();
    }

    static void Node(string name, Transform path, float z)
    {
        BoxCollider trigger = Make(name, path, new Vector3(0, 0, z)).AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.gameObject.AddComponent<PathNode>();
    }

    static ObjectMenu Menu(string name, Transform canvas)
    {
        GameObject menu = Make(name, canvas);
        menu.SetActive(false);
        return menu.AddComponent<ObjectMenu>();
    }

    /// <summary>InitButton lays the button out; as ChoiceMenu does, the caller attaches the click.</summary>
    static void AddButton(ObjectMenu menu, string label, UnityAction action) =>
        MenuElements.InitButton(menu.transform, new Vector2(0, menu.transform.childCount * -80), label, action.Invoke)
            .GetComponent<Button>().onClick.AddListener(action);

    static T Asset<T>(string title, string body) where T : Popup
    {
        T popup = ScriptableObject.CreateInstance<T>();
        popup.title = title;
        popup.body = body;
        return popup;
    }

    static Popup Answer(string title, string body, string condition, Popup next)
    {
        Popup popup = Asset<Popup>(title, body);
        popup.continueButton = "OK";
        popup.conditionDes = condition;
        popup.conditionVal = true;
        popup.nextPopup = next;
        return popup;
    }

    static Character Character(string name, Choice hub)
    {
        Character character = ScriptableObject.CreateInstance<Character>();
        character.name = name;
        character.hubChoice = hub;
        return character;
    }

    static Mission.Condition Condition(string description) => new Mission.Condition { description = description };
}
