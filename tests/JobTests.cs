/*
 * Drives the game's scripts through small scenes built from bare GameObjects, wiring each
 * component by hand and then pushing it with frames, timed waits, SendMessage calls and simulated
 * keys, mouse and axes. Each test checks the results the scripts leave behind: animator
 * parameters, active flags, cursor state, narration, held items and the active scene's build
 * index. The day tests start from Office.Build or FullOffice and move the mission state on through
 * the same clicks and talks a player would make, so every State assertion depends on the steps
 * before it. FinaleScene is a builder shared by the two finale tests, and npcBubble and
 * generalBubble are the sprites both tests compare by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using S = GameState.MissionState;

/// <summary>
/// One test for each job in the game's list, through its scripts as the scene joins them.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartMenuOpensItsPanelsAndHandsTheLevelToTheLoadingScreen()
    {
        // Reflection fills every public GameObject field of StartManager with a fresh panel that
        // carries an Animator, so no field the menu touches is null. Only anyKey and loadingScreen
        // start active, so the test begins on the any-key screen with the loading panel ready.
        StartManager menu = new GameObject("StartManager").AddComponent<StartManager>();
        foreach (var field in typeof(StartManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject panel = new GameObject(field.Name);
            panel.AddComponent<Animator>();
            panel.SetActive(field.Name == "anyKey" || field.Name == "loadingScreen");
            field.SetValue(menu, panel);
        }
        // A second StartManager sits on the loading panel, which is the object that later receives
        // LoadLevel. The last assertion expects this component destroyed, using Unity's overloaded
        // == null for destroyed objects.
        StartManager loading = menu.loadingScreen.AddComponent<StartManager>();
        // One frame runs before any message is sent, so both components have already been through
        // a frame when PressAnyKey arrives.
        Engine.Frame();

        menu.gameObject.SendMessage("PressAnyKey");
        Assert.True(menu.startMenu.activeSelf && menu.startButtons.activeSelf);
        Assert.False(menu.anyKey.activeSelf);
        // Maps each menu message to the panel it must open and the menuOption value it must set on
        // the start menu's Animator. BackToMain must hide every sub-panel, creditsButtons
        // included, and reset menuOption to 1 before the next entry is tried.
        var opened = new Dictionary<string, (GameObject panel, int option)>
        {
            ["StartGame"] = (menu.levelSelectButtons, 2),
            ["Options"] = (menu.optionsButtons, 3),
            ["Credits"] = (menu.creditsUI, 4),
        };
        foreach (var open in opened)
        {
            menu.gameObject.SendMessage(open.Key);
            Assert.True(open.Value.panel.activeSelf);
            Assert.False(menu.startButtons.activeSelf);
            Assert.Equal(open.Value.option, menu.startMenu.GetComponent<Animator>().GetInteger("menuOption"));
            menu.gameObject.SendMessage("BackToMain");
            Assert.False(menu.levelSelectButtons.activeSelf || menu.optionsButtons.activeSelf || menu.creditsButtons.activeSelf || menu.creditsUI.activeSelf);
            Assert.Equal(1, menu.startMenu.GetComponent<Animator>().GetInteger("menuOption"));
        }

        menu.gameObject.SendMessage("QuitGame");
        Assert.True(Application.quitRequested);
        // Passing 3 only starts the loading animation (startGame) and locks the cursor. The scene
        // changes when LoadLevel reaches the loading panel, and the build index that loads is the
        // 3 given here.
        menu.gameObject.SendMessage("LoadingScreen", 3);
        Assert.True(menu.loadingScreen.GetComponent<Animator>().GetBool("startGame"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        menu.loadingScreen.SendMessage("LoadLevel");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.True(loading == null);
    }

    [Fact]
    public void StartScreenCameraToursEveryRoomAndNeverOneOfTheLastThree()
    {
        // A fixed seed makes the random room sequence the same on every run, so the set of rooms
        // checked at the end stays stable.
        Random.InitState(7);
        new GameObject("CameraController").AddComponent<Animator>();
        new GameObject("StartCamera").AddComponent<StartScreenCamera>();
        // The camera holds room 0 until the five-second mark. The waits of 4.9 s and then 0.2 s
        // fall on either side of that switch.
        Engine.Wait(4.9f);
        Assert.Equal(0, Int("CameraController", "cameraNumber"));
        Engine.Wait(0.2f);
        var toured = new List<int>();
        for (int tour = 0; tour < 100; tour++)
        {
            int room = Int("CameraController", "cameraNumber");
            // Each new room must differ from the last three rooms toured. On the first tours Skip
            // gets a negative or zero count, skips nothing and checks the whole short list.
            Assert.DoesNotContain(room, toured.Skip(toured.Count - 3));
            toured.Add(room);
            // A room must still be showing 7.8 s after it was picked, and 0.2 s later the next one
            // is read. That makes each stay about eight seconds.
            Engine.Wait(7.8f);
            Assert.Equal(room, Int("CameraController", "cameraNumber"));
            Engine.Wait(0.2f);
        }
        // Over 100 tours the distinct rooms must be exactly these eight camera numbers, no more
        // and no fewer.
        Assert.Equal(new[] { 11, 13, 21, 22, 23, 31, 32, 42 }, toured.Distinct().OrderBy(r => r));
    }

    [Fact]
    public void MusicSurvivesLoadsFadesToTheScenesClipAndFollowsTheSliders()
    {
        // Builds a Music-tagged object with an AudioSource and six clips named bgm0 to bgm5, so a
        // played clip can be identified by its name.
        AudioManager Music()
        {
            GameObject o = new GameObject("Music") { tag = "Music" };
            o.AddComponent<AudioSource>();
            AudioManager manager = o.AddComponent<AudioManager>();
            manager.bgmClips = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "bgm" + i }).ToArray();
            return manager;
        }
        AudioManager music = Music();
        music.volAmount = 0.8f;
        music.bgmAmount = 0.5f;
        // The second manager must destroy itself in its first frame and leave a single Music
        // object, the first one.
        AudioManager second = Music();
        Engine.Frame();
        Assert.True(second == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
        // Volume is the product of the master and music amounts: 0.8 × 0.5 = 0.4.
        Assert.Equal(0.4f, music.audioSource.volume, 3);

        SceneManager.LoadScene(2);
        Engine.Wait(2);
        // Two seconds into the load the old clip bgm0 still plays, faded to about half volume (0.2
        // of 0.4). By 4.1 s the clip named after the new scene's build index, bgm2 for scene 2,
        // plays at the full 0.4 again.
        Assert.Equal("bgm0", music.audioSource.clip.name);
        Assert.InRange(music.audioSource.volume, 0.15f, 0.25f);
        Engine.Wait(2.1f);
        Assert.Equal("bgm2", music.audioSource.clip.name);
        Assert.True(music.audioSource.isPlaying);
        Assert.Equal(0.4f, music.audioSource.volume, 3);

        music.sfxAmount = 0.3f;
        Slider[] sliders = new Slider[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject o = new GameObject("Slider" + i);
            sliders[i] = o.AddComponent<Slider>();
            // sliderNumber 0, 1 and 2 bind the sliders to volAmount, bgmAmount and sfxAmount, in
            // the order the next assertion reads them.
            o.AddComponent<VolumeSliders>().sliderNumber = i;
        }
        Engine.Frame();
        // In their first frame the sliders take their values from the manager.
        Assert.Equal(new[] { 0.8f, 0.5f, 0.3f }, sliders.Select(s => s.value));
        sliders[0].value = 1;
        sliders[1].value = 0.25f;
        sliders[2].value = 0.75f;
        // In the next frame the sliders push the changed values back into the manager. One more
        // frame lets the source volume follow: 1 × 0.25 = 0.25.
        Engine.Frame();
        Assert.Equal((1f, 0.25f, 0.75f), (music.volAmount, music.bgmAmount, music.sfxAmount));
        Engine.Frame();
        Assert.Equal(0.25f, music.audioSource.volume, 3);
    }

    [Fact]
    public void PlayerWalksFacesTheWayRunsWithShiftAndStandsWhileInteracting()
    {
        GameObject player = new GameObject("Player");
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        Input.horizontal = 1;
        Engine.Wait(1);
        // Walking speed is 3 units a second. The position range 2.5–3.2 after one second leaves
        // room for the first frames. animationState 1 is the value the walk is expected to set.
        Assert.Equal(3, body.velocity.x);
        Assert.InRange(player.transform.position.x, 2.5f, 3.2f);
        Assert.Equal(1, player.GetComponent<Animator>().GetInteger("animationState"));

        Input.keysHeld.Add(KeyCode.LeftShift);
        Engine.Wait(0.5f);
        // Holding LeftShift triples the speed to 9.
        Assert.Equal(9, body.velocity.x);
        Input.keysHeld.Clear();
        Input.horizontal = -1;
        Engine.Wait(0.5f);
        Assert.Equal(-3, body.velocity.x);
        // Moving left flips the sprite through a localScale.x of -1, and speed keeps its walking
        // magnitude.
        Assert.Equal(-1, player.transform.localScale.x);

        // While isInteracting is set the player must neither move nor keep any velocity.
        movement.isInteracting = true;
        Engine.Frame();
        float x = player.transform.position.x;
        Engine.Wait(0.5f);
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(0, body.velocity.x);

        // At 30 frames a second most frames run two physics steps; each keeps the frame's force.
        movement.isInteracting = false;
        Input.horizontal = 1;
        // Thirty frames of 1/30 s still end at velocity 3, so the speed does not change with the
        // frame rate.
        for (int i = 0; i < 30; i++) Engine.Frame(1f / 30);
        Assert.Equal(3, body.velocity.x);
    }

    [Fact]
    public void DoorsSayWhyTheyStayShutOrWalkThePlayerThrough()
    {
        Office.Build();
        Engine.Frame();
        // The state is set directly to the one reached after Margaret's intro, so LockedDoor can
        // move it on to mQuest.
        State = S.mIntroRepeat;
        Click("DoorOS");
        // From the player's start position DoorOS is out of reach, and the door only narrates the
        // distance.
        Assert.Equal("The door is too far away...", Narration);
        Dismiss();
        Click("LockedDoor");
        Assert.Equal("[LockedDoor lockedMsg]", Narration);
        Assert.Equal(S.mQuest, State);
        Dismiss();
        // Placing the player at x = -22 brings DoorRO within reach, so the only refusal left is
        // the lock.
        Find("Player").transform.position = new Vector3(-22, -2.31f, 0);
        Click("DoorRO");
        Assert.Equal("The door appears to be locked.", Narration);
        Dismiss();

        Get<Door>("DoorRO").isLocked = false;
        Click("DoorRO");
        // An unlocked door narrates nothing. It freezes the player, starts isOpening and turns its
        // collider into a trigger so the player can pass through.
        Assert.True(Player.isInteracting);
        Assert.Null(Narration);
        Assert.True(Bool("DoorRO", "isOpening"));
        Assert.True(Get<BoxCollider2D>("DoorRO").isTrigger);
        // After 3.1 s the player stands at x = -16 on the far side and the collider is solid
        // again. The player stays frozen for about one more second.
        Engine.Wait(3.1f);
        Assert.Equal(-16, Find("Player").transform.position.x, 3);
        Assert.False(Get<BoxCollider2D>("DoorRO").isTrigger);
        Assert.True(Player.isInteracting);
        Engine.Wait(1.1f);
        Assert.False(Player.isInteracting);
    }

    [Fact]
    public void ElevatorOpensItsPanelAndMovesThePlayerAndCamerasFollowTheZones()
    {
        Office.Build();
        Engine.Frame();
        // Camera 11 is the one selected while the player stands at the office start.
        Assert.Equal(11, Int("CameraController", "cameraNumber"));
        Click("ElevatorDoor1");
        Assert.Equal("You need an access card to use the elevator.", Narration);
        Assert.False(Ui.elevatorUI.activeSelf);
        Dismiss();

        Get<Elevator>("ElevatorDoor1").isLocked = false;
        Click("ElevatorDoor1");
        Assert.True(Ui.elevatorUI.activeSelf);
        Assert.True(Player.isInteracting);
        // Floor 2 moves the player to (0, 9.69, 0) and selects camera 21. The panel closes,
        // interaction ends and the cursor hides at once, then comes back unlocked after about a
        // second.
        Find("ElevatorDoor1").SendMessage("ButtonFloor", 2);
        Assert.Equal(new Vector3(0, 9.69f, 0), Find("Player").transform.position);
        Assert.Equal(21, Int("CameraController", "cameraNumber"));
        Assert.False(Ui.elevatorUI.activeSelf || Player.isInteracting || Cursor.visible);
        Engine.Wait(1.1f);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // At x = 9 the elevator refuses with its out-of-reach message and leaves the panel shut.
        Find("Player").transform.position = new Vector3(9, -2.31f, 0);
        Click("ElevatorDoor1");
        Assert.Equal("The elevator button is not within reach.", Narration);
        Assert.False(Ui.elevatorUI.activeSelf);

        // A camera zone at x = 10 with cameras 11 on the left and 12 on the right. Entering it
        // selects 12 even with the player at x = 9. On exit the test expects the side the player
        // stands on to choose: x = 9 gives 11 and x = 11 gives 12.
        GameObject zone = Office.Make("CamZone", x: 10);
        CamSwap swap = zone.AddComponent<CamSwap>();
        (swap.left, swap.right) = (11, 12);
        zone.SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal(12, Int("CameraController", "cameraNumber"));
        zone.SendMessage("OnTriggerExit2D", PlayerCollider);
        Assert.Equal(11, Int("CameraController", "cameraNumber"));
        Find("Player").transform.position = new Vector3(11, -2.31f, 0);
        zone.SendMessage("OnTriggerExit2D", PlayerCollider);
        Assert.Equal(12, Int("CameraController", "cameraNumber"));
    }

    [Fact]
    public void GameInterfaceShowsItemsAndPanelsAndEndsTheDay()
    {
        Office.Build();
        Engine.Frame();
        // Item names in code order. Code n must show items[n - 1], so code 1 is cardkey and code
        // 19 is mDocuments.
        string[] items = "cardkey thumbdrive mop letter mFlower cFlower jFlower dFlower bFlower apple redApple coloredDocuments firedLetter confetti chocolateBar bouquet balloonPack eatenRedApple mDocuments".Split(' ');
        for (int code = 1; code <= 19; code++)
        {
            Ui.PlayerCutscene(false, code.ToString(), 2);
            Assert.Equal(items[code - 1], Item);
            Assert.True(Player.isInteracting);
            // Dismissing each item cutscene must clear the item and give control back before the
            // next code is tried.
            Dismiss();
            Assert.Null(Item);
            Assert.False(Player.isInteracting);
        }

        Ui.gameObject.SendMessage("TaskList");
        Assert.True(Ui.taskUI.activeSelf);
        Ui.gameObject.SendMessage("CloseTaskList");
        Assert.False(Ui.taskUI.activeSelf);
        Ui.gameObject.SendMessage("QuitConfirmation");
        // Answering no must hide the quit confirmation again.
        Ui.gameObject.SendMessage("NoConfirmQuit");
        Assert.False(Ui.quitConfirmationUI.activeSelf);

        // The Equals key speeds the game to triple time, and Minus brings it back to normal.
        Engine.Press(KeyCode.Equals);
        Assert.Equal(3, Time.timeScale);
        Engine.Press(KeyCode.Minus);
        Assert.Equal(1, Time.timeScale);

        // A click spawns a ClickEffect clone and plays the click clip at volume 0.4. The clone is
        // gone 0.25 s later.
        Engine.Click();
        Assert.NotNull(Find("ClickEffect(Clone)"));
        AudioSource source = Ui.GetComponent<AudioSource>();
        Assert.Equal("click", source.lastOneShot.name);
        Assert.Equal(0.4f, source.lastOneShotVolume, 3);
        Engine.Wait(0.25f);
        Assert.Null(Find("ClickEffect(Clone)"));

        Ui.gameObject.SendMessage("EndDay");
        // Ending the day shows the fade and sets isFadeBlack. A confirmed quit then loads build
        // index 0.
        Assert.True(Ui.fadeTransition.activeSelf && Bool("FadeTransition", "isFadeBlack"));
        Ui.gameObject.SendMessage("QuitConfirmation");
        Ui.gameObject.SendMessage("YesConfirmQuit");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TaskListShowsTheLineOfEachState()
    {
        Office.Build();
        foreach (S state in System.Enum.GetValues<S>())
        {
            State = state;
            Engine.Frame();
            int i = (int)state;
            int line = i < 18 ? i : i <= 22 ? 18 : i - 4;
            Assert.Equal("[task line " + line + "]", Get<Text>("TaskText").text);
        }
    }

    [Fact]
    public void DayOneRunsFromMargaretsIntroToTheEndOfTheDay()
    {
        Office.Build();
        Engine.Frame();
        // Margaret's colour effect object is kept here so the test can check when it turns on and
        // send it the messages its animation would otherwise send.
        GameObject effect = Get<NpcInteract>("Margaret").colorTrans.gameObject;
        Click("Margaret");
        Assert.Equal("[Margaret mIntro]", Line);
        // Talking switches to zoom camera 100, and the CM vcamZoom virtual camera follows
        // Margaret. After half a second a click ends the line, returns to camera 11 and leaves the
        // state at mIntroRepeat.
        Assert.Equal(100, Int("CameraController", "cameraNumber"));
        Assert.Same(Find("Margaret").transform, Get<CinemachineVirtualCamera>("CM vcamZoom").Follow);
        Engine.Wait(0.5f);
        Engine.Click();
        Assert.Equal(11, Int("CameraController", "cameraNumber"));
        Assert.Equal(S.mIntroRepeat, State);

        Click("LockedDoor");
        Assert.Equal(S.mQuest, State);
        Dismiss();
        Click("Bin");
        // Narration and the held item are read together as a tuple, so both must match at once.
        Assert.Equal(("You found an access card in the bin.", "cardkey"), (Narration, Item));
        Dismiss();
        Talk("Margaret");
        Assert.Equal(S.mQuestEnd, State);
        // Handing over the card ends Margaret's quest, unlocks DoorRO and the elevator, and turns
        // on the colour effect.
        Assert.False(Get<Door>("DoorRO").isLocked || Get<Elevator>("ElevatorDoor1").isLocked);
        Assert.True(effect.activeSelf);
        // AddColor and DisableSelf are sent by hand, in the order the effect plays them.
        effect.SendMessage("AddColor");
        effect.SendMessage("DisableSelf");

        Talk("Junior");
        Assert.Equal(S.jIntro, State);
        Assert.True(Bool("Junior", "isEscaping"));
        Talk("Margaret");
        Assert.Equal(S.cIntro, State);
        // Talk returns the line shown, so the first words to Charles can be checked directly.
        Assert.Equal("[Charles cIntro]", Talk("Charles"));
        Assert.Equal(("Charles handed you an important looking thumbdrive...", "thumbdrive"), (Narration, Item));
        Dismiss();
        Click("Printer");
        Assert.Equal(S.cQuestComplete, State);
        Dismiss();
        Talk("Charles");
        Assert.Equal(S.cQuestEnd, State);
        Assert.False(Get<Door>("DoorOS").isLocked);
        effect.SendMessage("AddColor");

        Click("Mop");
        Assert.Equal(S.mopPickedUp, State);
        Dismiss();
        Click("Puddle");
        Assert.Equal(S.puddleComplete, State);
        Dismiss();
        // The ?? chain is null only if the mop, the puddle and the broken mug are all gone.
        Assert.Null(Find("Mop") ?? Find("Puddle") ?? Find("BrokenMug"));
        Click("DayObject");
        Assert.True(Bool("FadeTransition", "isFadeBlack"));
    }

    [Fact]
    public void DayTwoRunsFromJuniorsLetterToTheEndOfTheDay()
    {
        // FullOffice starts from the jQuest state, so the day begins at Junior's letter.
        FullOffice(S.jQuest);
        // The collider of mgDolores1 is turned on before FindDolores is called.
        Hidden(Find("mgDolores1")).GetComponent<BoxCollider2D>().enabled = true;
        Talk("Junior");
        Assert.Equal(("Junior passed you a suspicious looking letter...", "letter"), (Narration, Item));
        Assert.False(Get<Door>("DoorRO").isLocked);
        Dismiss();
        FindDolores();
        Assert.Equal(S.dIntro, State);
        Talk("Dolores");
        Assert.Equal(S.jQuestTwo, State);
        Assert.Equal(new Vector3(1.84f, 22.46f, 0), Find("Junior").transform.position);
        Talk("Junior");
        // Taking the red flower leads to Dolores's wrong-answer line and jQuestFail. Junior then
        // offers a retry, and the pink flower leads to the right answer.
        Click("redFlower");
        Dismiss();
        Assert.Equal("[Dolores jQuestTwoWrong]", Talk("Dolores"));
        Assert.Equal(S.jQuestFail, State);
        Talk("Junior");
        Assert.Equal(S.jQuestTryAgain, State);
        Click("pinkFlower");
        Assert.Equal(S.jQuestTwoPink, State);
        Dismiss();
        Assert.Equal("[Dolores jQuestTwoRight]", Talk("Dolores"));
        Talk("Junior");
        Assert.Equal(S.jQuestEnd, State);

        // The announcer trigger starts the Boss's quest and unlocks DoorOB, the door to his
        // office.
        Find("PublicAnnouncer").SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal(S.bIntro, State);
        Assert.Equal("Margaret: Announcement for Billy, please report to the boss' office immediately.", Narration);
        Assert.False(Get<Door>("DoorOB").isLocked);
        Dismiss();
        Talk("Boss");
        Talk("Boss");
        Click("Tree");
        Assert.Equal(("You got a plain looking apple...", "apple"), (Narration, Item));
        Dismiss();
        Talk("Boss");
        Assert.Equal(S.bQuestTwo, State);
        // The tossed apple must appear at this spot so it can be clicked.
        Assert.Equal(new Vector3(39.085f, 8.391f, 0), Find("AppleTossed").transform.position);
        Click("AppleTossed");
        Assert.Equal(S.bQuestComplete, State);
        Dismiss();
        Talk("Boss");
        Assert.Equal(S.mDocuments, State);
        Assert.Equal("mDocuments", Item);
        Dismiss();

        // Charles's sprite is hidden and Junior's collider is off, so only their busy objects
        // answer clicks.
        Assert.False(Get<SpriteRenderer>("Charles").enabled || Get<BoxCollider2D>("Junior").enabled);
        Click("CharlesBusy");
        Assert.Equal("[CharlesBusy busyMsg]", Narration);
        Click("JuniorBusy");
        Assert.Equal("[CharlesBusy busyMsg]", Narration);
        Dismiss();
        Talk("Margaret");
        Assert.Equal(S.dayTwoComplete, State);
        Click("DayTwo");
        Assert.True(Bool("FadeTransition", "isFadeBlack"));
    }

    [Fact]
    public void DayThreeRunsThePartyQuestsToTheExit()
    {
        FullOffice(S.mPartyIntro);
        // The NpcTeleport object is kept so its animator and the Teleport messages can be driven
        // by hand throughout the day.
        GameObject teleport = Find("NpcTeleport");
        Talk("Margaret");
        Assert.Equal("[Charles cPartyQuest]", Talk("Charles"));
        Assert.Equal(("Charles handed you a balloon pump.", "balloonPack"), (Narration, Item));
        Dismiss();
        // Each of the four balloons is clicked twice, and after all eight clicks the state must be
        // cPartyQuestTwo.
        for (int i = 1; i <= 4; i++)
        {
            Click("Balloon" + i);
            Click("Balloon" + i);
        }
        Assert.Equal(S.cPartyQuestTwo, State);
        Dismiss();
        Talk("Charles");
        Talk("Dolores");
        Assert.Equal(("Dolores gave you a... letter.", "firedLetter"), (Narration, Item));
        Dismiss();
        Click("Shredder");
        Dismiss();
        Talk("Charles");
        Assert.Equal(S.cPartyQuestEnd, State);
        Assert.True(teleport.GetComponent<Animator>().GetBool("isTeleporting"));
        teleport.SendMessage("Teleport");
        // Teleport and EndTeleport stand in for the animation's events. Together they move Charles
        // to the party spot and show the first balloon decoration.
        teleport.SendMessage("EndTeleport");
        Assert.Equal(new Vector3(-0.8f, 22.55f, 0), Find("Charles").transform.position);
        Assert.True(Get<SpriteRenderer>("BalloonDeco1").enabled);
        // A frame must pass before the loose balloon disappears, because Unity finishes destroying
        // objects at the end of the frame.
        Engine.Frame();
        Assert.Null(Find("Balloon1"));

        Assert.Equal("[Junior jPartyQuest]", Talk("Junior"));
        Assert.Equal(S.jPartyQuestRepeat, State);
        // Dolores stays invisible until FindDolores finds her. Finding her also turns her collider
        // back on so she can be talked to.
        Assert.False(Get<SpriteRenderer>("Dolores").enabled);
        FindDolores();
        Assert.Equal(S.jPartyQuestFound, State);
        Assert.True(Get<BoxCollider2D>("Dolores").enabled);
        Talk("Dolores");
        Assert.Equal("bouquet", Item);
        Dismiss();
        Talk("Junior");
        Assert.Equal(S.jPartyQuestEnd, State);
        teleport.SendMessage("Teleport");
        Assert.True(Get<SpriteRenderer>("WindowDeco4").enabled);

        Assert.Equal("[Dolores dPartyQuest]", Talk("Dolores"));
        Click("VendingMachine");
        Assert.Equal("chocolateBar", Item);
        Dismiss();
        Talk("Dolores");
        Assert.Equal(S.allPartyQuestComplete, State);
        // After each completed party quest another Teleport message shows the next decoration: the
        // window, then the vending machine wreath, then the table wreath.
        teleport.SendMessage("Teleport");
        Assert.True(Get<SpriteRenderer>("WreathVending").enabled);
        Talk("Margaret");
        Assert.Equal(S.bPartyQuest, State);
        teleport.SendMessage("Teleport");
        Assert.True(Get<SpriteRenderer>("WreathTable").enabled);
        Talk("Boss");
        Click("PowerBox");
        Assert.Equal(S.bPartyQuestComplete, State);
        // The power box darkens the room and switches the lamp to its lamp off sprite.
        Assert.True(Get<SpriteRenderer>("LightsOut").enabled);
        Assert.Equal("lamp off", Get<SpriteRenderer>("Lamp").sprite.name);
        Dismiss();

        Find("BossTv").SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal(S.bPartyQuestEnd, State);
        Assert.Equal("Boss: RIGHT AT THE CLIMAX! WHOEVER'S RESPONSIBLE IS GOING TO PAY!!", Narration);
        Dismiss();
        Click("DoorOB");
        // During the blackout DoorOB only narrates the distance.
        Assert.Equal("The door is too far away...", Narration);
        Dismiss();
        foreach (string npc in new[] { "Margaret", "Charles", "Junior" }) Talk(npc);
        // The second announcer stays off after Margaret, Charles and Junior. It turns on only
        // after Dolores, the last of the four, is spoken to and a frame has run.
        Engine.Frame();
        Assert.False(Get<BoxCollider2D>("PublicAnnouncer2").enabled);
        Talk("Dolores");
        Engine.Frame();
        Assert.True(Get<BoxCollider2D>("PublicAnnouncer2").enabled);
        Find("PublicAnnouncer2").SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.True(Bool("FadeTransition", "isFadeBlack"));
    }

    [Fact]
    public void ColourComesBackToTheListedObjectsAndTheNpcOnce()
    {
        Office.Build();
        Engine.Frame();
        GameObject effect = Get<NpcInteract>("Margaret").colorTrans.gameObject;
        // Before its state comes up the printer narrates nothing.
        Click("Printer");
        Assert.Null(Narration);
        State = S.mQuestComplete;
        Talk("Margaret");
        Assert.True(effect.activeSelf);
        // The first AddColor swaps the printer to its coloured sprite, makes it interactable and
        // marks Margaret as coloured.
        effect.SendMessage("AddColor");
        SpriteRenderer printer = Get<SpriteRenderer>("Printer");
        Assert.Equal("Printer coloured", printer.sprite.name);
        Assert.True(Get<InteractableObject>("Printer").isInteractable);
        Assert.True(Bool("Margaret", "isColor"));
        // With the sprite cleared, a second AddColor must leave it null. The colour is applied
        // once, not again on every call.
        printer.sprite = null;
        effect.SendMessage("AddColor");
        Assert.Null(printer.sprite);

        Engine.Point(printer.gameObject);
        Assert.Equal("hover cursor", Cursor.texture.name);
        Engine.Point(null);
        Assert.Equal("default cursor", Cursor.texture.name);

        // ColorChange added on its own colours an ordinary prop (isColor). An object tagged Boss
        // gets isYellow instead of isColor.
        GameObject wreath = Office.Prop("Wreath");
        wreath.AddComponent<ColorChange>();
        GameObject boss = Office.Prop("BossSprite", tag: "Boss");
        boss.AddComponent<ColorChange>();
        Engine.Frame();
        Assert.True(Bool("Wreath", "isColor"));
        Assert.True(Bool("BossSprite", "isYellow") && !Bool("BossSprite", "isColor"));
    }

    [Fact]
    public void DayIntroHidesOrFreezesThePlayerAndGivesItBack()
    {
        Office.Build();
        GameObject player = Find("Player");
        // The entry cutscene gets a real player, an actor, a main door and a fade object. Day 1
        // plays the walk-in and day 2 only freezes the player.
        EntryCutscene entry = Office.Make("EntryCutscene").AddComponent<EntryCutscene>();
        entry.player = player;
        entry.cutscenePlayer = Office.Prop("Actor");
        entry.mainDoor = Office.Prop("MainDoor");
        entry.cutsceneEntryFade = Office.Make("EntryFade");
        entry.day = 1;
        Engine.Frame();
        entry.gameObject.SendMessage("GameStart");
        // Day 1 hides the player and locks the cursor for the length of the cutscene.
        Assert.False(player.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        entry.gameObject.SendMessage("EndFadeOut");
        // After the fade the actor walks in, and the door only closes when CloseMainDoor is sent.
        Assert.False(Bool("MainDoor", "isClosing"));
        Assert.True(Bool("Actor", "isEntering"));
        entry.gameObject.SendMessage("CloseMainDoor");
        Assert.True(Bool("MainDoor", "isClosing"));
        entry.gameObject.SendMessage("EndCutscene");
        // A frame runs so that the actor and the fade, destroyed by EndCutscene, are gone before
        // the check.
        Engine.Frame();
        Assert.True(player.activeSelf);
        Assert.Null(Find("Actor") ?? Find("EntryFade"));

        entry.day = 2;
        // The first fade object was destroyed, so day 2 needs a new one.
        entry.cutsceneEntryFade = Office.Make("EntryFade");
        entry.gameObject.SendMessage("GameStart");
        // On day 2 the player stays visible but frozen. The thought line only appears after
        // EndFadeOut, which also unlocks the cursor.
        Assert.True(player.activeSelf && Player.isInteracting);
        Assert.Null(Narration);
        entry.gameObject.SendMessage("EndFadeOut");
        Assert.Equal("I should take a break from work now...", Narration);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Engine.Frame();
        Assert.Null(Find("EntryFade"));
    }

    /// <summary>
    /// Shared sprites that the finale test compares with Assert.Same, so only these exact instances
    /// pass.
    /// </summary>
    static readonly Sprite npcBubble = new Sprite { name = "npc bubble" }, generalBubble = new Sprite { name = "general bubble" };

    /// <summary>The finale's scene: the speakers in DialogueFollow's order, the box, the fades.</summary>
    static Finale FinaleScene()
    {
        // The main camera sits at z = -10, and the test later expects the text box at z = 10.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("CameraController").AddComponent<Animator>();
        new GameObject("GameEndingUI").AddComponent<Animator>();
        GameObject box = new GameObject("NpcTextbox");
        box.AddComponent<Animator>();
        box.AddComponent<Image>();
        DialogueFollow follow = box.AddComponent<DialogueFollow>();
        new GameObject("NpcText").AddComponent<Text>();
        Finale finale = new GameObject("LevelManager") { tag = "LevelManager" }.AddComponent<Finale>();
        // The finale starts in the interacting state, and its test checks that the cutscene clears
        // it at the end.
        finale.isInteracting = true;
        // Each speaker is tagged and named after its entry in Npcs and placed at x = 4 × index.
        // The text box's x position then tells which speaker it is following.
        FinalCutscene[] speakers = Npcs.Select((npc, i) =>
        {
            GameObject o = new GameObject(npc) { tag = npc };
            o.transform.position = new Vector3(4 * i, 1, 0);
            o.AddComponent<Animator>();
            FinalCutscene speaker = o.AddComponent<FinalCutscene>();
            (speaker.npcBoxBubble, speaker.generalBoxBubble) = (npcBubble, generalBubble);
            return speaker;
        }).ToArray();
        follow.npcBoxes = speakers.Select(s => s.gameObject).ToArray();
        (finale.margaretCutscene, finale.juniorCutscene, finale.charlesCutscene, finale.doloresCutscene, finale.bossCutscene) = (speakers[0], speakers[1], speakers[2], speakers[3], speakers[4]);
        finale.ceilingLights = new GameObject("CeilingLights");
        // The ceiling lights and the confetti start off. The surprise step checks that both come
        // on.
        finale.ceilingLights.SetActive(false);

        GameObject fades = new GameObject("FadeTransitions");
        fades.AddComponent<Animator>();
        FadeScript fade = fades.AddComponent<FadeScript>();
        fade.lightsOut = new GameObject("Darkness");
        fade.discoBall = new GameObject("DiscoBall");
        fade.discoBall.AddComponent<SpriteRenderer>();
        fade.discoBallOpen = new Sprite { name = "disco ball open" };
        fade.confetti = new GameObject("Confetti");
        fade.confetti.SetActive(false);
        // One desk sprite renderer paired with one coloured sprite. The finale test expects the
        // desk to take that sprite by the end.
        fade.objsToChange = new[] { new GameObject("Desk").AddComponent<SpriteRenderer>() };
        fade.objsSprites = new[] { new Sprite { name = "desk coloured" } };
        return finale;
    }

    [Fact]
    public void FinaleStepsThroughEveryLineInItsSpeakersBubble()
    {
        Finale finale = FinaleScene();
        SpriteRenderer lamp = new GameObject("Lamp").AddComponent<SpriteRenderer>();
        LightsOn lightsOn = lamp.gameObject.AddComponent<LightsOn>();
        (lightsOn.lights, lightsOn.lightOn) = (new[] { lamp }, new Sprite { name = "lamp on" });
        // At 0.9 s the lamp has not been lit yet.
        Engine.Wait(0.9f);
        Assert.Null(lamp.sprite);

        // The bubble of each step: an npcBoxes index, g for the general bubble, - for a closed box.
        string bubbles = "44g44444444" + "3434" + "0211" + "444-444-" + "43121-";
        GameObject box = Find("NpcTextbox");
        float tick = 0;
        // The finale has 33 steps, one for each character of the bubble string. The loop runs
        // frames until cutsceneProgress reaches each step.
        for (int step = 0; step <= 32; step++)
        {
            while (finale.cutsceneProgress < step) Engine.Frame();
            // Step 0 comes 1.5 s in, and every later step comes 3 s after the one before, checked
            // to one decimal place.
            Assert.Equal(step == 0 ? 1.5 : 3, Time.time - tick, 1);
            tick = Time.time;
            // At steps 2 and 22 the fade's FadeWhiteOut is sent by hand before the bubble is
            // checked.
            if (step == 2 || step == 22) Find("FadeTransitions").SendMessage("FadeWhiteOut");
            // The 0.2 s wait gives the box time to switch to the step's speaker before it is read.
            Engine.Wait(0.2f);
            char bubble = bubbles[step];
            Assert.Equal(bubble != '-', Int("NpcTextbox", "isDialogue") != 0);
            if (bubble == '-') continue;
            // g uses the general bubble on speaker 0, and a digit uses the NPC bubble on that
            // speaker. For example the 3 at step 11 expects npcNumber 3 and a box at (12, 1, 10).
            int speaker = bubble == 'g' ? 0 : bubble - '0';
            Assert.Equal(speaker, box.GetComponent<DialogueFollow>().npcNumber);
            Assert.Same(bubble == 'g' ? generalBubble : npcBubble, box.GetComponent<Image>().sprite);
            Assert.Equal(new Vector3(4 * speaker, 1, 10), box.transform.position);
            if (step == 2)
            {
                Assert.Equal("SURPRISE!", Get<Text>("NpcText").text);
                Assert.True(finale.ceilingLights.activeSelf && Find("Confetti").activeSelf);
                Assert.Null(Find("Darkness"));
                Assert.Equal("disco ball open", Get<SpriteRenderer>("DiscoBall").sprite.name);
            }
            // The Boss is angry at steps 4 and 8 and calm at steps 7 and 10.
            if (step == 4 || step == 7 || step == 8 || step == 10) Assert.Equal(step == 4 || step == 8, Bool("Boss", "isAngry"));
        }
        // When the finale ends, the lamp is lit, Dolores and the Boss play their final states, the
        // desk is coloured, the ending camera and UI have started, and control is given back.
        Assert.Equal("lamp on", lamp.sprite.name);
        Assert.True(Bool("Dolores", "isPop"));
        Assert.True(Bool("Boss", "isYellow"));
        Assert.Equal("desk coloured", Get<SpriteRenderer>("Desk").sprite.name);
        Assert.True(Bool("CameraController", "isEnding"));
        Assert.Equal(1, Int("GameEndingUI", "cutsceneState"));
        Assert.False(finale.isInteracting);
    }

    [Fact]
    public void SkipBlacksOutAndLoadsTheEndScreenAndNextDayLoadsItsScene()
    {
        Finale finale = FinaleScene();
        new GameObject("FadeReturn").AddComponent<Animator>();
        foreach (string name in new[] { "NpcSpeechUI", "EndButton" }) new GameObject(name);
        FinalSkip skip = new GameObject("Skip").AddComponent<FinalSkip>();
        skip.blackScreen = new GameObject("BlackScreen");
        skip.blackScreen.SetActive(false);
        SceneToMenu menu = new GameObject("Menu").AddComponent<SceneToMenu>();
        Engine.Frame();
        finale.gameObject.SendMessage("SkipCutscene");
        Assert.True(Bool("FadeReturn", "isReturn"));
        // isReturn is reset so that the SceneToMenu skip is shown to set it on its own.
        Get<Animator>("FadeReturn").SetBool("isReturn", false);
        menu.gameObject.SendMessage("SkipCutscene");
        Assert.True(Bool("FadeReturn", "isReturn"));

        skip.gameObject.SendMessage("BlackOut");
        // After BlackOut a frame runs, then the black screen shows and the level manager, fades,
        // speech UI and end button are destroyed.
        Engine.Frame();
        Assert.True(skip.blackScreen.activeSelf);
        Assert.Null(Find("LevelManager") ?? Find("FadeTransitions") ?? Find("NpcSpeechUI") ?? Find("EndButton"));
        skip.gameObject.SendMessage("ReturnToStart");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

        GameObject day = new GameObject("LevelManager");
        // NextDay loads the build index stored in nextDay, 3 here. ReturnScreen on an EndCutscene
        // loads build index 5, the same scene ReturnToStart loads.
        day.AddComponent<LevelManager>().nextDay = 3;
        day.AddComponent<EndCutscene>();
        day.SendMessage("NextDay");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        day = new GameObject("EndCutscene");
        day.AddComponent<EndCutscene>().gameObject.SendMessage("ReturnScreen");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SmallEffectsFollowTheCursorSwapOnHoverSpinAndHide()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(2, 3, -10);
        GameObject trail = new GameObject("Trail");
        TrailRenderer trailRenderer = trail.AddComponent<TrailRenderer>();
        trail.AddComponent<CursorTrace>();
        Input.mousePosition = new Vector3(5, 1, 0);
        Engine.Frame();
        // With the camera at (2, 3) and the mouse at (5, 1), the test expects the trail at (7, 4,
        // 0): the mouse position shifted by the camera's x and y, with z set to 0.
        Assert.Equal(new Vector3(7, 4, 0), trail.transform.position);
        Assert.True(trailRenderer.enabled);
        Cursor.visible = false;
        Engine.Frame();
        // Hiding the cursor turns the trail off on the next frame.
        Assert.False(trailRenderer.enabled);

        GameObject plant = new GameObject("Plant");
        plant.AddComponent<BoxCollider2D>();
        SpriteRenderer sprite = plant.AddComponent<SpriteRenderer>();
        HoverIndicator cursors = plant.AddComponent<HoverIndicator>();
        (cursors.defaultCursor, cursors.hoverCursor) = (new Texture2D { name = "default" }, new Texture2D { name = "hover" });
        HoverSprite sprites = plant.AddComponent<HoverSprite>();
        (sprites.defaultSprite, sprites.hoverSprite) = (new Sprite { name = "plain" }, new Sprite { name = "lit" });
        // Pointing at the plant swaps both the cursor texture and the sprite, and pointing away
        // restores both.
        Engine.Point(plant);
        Assert.Equal(("hover", "lit"), (Cursor.texture.name, sprite.sprite.name));
        Engine.Point(null);
        Assert.Equal(("default", "plain"), (Cursor.texture.name, sprite.sprite.name));

        GameObject glow = new GameObject("Glow");
        glow.AddComponent<ItemGlow>();
        glow.AddComponent<SelfDestruct>();
        Engine.Wait(1);
        // One second of spin leaves the glow's z angle at -50, checked to whole degrees.
        // DisableSelf then deactivates the object.
        Assert.Equal(-50, glow.transform.rotation.eulerAngles.z, 0);
        glow.SendMessage("DisableSelf");
        Assert.False(glow.activeSelf);
    }
}
