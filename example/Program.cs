// Plays the host's part: builds the first day's office as its scene would, then reads commands,
// one a line, and prints what a player would see. The scene's text and art are not part of the
// project: every line is a placeholder that names itself, and sprites are blank.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cinemachine;

// Build empties the scene first and then makes every object, and components added to active
// objects wake as they are added. This one frame then runs Start on the scripts of active objects,
// so the first Show reads the set-up state.
Office.Build();
Engine.Frame();
Console.WriteLine(Office.Show());
// The office is this example's only scene: once a load destroys it, the example says which loaded and ends.
GameObject office = GameObject.Find("LevelManager");
string line;
// ReadLine returns null at the end of input, which ends the loop without the scene check below.
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries treats a run of spaces as one, so "click   Bin" gives two words, and a
    // blank line gives none and is skipped without an echo.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    string verb = words[0], arg = words.Length > 1 ? words[1] : null;
    // Only click and send take a name. "click Bin" gives named true and target Bin, while a bare
    // "click" leaves named false and target null, which is a click on nothing.
    bool named = arg != null && (verb == "click" || verb == "send");
    // Find returns only active objects, so an inactive one counts as not named.
    GameObject target = named ? GameObject.Find(arg) : null;
    // This is checked first so click and send never run with an unknown name. "send Bin" without a
    // method finds Bin but then falls through to the help line.
    if (named && target == null)
        Console.WriteLine("No object is named " + arg + ".");
    else if (verb == "click")
        Engine.Click(target);
    else if (verb == "key" && Enum.TryParse(arg, out KeyCode key))
        Engine.Press(key);
    else if (verb == "wait" && float.TryParse(arg, out float seconds))
        Engine.Wait(seconds);
    else if (verb == "send" && words.Length > 2)
    {
        // The method runs at once, with no frame after it. MissingMethodException, thrown when no
        // script on the object has that method, is printed and the loop goes on.
        try { target.SendMessage(words[2]); }
        catch (MissingMethodException e) { Console.WriteLine(e.Message + "."); }
    }
    else
        Console.WriteLine("Commands: click [NAME], key KEYCODE, wait SECONDS, send NAME METHOD.");
    // Object's bool conversion turns false once the held object is marked destroyed. That makes
    // this work on the reference kept from before the loop, even though Find would no longer
    // return the object.
    if (!office)
    {
        // buildIndex is the index last passed to SceneManager.LoadScene.
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().buildIndex);
        return;
    }
    Console.WriteLine(Office.Show());
}

/// <summary>
/// The first day's office, named and tagged as the day-one scripts look it up.
/// </summary>
public static class Office
{
    /// <summary>An object on the first floor, at y = -14.31 + 12.</summary>
    public static GameObject Make(string name, string tag = "Untagged", float x = 0)
    {
        GameObject o = new GameObject(name) { tag = tag };
        // Every object starts at y = -2.31 (the -14.31 + 12 above) and z = 0; only x differs.
        o.transform.position = new Vector3(x, -2.31f, 0);
        return o;
    }

    /// <summary>A clickable scene object with its sprite.</summary>
    public static GameObject Prop(string name, float x = 0, string tag = "Untagged")
    {
        // Make places the object. The enabled BoxCollider2D is what lets the engine deliver mouse
        // enter, exit and down to it.
        GameObject o = Make(name, tag, x);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<BoxCollider2D>();
        o.AddComponent<Animator>();
        return o;
    }

    public static InteractableObject Item(string name, InteractableObject.KeyItem keyItem, bool isInteractable = true)
    {
        // Prop gets only the name, so every item sits at x = 0 and is tagged Untagged.
        InteractableObject io = Prop(name).AddComponent<InteractableObject>();
        // These fields are set after AddComponent, which already ran Awake on the active object.
        // Awake therefore sees the defaults, while Start on the next frame sees these values.
        io.keyItem = keyItem;
        io.isInteractable = isInteractable;
        io.genericMsg = "[" + name + " genericMsg]";
        io.toChange = new Sprite { name = name + " coloured" };
        return io;
    }

    public static NpcInteract Npc(string name, NpcInteract.NpcName npcName, float x)
    {
        // The NPC's tag is its name, so it can be found by name or by tag.
        GameObject o = Prop(name, x, name);
        o.AddComponent<AudioSource>();
        NpcInteract npc = o.AddComponent<NpcInteract>();
        npc.npcName = npcName;
        npc.genericMsg = "[" + name + " genericMsg]";
        npc.talkSfx = new AudioClip { name = "talk" };
        // Every public string[] field except objectToChange gets one placeholder line made of the
        // NPC's name and the field's name. Fields of other types keep their values.
        foreach (FieldInfo f in typeof(NpcInteract).GetFields())
            if (f.FieldType == typeof(string[]) && f.Name != "objectToChange")
                f.SetValue(npc, new[] { "[" + name + " " + f.Name + "]" });
        // This is set after the loop so it holds an empty array rather than null; Build gives
        // Margaret and Charles their objects afterwards.
        npc.objectToChange = new GameObject[0];
        return npc;
    }

    public static Door Door(string name, float x, bool isLocked)
    {
        Door door = Prop(name, x).AddComponent<Door>();
        door.isLocked = isLocked;
        return door;
    }

    public static void Build()
    {
        // LoadScene(1) sets the active index to 1 and kills every object not kept by
        // DontDestroyOnLoad. A second Build therefore leaves none of the first one's unkept
        // objects for Find to return.
        SceneManager.LoadScene(1);

        GameObject music = Make("Music", "Music");
        music.AddComponent<AudioSource>();
        AudioManager audioManager = music.AddComponent<AudioManager>();
        audioManager.bgmClips = new AudioClip[6];
        // Six clips, bgm0 to bgm5, plus one sfx clip named click.
        for (int i = 0; i < 6; i++) audioManager.bgmClips[i] = new AudioClip { name = "bgm" + i };
        audioManager.sfxClips = new[] { new AudioClip { name = "click" } };
        audioManager.volAmount = 0.8f;
        audioManager.bgmAmount = 0.5f;
        audioManager.sfxAmount = 0.5f;

        GameObject player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<PlayerMovement>();

        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        GameObject cameraController = Make("CameraController", "CameraController");
        cameraController.AddComponent<Animator>();
        cameraController.AddComponent<CameraController>().startingRoom = 11;
        Make("CM vcamZoom").AddComponent<CinemachineVirtualCamera>();

        GameObject effect = Make("ColorChangeEffect");
        effect.AddComponent<Animator>();
        ColorTransition colorTrans = effect.AddComponent<ColorTransition>();
        // The object is deactivated only after its components are added, so their Awake has
        // already run, while Start waits until the object is active again. Find cannot return it
        // in the meantime.
        effect.SetActive(false);

        Interacting ui = BuildInterface();

        NpcInteract margaret = Npc("Margaret", NpcInteract.NpcName.margaret, -8);
        NpcInteract junior = Npc("Junior", NpcInteract.NpcName.junior, 8);
        NpcInteract charles = Npc("Charles", NpcInteract.NpcName.charles, 12);
        // The three NPCs share one ColorTransition.
        margaret.colorTrans = junior.colorTrans = charles.colorTrans = colorTrans;
        GameObject textbox = Make("NpcTextbox");
        textbox.AddComponent<Image>();
        textbox.AddComponent<Animator>();
        DialogueFollow follow = textbox.AddComponent<DialogueFollow>();
        // There are five slots, and the last two stay null here; FullOffice in the tests fills all
        // five from the Npcs names.
        follow.npcBoxes = new[] { margaret.gameObject, junior.gameObject, charles.gameObject, null, null };
        Make("NpcText").AddComponent<Text>();

        GameObject taskText = Make("TaskText");
        taskText.AddComponent<Text>();
        TaskList taskList = taskText.AddComponent<TaskList>();
        taskList.taskInfo = new string[56];
        for (int i = 0; i < 56; i++) taskList.taskInfo[i] = "[task line " + i + "]";

        Item("Bin", InteractableObject.KeyItem.bin);
        // The Printer is made with isInteractable false and passed to Margaret's objectToChange.
        // Charles gets the Mop and the Puddle the same way.
        margaret.objectToChange = new[] { Item("Printer", InteractableObject.KeyItem.printer, false).gameObject };
        charles.objectToChange = new[]
        {
            Item("Mop", InteractableObject.KeyItem.mop, false).gameObject,
            Item("Puddle", InteractableObject.KeyItem.puddle, false).gameObject
        };
        // BrokenMug gets a collider but no script, so a click on it reaches no receiver.
        Prop("BrokenMug");
        Item("DayObject", InteractableObject.KeyItem.dayOne);

        Door("DoorRO", -20, true);
        Door("DoorOS", 20, true);
        Door locked = Door("LockedDoor", 4, true);
        locked.lockedMsg = "[LockedDoor lockedMsg]";
        // Only LockedDoor gets a lockedMsg and InitQuest.
        locked.gameObject.AddComponent<InitQuest>();

        GameObject panel = Make("ElevatorUI");
        // The panel is made inactive before either script holds it, so Find never returns it.
        // Interacting and Elevator share this one reference, and Show reads it through
        // Interacting.
        panel.SetActive(false);
        ui.elevatorUI = panel;
        Elevator elevator = Prop("ElevatorDoor1", 3).AddComponent<Elevator>();
        elevator.elevatorUI = panel;
        elevator.isLocked = true;
    }

    static Interacting BuildInterface()
    {
        // Every interface script shares this one object, so Show and the tests reach Interacting
        // and GameState through Find("LevelManager").
        GameObject levelManager = Make("LevelManager", "LevelManager");
        levelManager.AddComponent<GameState>();
        levelManager.AddComponent<AudioSource>();
        HoverIndicator cursors = levelManager.AddComponent<HoverIndicator>();
        cursors.defaultCursor = new Texture2D { name = "default cursor" };
        cursors.hoverCursor = new Texture2D { name = "hover cursor" };
        levelManager.AddComponent<LevelManager>().nextDay = 2;
        Interacting ui = levelManager.AddComponent<Interacting>();
        ui.gameUI = Make("GameUI");
        ui.narrationUI = Make("NarrationUI");
        ui.narrativeText = Make("NarrativeText");
        ui.narrativeText.AddComponent<Text>();
        ui.clickToContinue = Make("ClickToContinue");
        ui.pauseUI = Make("PauseUI");
        ui.taskUI = Make("TaskUI");
        ui.quitConfirmationUI = Make("QuitConfirmationUI");
        ui.itemBox = Make("ItemBox").AddComponent<Animator>();
        GameObject itemImage = Make("ItemImage");
        itemImage.AddComponent<Animator>();
        ui.itemImage = itemImage.AddComponent<Image>();
        ui.fadeTransition = Make("FadeTransition");
        ui.fadeTransition.AddComponent<Animator>();
        ui.clickEffect = Make("ClickEffect");
        // Each public Sprite field of Interacting gets a Sprite named after that field, so Show's
        // item line prints the field's name.
        foreach (FieldInfo f in typeof(Interacting).GetFields())
            if (f.FieldType == typeof(Sprite))
                f.SetValue(ui, new Sprite { name = f.Name });
        return ui;
    }

    /// <summary>What a player would see: the narration or NPC line, an item, open panels, the fade, the task and the state.</summary>
    public static string Show()
    {
        // Everything is looked up by name again on each call. LevelManager, NpcTextbox and
        // TaskText must therefore be active, since Find returns only active objects.
        Interacting ui = GameObject.Find("LevelManager").GetComponent<Interacting>();
        string seen = "";
        if (ui.narrationUI.activeSelf)
            seen += "narration: " + ui.narrativeText.GetComponent<Text>().text + "\n";
        // Only an itemCollect of exactly 1 adds the item line; a parameter that was never set
        // reads 0.
        if (ui.itemBox.GetInteger("itemCollect") == 1)
            seen += "item: " + ui.itemImage.sprite.name + "\n";
        if (GameObject.Find("NpcTextbox").GetComponent<Animator>().GetInteger("isDialogue") != 0)
            seen += "says: " + GameObject.Find("NpcText").GetComponent<Text>().text + "\n";
        foreach (GameObject panel in new[] { ui.pauseUI, ui.taskUI, ui.quitConfirmationUI, ui.elevatorUI })
            if (panel.activeSelf)
                seen += "open: " + panel.name + "\n";
        // The fade line needs the object to be active and isFadeBlack to be true; either one alone
        // prints nothing.
        if (ui.fadeTransition.activeSelf && ui.fadeTransition.GetComponent<Animator>().GetBool("isFadeBlack"))
            seen += "fade: black\n";
        // The task and state lines are printed on every call, even when the text is empty or null.
        return seen + "task: " + GameObject.Find("TaskText").GetComponent<Text>().text
            + "\nstate: " + ui.GetComponent<GameState>().missionState;
    }
}
