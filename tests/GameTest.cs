/*
 * Gives each test a fresh engine, plus helpers that read the screen the way Show does in the
 * example and act as a player. xUnit makes a new instance for each test, so the constructor's
 * Reset empties the shared static state every time, and the assembly attribute stops tests from
 * running in parallel on that state. FullOffice builds the first day's office, adds the NPCs and
 * objects of later days, and runs one frame before it sets the mission state. Talk, Dismiss and
 * FindDolores string clicks, waits and messages into fixed sequences.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = GameState.MissionState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The objects the tests share, built as the scenes join them, and the player's moves. The engine
/// is reset before each test.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Five names, in the order FullOffice puts the NPCs into npcBoxes.
    /// </summary>
    protected static readonly string[] Npcs = { "Margaret", "Junior", "Charles", "Dolores", "Boss" };

    protected GameTest()
    {
        Engine.Reset();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// When the object is inactive or missing, Find gives null, so Get throws a
    /// NullReferenceException.
    /// </summary>
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Interacting Ui => Get<Interacting>("LevelManager");
    protected static PlayerMovement Player => Get<PlayerMovement>("Player");
    protected static int Int(string name, string parameter) => Get<Animator>(name).GetInteger(parameter);
    protected static bool Bool(string name, string parameter) => Get<Animator>(name).GetBool(parameter);

    protected static S State
    {
        get => Get<GameState>("LevelManager").missionState;
        // This writes missionState directly, without any script reaching that state.
        set => Get<GameState>("LevelManager").missionState = value;
    }

    /// <summary>The narration on screen, or null.</summary>
    protected static string Narration => Ui.narrationUI.activeSelf ? Ui.narrativeText.GetComponent<Text>().text : null;

    /// <summary>The item pop-up's sprite, or null.</summary>
    protected static string Item => Ui.itemBox.GetInteger("itemCollect") == 1 ? Ui.itemImage.sprite.name : null;

    /// <summary>The NPC line on screen, or null.</summary>
    protected static string Line => Int("NpcTextbox", "isDialogue") != 0 ? Get<Text>("NpcText").text : null;

    /// <summary>
    /// One frame; a name that is not found clicks on nothing.
    /// </summary>
    protected static void Click(string name) => Engine.Click(Find(name));

    /// <summary>A talk of one line: the click that opens it and the click, 0.5 s on, that ends it.</summary>
    protected static string Talk(string npc)
    {
        Click(npc);
        string line = Line;
        // 0.5 s is Math.Round(0.5 × 60) = 30 frames before the closing click.
        Engine.Wait(0.5f);
        Engine.Click();
        return line;
    }

    /// <summary>The click that closes a narration or pop-up once its guard has run out.</summary>
    protected static void Dismiss()
    {
        Engine.Wait(0.5f);
        Engine.Click();
    }

    protected static Collider2D PlayerCollider => Get<Collider2D>("Player");

    /// <summary>
    /// Turning off the sprite and the collider makes mouse events miss the object, while it stays
    /// active and Find still returns it.
    /// </summary>
    protected static GameObject Hidden(GameObject o)
    {
        o.GetComponent<SpriteRenderer>().enabled = false;
        o.GetComponent<BoxCollider2D>().enabled = false;
        return o;
    }

    /// <summary>The office of days two and three around the first day's, starting in the given state.</summary>
    protected static void FullOffice(S start)
    {
        Office.Build();
        NpcInteract margaret = Get<NpcInteract>("Margaret");
        NpcInteract dolores = Office.Npc("Dolores", NpcInteract.NpcName.dolores, 16);
        NpcInteract boss = Office.Npc("Boss", NpcInteract.NpcName.boss, 30);
        dolores.colorTrans = boss.colorTrans = margaret.colorTrans;
        // All five names must be active by now, or Find puts null in that slot.
        Get<DialogueFollow>("NpcTextbox").npcBoxes = Npcs.Select(Find).ToArray();

        foreach (string colour in new[] { "green", "blue", "purple", "pink", "red" })
            Office.Item(colour + "Flower", System.Enum.Parse<InteractableObject.KeyItem>(colour + "Flower"));
        Office.Item("Tree", InteractableObject.KeyItem.tree);
        Office.Item("AppleTossed", InteractableObject.KeyItem.eatenApple);
        Office.Item("DayTwo", InteractableObject.KeyItem.dayTwo);
        Office.Item("Shredder", InteractableObject.KeyItem.shredder);
        Office.Item("VendingMachine", InteractableObject.KeyItem.vendingMachine);
        Office.Item("PowerBox", InteractableObject.KeyItem.powerBox);
        Office.Item("Nameplate", InteractableObject.KeyItem.none);
        for (int i = 1; i <= 4; i++) Office.Item("Balloon" + i, InteractableObject.KeyItem.balloon);
        foreach (string npc in new[] { "Charles", "Junior", "Dolores" })
            Hidden(Office.Prop(npc + "Busy")).AddComponent<NpcBusy>().busyMsg = "[" + npc + "Busy busyMsg]";
        foreach (string deco in "BalloonDeco1 BalloonDeco2 WindowDeco1 WindowDeco2 WindowDeco3 WindowDeco4 WreathVending WreathTable WreathWindow1 WreathWindow2 LightsOut".Split(' '))
            Hidden(Office.Prop(deco));
        Office.Prop("Lamp").AddComponent<LightsOut>().lightsOff = new Sprite { name = "lamp off" };
        Office.Door("DoorOB", 28, true);

        GameObject party = Office.Make("PartyManager");
        party.AddComponent<PartyQuest>();
        party.AddComponent<Balloon>().balloons = new[] { new Sprite { name = "flat" }, new Sprite { name = "half" }, new Sprite { name = "full" } };
        GameObject teleport = Office.Make("NpcTeleport");
        teleport.AddComponent<Animator>();
        teleport.AddComponent<TeleportNpc>();
        Office.Make("PublicAnnouncer").AddComponent<PublicAnnouncer>().announcerState = PublicAnnouncer.AnnouncerState.bossIntro;
        Office.Make("BossTv").AddComponent<PublicAnnouncer>().announcerState = PublicAnnouncer.AnnouncerState.bossTv;
        GameObject exit = Office.Make("PublicAnnouncer2");
        // The collider starts disabled, so clicks miss this object.
        exit.AddComponent<BoxCollider2D>().enabled = false;
        exit.AddComponent<CurtainCall>();

        Office.Make("BossPainting").AddComponent<Animator>();
        GameObject fade = Office.Make("DoloresFade");
        fade.AddComponent<DoloresMinigame>();
        // The object is deactivated after its script was added, so Awake has run and Start waits
        // until it is active; mgDolores2 holds it as doloresFade.
        fade.SetActive(false);
        GameObject spot2 = Hidden(Office.Prop("mgDolores2"));
        spot2.AddComponent<DoloresMinigame>().doloresFade = fade;
        GameObject spot1 = Hidden(Office.Prop("mgDolores1"));
        spot1.AddComponent<HoverIndicator>();
        // The chain runs from mgDolores1 to mgDolores2 through nextDolores, then on to
        // DoloresFade.
        spot1.AddComponent<DoloresMinigame>().nextDolores = spot2;
        // This frame runs Start on the newly added scripts before the state is set.
        Engine.Frame();
        State = start;
    }

    /// <summary>The hide-and-seek: each spot's click and the animation event at its end.</summary>
    protected static void FindDolores()
    {
        Click("mgDolores1");
        // SendMessage calls DoloresAppears at once, in place of the animation event, with no frame
        // in between; it throws if no script on the object has that method.
        Find("mgDolores1").SendMessage("DoloresAppears");
        Click("mgDolores2");
        Find("DoloresFade").SendMessage("DoloresAppears");
        // A last frame lets Update and any due Invoke calls run after the final event.
        Engine.Frame();
    }
}
