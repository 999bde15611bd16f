/*
 * Drives the game scene through the GameTest helpers and checks what the player would see. Each
 * check sets State, clicks an object or talks to an NPC, and compares the resulting State,
 * Narration and Item (or the open panels) with what the rules expect. The Stages table lists every
 * talk that moves a stage on, and the first test checks it against every other state and NPC pair.
 * The remaining tests cover the clickable key items, Escape and click timing, flower picking,
 * balloon pumping and the order in which party quests finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameState.MissionState;

/// <summary>
/// The rules the jobs rest on: the stage table, the key items, the interface's guards, the flowers,
/// the balloons and the party quests.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>Who moves each stage on, to what, and what the hand-over shows.</summary>
    static readonly (S state, string npc, S next, string narration, string item)[] Stages =
    {
        (S.mIntro, "Margaret", S.mIntroRepeat, null, null),
        (S.mQuest, "Margaret", S.mQuestRepeat, null, null),
        (S.mQuestComplete, "Margaret", S.mQuestEnd, null, null),
        (S.mQuestEnd, "Junior", S.jIntro, null, null),
        (S.jIntro, "Margaret", S.cIntro, null, null),
        (S.cIntro, "Charles", S.cQuest, "Charles handed you an important looking thumbdrive...", "thumbdrive"),
        (S.cQuestComplete, "Charles", S.cQuestEnd, null, null),
        (S.jQuest, "Junior", S.jQuestRepeat, "Junior passed you a suspicious looking letter...", "letter"),
        (S.dIntro, "Dolores", S.jQuestTwo, null, null),
        (S.jQuestTwo, "Junior", S.jQuestTwoRepeat, null, null),
        (S.jQuestTwoGreen, "Dolores", S.jQuestFail, null, null),
        (S.jQuestTwoBlue, "Dolores", S.jQuestFail, null, null),
        (S.jQuestTwoPurple, "Dolores", S.jQuestFail, null, null),
        (S.jQuestTwoRed, "Dolores", S.jQuestFail, null, null),
        (S.jQuestTwoPink, "Dolores", S.jQuestComplete, null, null),
        (S.jQuestFail, "Junior", S.jQuestTryAgain, null, null),
        (S.jQuestComplete, "Junior", S.jQuestEnd, null, null),
        (S.bIntro, "Boss", S.bQuest, null, null),
        (S.bQuest, "Boss", S.bQuestRepeat, null, null),
        (S.bQuestOngoing, "Boss", S.bQuestTwo, null, null),
        (S.bQuestTwo, "Boss", S.bQuestTwoRepeat, null, null),
        (S.bQuestComplete, "Boss", S.mDocuments, "The Boss handed you documents for Margaret... Better handle them with care!", "mDocuments"),
        (S.mDocuments, "Margaret", S.dayTwoComplete, null, null),
        (S.mPartyIntro, "Margaret", S.mPartyIntroRepeat, null, null),
        (S.cPartyQuestTwo, "Charles", S.cPartyQuestTwoRepeat, null, null),
        (S.cPartyQuestTwoRepeat, "Dolores", S.cPartyQuestThree, "Dolores gave you a... letter.", "firedLetter"),
        (S.cPartyQuestThree, "Charles", S.cPartyQuestThreeRepeat, null, null),
        (S.cPartyQuestComplete, "Charles", S.cPartyQuestEnd, null, null),
        (S.jPartyQuestFound, "Dolores", S.jPartyQuestComplete, "Dolores gave you a bouquet of flowers.", "bouquet"),
        (S.jPartyQuestComplete, "Junior", S.jPartyQuestEnd, null, null),
        (S.dPartyQuest, "Dolores", S.dPartyQuestRepeat, null, null),
        (S.dPartyQuestComplete, "Dolores", S.dPartyQuestEnd, null, null),
        (S.allPartyQuestComplete, "Margaret", S.bPartyQuest, null, null),
        (S.bPartyQuest, "Boss", S.bPartyQuestRepeat, null, null),
        (S.bPartyQuestComplete, "Boss", S.bPartyQuestEnd, null, null),
    };

    /// <summary>
    /// Tries every state, except the two party quests that only a talk can begin, against every NPC
    /// in Npcs. When no table row matches, FirstOrDefault returns a default tuple whose npc is
    /// null, so the expected result is the same state with no narration or item. For example,
    /// mIntro with Charles has no row, so mIntro must stay put and nothing is handed over.
    /// </summary>
    [Fact]
    public void EachStageMovesOnOnlyForItsNpcWithItsHandOver()
    {
        FullOffice(S.mIntro);
        // Fetched once so the party flags can be cleared before each talk.
        PartyQuest party = Get<PartyQuest>("PartyManager");
        // Between the party quests any of the three coworkers starts the next one.
        S[] between = { S.mPartyIntroRepeat, S.cPartyQuestEnd, S.jPartyQuestEnd, S.dPartyQuestEnd };
        // Copies the static array into a list, so the rows added below stay local to this test.
        var table = Stages.ToList();
        foreach (S s in between)
        {
            // Each of the four between-quest states gets three rows. For example, cPartyQuestEnd
            // with Charles must go to cPartyQuestRepeat and hand over the balloon pump.
            table.Add((s, "Charles", S.cPartyQuestRepeat, "Charles handed you a balloon pump.", "balloonPack"));
            table.Add((s, "Junior", S.jPartyQuestRepeat, null, null));
            table.Add((s, "Dolores", S.dPartyQuestRepeat, null, null));
        }
        // cPartyQuest and jPartyQuest are only begun by a talk between the party quests.
        foreach (S state in System.Enum.GetValues<S>().Except(new[] { S.cPartyQuest, S.jPartyQuest }))
        {
            foreach (string npc in Npcs)
            {
                State = state;
                // Clears the quest flags so that every talk starts with no party quest done, since
                // a set flag changes what a coworker says.
                party.charlesQuest = party.juniorQuest = party.doloresQuest = false;
                // Switches every NPC collider back on so the previous pair cannot leave one
                // unreachable.
                foreach (string other in Npcs) Get<BoxCollider2D>(other).enabled = true;
                var stage = table.FirstOrDefault(t => t.state == state && t.npc == npc);
                Talk(npc);
                // The state, narration and item are compared together as one tuple, so any single
                // mismatch fails the pair.
                Assert.Equal((stage.npc == null ? state : stage.next, stage.narration, stage.item), (State, Narration, Item));
                // Closes whatever the talk opened before the next pair is tried.
                Dismiss();
            }
        }
    }

    [Fact]
    public void KeyItemsActOnlyInTheirStatesAndElseSayTheirMessage()
    {
        // Starts in jIntro, where Printer, Mop and Puddle must give no narration at all until
        // isInteractable is switched on for the later checks.
        FullOffice(S.jIntro);
        foreach (string name in new[] { "Printer", "Mop", "Puddle" })
        {
            Click(name);
            Assert.Null(Narration);
            Get<InteractableObject>(name).isInteractable = true;
        }
        // Each row gives the object, the state before the click, the expected state, the narration
        // and the item. The Bin in mIntro and the Tree in bQuestOngoing show narration without
        // moving the stage on.
        var items = new (string name, S state, S next, string narration, string item)[]
        {
            ("Bin", S.mIntro, S.mIntro, "There is something shiny in the bin...", null),
            ("Bin", S.mQuestRepeat, S.mQuestComplete, "You found an access card in the bin.", "cardkey"),
            ("Printer", S.cQuest, S.cQuestComplete, "The documents came out perfect!", "coloredDocuments"),
            ("Mop", S.cQuestEnd, S.mopPickedUp, "This mop seems perfect for cleaning up the puddle!", "mop"),
            ("Puddle", S.mopPickedUp, S.puddleComplete, "The puddle has been cleaned up. Time to get back to work!", null),
            ("Tree", S.bQuestRepeat, S.bQuestOngoing, "You got a plain looking apple...", "apple"),
            ("Tree", S.bQuestOngoing, S.bQuestOngoing, "One apple should be enough...", null),
            ("Tree", S.bQuestTwoRepeat, S.bQuestComplete, "You got a juicy looking apple.", "redApple"),
            ("AppleTossed", S.bQuestTwo, S.bQuestComplete, "You discreetly picked up the half eaten apple...", "eatenRedApple"),
            ("Shredder", S.cPartyQuestThree, S.cPartyQuestComplete, "Your non-existing hand almost got caught in the shredder...", "confetti"),
            ("VendingMachine", S.dPartyQuestRepeat, S.dPartyQuestComplete, "A chocolate bar will do the trick. I should get reimbursed for it though...", "chocolateBar"),
            ("PowerBox", S.bPartyQuestRepeat, S.bPartyQuestComplete, "The building's electricity supply has been turned off...", null),
            ("Nameplate", S.mQuest, S.mQuest, "[Nameplate genericMsg]", null),
        };
        // Distinct clicks Bin and Tree only once. In jIntro every object, plus DayObject and
        // DayTwo, must show its bracketed generic message and leave the state and item alone.
        foreach (string name in items.Select(i => i.name).Distinct().Append("DayObject").Append("DayTwo"))
        {
            State = S.jIntro;
            Click(name);
            Assert.Equal((S.jIntro, "[" + name + " genericMsg]", (string)null), (State, Narration, Item));
            Dismiss();
        }
        // Each row is clicked twice before Dismiss. The second click must leave the narration as
        // the first one set it.
        foreach (var i in items)
        {
            State = i.state;
            Click(i.name);
            Assert.Equal((i.next, i.narration, i.item), (State, Narration, Item));
            Click(i.name);
            Assert.Equal(i.narration, Narration);
            Dismiss();
        }
        // The ?? chain yields the first object found, so Assert.Null passes only when all four
        // objects are gone after the frame.
        Engine.Frame();
        Assert.Null(Find("Mop") ?? Find("Puddle") ?? Find("BrokenMug") ?? Find("AppleTossed"));
        // Clicking DayObject in dayTwoComplete must start the fade to black.
        State = S.dayTwoComplete;
        Click("DayObject");
        Assert.True(Bool("FadeTransition", "isFadeBlack"));
    }

    [Fact]
    public void EscapeClosesTheTopPanelFirstAndClicksWaitHalfASecond()
    {
        Office.Build();
        Engine.Frame();
        // All four panels are opened at once, so each Escape press shows which panel is closed
        // first.
        foreach (GameObject panel in new[] { Ui.quitConfirmationUI, Ui.pauseUI, Ui.taskUI, Ui.elevatorUI }) panel.SetActive(true);
        Engine.Press(KeyCode.Escape);
        // The first press closes only the quit confirmation.
        Assert.Equal((false, true, true), (Ui.quitConfirmationUI.activeSelf, Ui.pauseUI.activeSelf, Ui.taskUI.activeSelf));
        Engine.Press(KeyCode.Escape);
        Assert.Equal((false, true), (Ui.pauseUI.activeSelf, Ui.taskUI.activeSelf));
        // Closing the pause panel sets this animation state on the player.
        Assert.Equal(3, Int("Player", "animationState"));
        Engine.Press(KeyCode.Escape);
        Assert.False(Ui.taskUI.activeSelf);
        Ui.elevatorUI.SetActive(true);
        Engine.Press(KeyCode.Escape);
        // With the elevator panel open, Escape closes it and does not open the pause panel.
        Assert.False(Ui.elevatorUI.activeSelf || Ui.pauseUI.activeSelf);
        Engine.Press(KeyCode.Escape);
        // With nothing open, Escape opens the pause panel and marks the player as interacting.
        Assert.True(Ui.pauseUI.activeSelf && Player.isInteracting);
        Assert.Equal(2, Int("Player", "animationState"));
        // The message is delivered directly, and one frame is needed before the panel and flag are
        // checked.
        Ui.gameObject.SendMessage("UnpauseGame");
        Engine.Frame();
        Assert.False(Ui.pauseUI.activeSelf || Player.isInteracting);
        // While the player is already interacting, Escape must not open the pause panel.
        Player.isInteracting = true;
        Engine.Press(KeyCode.Escape);
        Assert.False(Ui.pauseUI.activeSelf);
        Player.isInteracting = false;

        Ui.PlayerCutscene(true, "Hello", 0);
        // A click at 0.4 s is ignored, but one at 0.5 s in total closes the narration.
        Engine.Wait(0.4f);
        Engine.Click();
        Assert.Equal("Hello", Narration);
        Engine.Wait(0.1f);
        Engine.Click();
        Assert.Null(Narration);

        // The same half-second wait holds between dialogue lines: "one" survives the early click,
        // and the later click moves on to "two".
        Get<NpcInteract>("Margaret").mIntro = new[] { "one", "two" };
        Click("Margaret");
        Engine.Wait(0.4f);
        Engine.Click();
        Assert.Equal("one", Line);
        Engine.Wait(0.1f);
        Engine.Click();
        Assert.Equal("two", Line);
    }

    [Fact]
    public void FlowersSwapForAnotherColourAndOneIsEnough()
    {
        FullOffice(S.jQuestTwoRepeat);
        string[] colours = { "green", "blue", "purple", "pink", "red" };
        string[] items = { "mFlower", "cFlower", "jFlower", "dFlower", "bFlower" };
        S[] states = { S.jQuestTwoGreen, S.jQuestTwoBlue, S.jQuestTwoPurple, S.jQuestTwoPink, S.jQuestTwoRed };
        for (int i = 0; i < 5; i++)
        {
            // j is the next colour round the list, and i = 4 wraps to j = 0, so red is swapped for
            // green.
            int j = (i + 1) % 5;
            // Even passes start from jQuestTwoRepeat and odd passes from jQuestTryAgain, so a
            // first pick is checked from both entry states.
            State = i % 2 == 0 ? S.jQuestTwoRepeat : S.jQuestTryAgain;
            Click(colours[i] + "Flower");
            Assert.Equal((states[i], "You picked a " + colours[i] + " flower.", items[i]), (State, Narration, Item));
            Dismiss();
            Click(colours[j] + "Flower");
            Assert.Equal((states[j], "You decided to pick a " + colours[j] + " flower instead.", items[j]), (State, Narration, Item));
            Dismiss();
            // Clicking the colour already held keeps the state and only says one flower is enough.
            Click(colours[j] + "Flower");
            Assert.Equal((states[j], "One flower should be enough..."), (State, Narration));
            Dismiss();
        }
    }

    [Fact]
    public void EachBalloonTakesTwoPumpsBeforeTheQuestMovesOn()
    {
        FullOffice(S.cPartyQuestTwoRepeat);
        // Outside cPartyQuestRepeat a balloon gives only its generic message.
        Click("Balloon1");
        Assert.Equal("[Balloon1 genericMsg]", Narration);
        Dismiss();
        State = S.cPartyQuestRepeat;
        // The first pump shows the half sprite, the second shows the full sprite, and a third only
        // reports the balloon is full.
        Click("Balloon1");
        Assert.Equal("half", Get<SpriteRenderer>("Balloon1").sprite.name);
        Click("Balloon1");
        Assert.Equal("full", Get<SpriteRenderer>("Balloon1").sprite.name);
        Click("Balloon1");
        Assert.Equal("This balloon has been fully pumped.", Narration);
        Dismiss();
        // Balloons 2 to 4 get one pump each and balloons 2 and 3 a second, which gives counts of
        // 2, 2, 2, 1 with the quest still open.
        for (int i = 2; i <= 4; i++) Click("Balloon" + i);
        Click("Balloon2");
        Click("Balloon3");
        Assert.Equal(S.cPartyQuestRepeat, State);
        Assert.Equal(new[] { 2, 2, 2, 1 }, Get<Balloon>("PartyManager").balloonsPumped);
        // The last missing pump, the second on Balloon4, moves the quest on to cPartyQuestTwo.
        Click("Balloon4");
        Assert.Equal((S.cPartyQuestTwo, "All the balloons have been fully pumped."), (State, Narration));
        Dismiss();
        // Once the quest has moved on, a balloon click gives a different message.
        Click("Balloon2");
        Assert.Equal("Look at these colorful balloons!", Narration);
    }

    [Fact]
    public void PartyQuestsFinishOnlyWhenAllThreeAreDoneInAnyOrder()
    {
        FullOffice(S.dPartyQuestEnd);
        PartyQuest party = Get<PartyQuest>("PartyManager");
        // Three rotations of the coworkers, so each one finishes last once.
        string[][] orders = { new[] { "charles", "junior", "dolores" }, new[] { "dolores", "charles", "junior" }, new[] { "junior", "dolores", "charles" } };
        foreach (string[] order in orders)
        {
            State = S.dPartyQuestEnd;
            party.charlesQuest = party.juniorQuest = party.doloresQuest = false;
            // Completes the first two, then "boss" and a repeat of the first. None of these may
            // finish the party quests.
            foreach (string name in order.Take(2).Append("boss").Append(order[0])) party.PartyQuestComplete(name);
            Assert.Equal(S.dPartyQuestEnd, State);
            // Only the third distinct coworker moves the state to allPartyQuestComplete.
            party.PartyQuestComplete(order[2]);
            Assert.Equal(S.allPartyQuestComplete, State);
        }

        State = S.mPartyIntroRepeat;
        // With Charles's quest marked done, talking to him in mPartyIntroRepeat must give his end
        // lines and start nothing.
        party.charlesQuest = true;
        party.juniorQuest = false;
        Get<NpcInteract>("Charles").cPartyQuestEnd = new[] { "[Charles cPartyQuestEnd]", "[Charles cPartyQuestEnd 2]" };
        // Talk returns the first line the conversation opened with.
        Assert.Equal("[Charles cPartyQuestEnd]", Talk("Charles"));
        // The next click goes on in the lines the talk opened with, not in the state's.
        Assert.Equal("[Charles cPartyQuestEnd 2]", Line);
        Dismiss();
        // The talk with a finished coworker leaves the state unchanged.
        Assert.Equal(S.mPartyIntroRepeat, State);
        // Junior's quest is not done, so his talk starts jPartyQuest and moves the state to
        // jPartyQuestRepeat.
        Assert.Equal("[Junior jPartyQuest]", Talk("Junior"));
        Assert.Equal(S.jPartyQuestRepeat, State);
    }
}
