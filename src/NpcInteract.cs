/*
 * Runs this NPC's conversations, with the line array picked by a shared quest state. A click calls
 * Interact, which ignores the click while the player or this NPC is busy. It then starts a
 * cutscene, sets up the shared textbox, picks a line array from GameState.missionState (and, in
 * the party states, from which NPC this is) and shows the first line. Update shows each further
 * line on a mouse click once a half-second timer has run out. When the array runs out,
 * InitiateConvo closes the box, restores the camera and calls NextGameState, which moves the
 * shared state on only for the NPC whose step it is. NextGameState can also unlock doors, start a
 * color fade, move or swap scene objects, or start a teleport.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cinemachine;

// Handles the dialogue that plays when interacting with an NPC

public class NpcInteract : MonoBehaviour
{
    // Information about the NPC object
    public NpcName npcName;
    /// <summary>
    /// Which character this component speaks for. It decides who gets the camera close-up in
    /// Interact, which case matches in NextGameState, and the DialogueFollow index in
    /// SetTextboxPosition, where the five values map to 0 through 4 in declaration order.
    /// </summary>
    public enum NpcName { margaret, junior, charles, dolores, boss }
    /// <summary>
    /// Kept only for its isInteracting flag: while that flag is set, Interact ignores clicks on any
    /// NPC.
    /// </summary>
    private PlayerMovement player;
    /// <summary>
    /// This NPC's own Animator. Start and AddSelfColor set its isColor bool, and RunAway sets
    /// isEscaping on the same Animator.
    /// </summary>
    private Animator npcAnim;
    /// <summary>
    /// Set in the Inspector. When true, Start colors the sprite at once, and it also gates the talk
    /// sound in Interact, so an NPC with this off speaks without sound. No method here sets it at
    /// runtime.
    /// </summary>
    public bool isColored;

    // Previous camera position to return to after speaking
    private Animator camAnim;
    /// <summary>
    /// Holds the camera animator's cameraNumber from when the conversation began. InitiateConvo
    /// writes it back when the lines run out, so the view returns to the room the player was in.
    /// Interact and CameraZoomIn overwrite it on every conversation, so a value typed into the
    /// Inspector does not last.
    /// </summary>
    public int previousRoom;

    // Textbox GameObject
    public Sprite npcUniqueBox; // The textbox image associated with this NPC
    /// <summary>
    /// One Image shared by every NPC, found by name, so each NPC assigns its own sprite to it
    /// before opening it.
    /// </summary>
    private Image npcTextbox;
    /// <summary>
    /// OpenDialogueBox changes only this Animator's isDialogue integer. The same GameObject carries
    /// the DialogueFollow component that SetTextboxPosition sets.
    /// </summary>
    private Animator npcTextboxAnim; // The animation for opening/closing the textbox
    /// <summary>
    /// One Text shared by all NPCs. InitiateConvo writes one line into it per step.
    /// </summary>
    private Text npcText; // The dialogue

    /// <summary>
    /// Scene objects that AddEnvironmentColor makes interactive. Each needs a SpriteRenderer and an
    /// InteractableObject, whose toChange sprite replaces the current one; if either is missing,
    /// that loop pass fails with a null reference.
    /// </summary>
    public GameObject[] objectToChange;
    // FIRST, get Margaret. Then, when Margaret is interacted with (and in certain
    // situations), you can go to the other NPCs and talk to them
    // Each time, their sprites become colored, and each NPC, when interacted with,
    // has a unique response depending on the current quest state

    // Change the environment to have more color (for interactive objects) when
    // Margaret is interacted with
    public ColorTransition colorTrans;

    // Sound related to speaking
    public AudioClip talkSfx;

    // Handling the text itself
    private bool isTalking = false;
    /// <summary>
    /// Index of the next line to show in the array being walked. InitiateConvo advances it and sets
    /// it back to 0 only when a conversation finishes, so it carries across clicks but not across
    /// conversations.
    /// </summary>
    private int currentText;
    /// <summary>
    /// Message handed to the player cutscene when this NPC has no lines for the current state (an
    /// empty array) or the state has no branch in Interact.
    /// </summary>
    public string genericMsg;

    // Check what quest state the game is in
    private GameState gameState;

    // Dialogue in preset conditions based on mission state
    
    [Tooltip("When interacting with Margaret for the first time")]
    public string[] mIntro;
    /// <summary>
    /// Each NPC component holds its own copy of every array below. So in one state each NPC shows
    /// its own lines, and an NPC whose array for that state is empty shows genericMsg instead.
    /// </summary>
    [Tooltip("When interacting with Margaret after the intro")]
    public string[] mIntroRepeat;
    /// <summary>
    /// Apart from jQuestTwoWrong, jQuestTwoRight and the shared party branch, each array is chosen
    /// in Interact and Update by the missionState value of the same name. A missionState value with
    /// a branch in one method but not the other would show lines from different arrays.
    /// </summary>
    [Tooltip("Margaret's initial quest about energy")]
    public string[] mQuest;
    /// <summary>
    /// No case in NextGameState matches mQuestRepeat, so this state does not change when any NPC
    /// finishes these lines.
    /// </summary>
    [Tooltip("When talking to Margaret while the quest isn't complete")]
    public string[] mQuestRepeat;

    // mop/puddle test stuff
    [Tooltip("Margaret dialogue after you mop up the environment")]
    public string[] mQuestComplete;
    /// <summary>
    /// Shown in mQuestEnd, which is reached when the margaret NPC finishes mQuestComplete. When the
    /// junior NPC finishes these lines, the state moves to jIntro and his escape animation plays.
    /// </summary>
    [Tooltip("Margaret dialogue when interacting with her to end the first quest")]
    public string[] mQuestEnd;
    [Tooltip("Junior/vine test stuff")]
    public string[] jIntro; // When interacting with Junior for the first time for his vine quest
    public string[] cIntro; // When interacting with Charles for the first time for his energy quest
    public string[] cQuest; // When interacting with Charles while his quest isn't complete
    public string[] cQuestComplete; // Charles dialogue when he finds eggs
    /// <summary>
    /// Shown in cQuestEnd, which follows the charles NPC finishing cQuestComplete. NextGameState
    /// leaves cQuestEnd unchanged for every NPC.
    /// </summary>
    [Tooltip("Charles dialogue when quest is over")]
    public string[] cQuestEnd;

    /// <summary>
    /// Interact and Update both show mopPickedUp and puddleComplete, but NextGameState has no case
    /// for either, so finishing these lines keeps the state as it is.
    /// </summary>
    [Tooltip("Dialogue when you mop up the team")]
    public string[] mopPickedUp;
    [Tooltip("Dialogue after you clean the base with the mop")]
    public string[] puddleComplete;


    
    /// <summary>
    /// When the junior NPC finishes jQuest, the state moves to jQuestRepeat, the player cutscene
    /// runs twice and DoorRO is unlocked.
    /// </summary>
    [Tooltip("StackCollect! out of the box")]
    public string[] jQuest; // The player finds the element on their own with hints from Junior
    public string[] jQuestRepeat; // Interacting with Junior before/after finding the right element
    public string[] dIntro; // First time interacting with Dolores
    public string[] jQuestTwo; // When the player brings the incorrect element to Dolores (could not be the right hint?)
    public string[] jQuestTwoRepeat; // Same as above, if any of the wrong ones are brought to Dolores
    public string[] jQuestTwoWrong; // Dialogue for both Dolores and Junior for the wrong elements
    /// <summary>
    /// Shown in jQuestTwoPink. When the dolores NPC finishes it, the state moves to jQuestComplete
    /// and the color fade starts.
    /// </summary>
    [Tooltip("Test the four sphere stacking")]
    public string[] jQuestTwoRight; // When the player brings Dolores the right element
    public string[] jQuestFail; // Junior after failing the first time
    public string[] jQuestTryAgain; // Can you beat your first score?
    public string[] jQuestComplete; // After getting a high enough score
    /// <summary>
    /// Shown to every NPC in jQuestEnd. NextGameState has no case for that state, so it holds.
    /// </summary>
    [Tooltip("When player is finished")]
    public string[] jQuestEnd; // Can't talk to Junior anymore, just Dolores?
    // Talk to Boss
    public string[] bIntro;
    // Get Dushay ready
    public string[] bQuest;
    /// <summary>
    /// The boss finishing bQuest leads to bQuestRepeat, and NextGameState has no case for
    /// bQuestRepeat.
    /// </summary>
    public string[] bQuestRepeat;
    // "vacuum up the environment"
    public string[] bQuestOngoing;
    /// <summary>
    /// The boss finishing bQuestOngoing moves the state to bQuestTwo, starts a color fade and moves
    /// the AppleTossed object to a set position.
    /// </summary>
    public string[] bQuestTwo;
    public string[] bQuestTwoRepeat;
    /// <summary>
    /// The boss finishing bQuestComplete moves the state to mDocuments and swaps the tagged
    /// charles, junior and dolores objects for their busy copies.
    /// </summary>
    [Tooltip("When you finish everything...")]
    public string[] bQuestComplete;

    // Talking to Margaret, having all characters busy
    public string[] mDocuments;
    /// <summary>
    /// dayTwoComplete has no case in NextGameState.
    /// </summary>
    public string[] dayTwoComplete;

    /// <summary>
    /// The margaret NPC finishing mPartyIntro moves the state to mPartyIntroRepeat. From that
    /// state, Interact lets the charles, junior and dolores NPCs each start their own party quest.
    /// </summary>
    [Tooltip("Talking to Margaret, all other characters busy")]
    public string[] mPartyIntro;
    public string[] mPartyIntroRepeat;
    /// <summary>
    /// The charles NPC finishing cPartyQuest moves the state to cPartyQuestRepeat, with a message
    /// through the player cutscene.
    /// </summary>
    [Tooltip("Devizes out of box")]
    public string[] cPartyQuest;
    public string[] cPartyQuestRepeat;
    /// <summary>
    /// Charles finishing cPartyQuestTwo leads to cPartyQuestTwoRepeat, a step owned by the dolores
    /// NPC in both Interact and NextGameState.
    /// </summary>
    [Tooltip("Genesis Prime...")]
    public string[] cPartyQuestTwo;
    public string[] cPartyQuestTwoRepeat;
    /// <summary>
    /// Dolores finishing cPartyQuestTwoRepeat leads to cPartyQuestThree, and charles finishing that
    /// leads to cPartyQuestThreeRepeat.
    /// </summary>
    [Tooltip("Talk to Dolores")]
    public string[] cPartyQuestThree;
    public string[] cPartyQuestThreeRepeat;
    /// <summary>
    /// Charles finishing cPartyQuestComplete records his quest with PartyQuest and starts his
    /// teleport. After that, cPartyQuestEnd is what the party branch in Interact shows for him.
    /// </summary>
    public string[] cPartyQuestComplete;
    public string[] cPartyQuestEnd;
    // Junior Party Quest
    [Tooltip("Junior")]
    public string[] jPartyQuest;
    /// <summary>
    /// The junior NPC finishing jPartyQuest moves the state to jPartyQuestRepeat, hides the tagged
    /// Dolores object and shows mgDolores1 in its place.
    /// </summary>
    public string[] jPartyQuestRepeat;
    [Tooltip("Go to back office and talk to Dolores for flowers")]
    public string[] jPartyQuestFound;
    /// <summary>
    /// Junior finishing jPartyQuestComplete moves the tagged Dolores object, records junior's quest
    /// and starts his teleport.
    /// </summary>
    public string[] jPartyQuestComplete;
    public string[] jPartyQuestEnd;
    // Dolores Party Quest
    [Tooltip("Dolores")]
    public string[] dPartyQuest;
    public string[] dPartyQuestRepeat;
    /// <summary>
    /// Dolores finishing dPartyQuestComplete records her quest and starts her teleport.
    /// </summary>
    public string[] dPartyQuestComplete;
    public string[] dPartyQuestEnd;
    /// <summary>
    /// The margaret NPC finishing allPartyQuestComplete moves the state to bPartyQuest, starts a
    /// teleport and repositions the tagged Dolores object.
    /// </summary>
    public string[] allPartyQuestComplete;
    // Back at the Boss
    public string[] bPartyQuest;
    public string[] bPartyQuestRepeat;
    /// <summary>
    /// The boss finishing bPartyQuestComplete leads to bPartyQuestEnd. In that state, finishing a
    /// conversation sets a flag on CurtainCall instead of changing the state.
    /// </summary>
    public string[] bPartyQuestComplete;
    public string[] bPartyQuestEnd;

    /// <summary>
    /// Looks up shared scene objects by tag and name. Each must exist and carry the named
    /// component, or the chained GetComponent call fails with a null reference and the fields
    /// Interact needs stay unset.
    /// </summary>
    void Start()
    {
        // Found by tag, so exactly which Player-tagged object is used is up to Unity when several
        // share the tag.
        player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
        npcAnim = gameObject.GetComponent<Animator>(); // Animation for coloring the sprite

        // Camera animation to return to position
        camAnim = GameObject.Find("CameraController").GetComponent<Animator>();

        // GameState is shared by every NPC, so a state change made when one NPC's conversation
        // ends changes which lines all the others pick.
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();

        // Textbox and text
        npcTextbox = GameObject.Find("NpcTextbox").GetComponent<Image>();
        // The textbox Animator sits on the same GameObject as the Image.
        npcTextboxAnim = npcTextbox.gameObject.GetComponent<Animator>();
        npcText = GameObject.Find("NpcText").GetComponent<Text>();

        // Check if the NPC should be colored, without animation, on start (for example, Dolores is colored backstage)
        if(isColored)
        {
            npcAnim.SetBool("isColor", true);
        }
    }
    
    

    /// <summary>
    /// Unity calls this when the NPC's collider is clicked, so the NPC needs a collider for clicks
    /// to reach Interact. Disabling that collider, as NextGameState does for the swapped-out
    /// objects, stops these clicks.
    /// </summary>
    private void OnMouseDown()
    {
        Interact();
    }

    /// <summary>
    /// Public, so a conversation can also be started without a click. The guard also keeps a second
    /// click on a talking NPC from restarting its array; those clicks go to Update instead.
    /// </summary>
    public void Interact()
    {
        if(!player.isInteracting && !isTalking)
        {
            // Set first so Update begins counting down. The timer still holds 0.5 from the last
            // reset, so the click that opened the conversation cannot also advance it in the same
            // frame.
            isTalking = true;

            // Play Talk SFX
            if(isColored == true && talkSfx != null)
            {
                // The talk sound plays only for a colored NPC that has a clip assigned.
                AudioManager sfx = GameObject.FindWithTag("Music").GetComponent<AudioManager>();
                // The volume is the product of the two settings: for example, sfxAmount 0.5 and
                // volAmount 0.8 give 0.4.
                float totalVol = sfx.sfxAmount * sfx.volAmount;
                // Requires an AudioSource on this NPC.
                gameObject.GetComponent<AudioSource>().PlayOneShot(talkSfx, totalVol);
            }

            // Initiate a cutscene for the speaking scene
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, null, 1);
            // Stored before any zoom changes cameraNumber. CameraZoomIn reads it again before
            // changing anything, so both reads give the same room.
            previousRoom = camAnim.GetInteger("cameraNumber"); // Grab room to return to after speaking

            // Based on the NPC character and the game state, start different dialogue
            npcTextbox.sprite = npcUniqueBox; // Assign a textbox based on NPC
            SetTextboxPosition(); // Move the textbox above the NPC heads
            // In most branches below, CameraZoomIn replaces this size with 1 or 2. The party
            // branch's end-line paths skip CameraZoomIn and keep it at 1, and the final else
            // closes the box.
            OpenDialogueBox(1); // Open the dialogue box (small)

            // The player can only interact with Margaret first, then other NPCs are available to talk to
            // The dialogue then changes once different anomalies are solved
            // For quests, dialogue then changes and the player has a directive

            // Initiate different conversations based on NPC character and game state

            if(gameState.missionState == GameState.MissionState.mIntro)
            {
                // In most states, only the NPC who owns the step gets the close-up with the larger
                // box; any other NPC keeps the room view and the small box.
                if(npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                } else
                {
                    CameraZoomIn(false);
                }
                // Each NPC shows its own mIntro lines here, but only the margaret NPC finishing
                // them moves the state on, to mIntroRepeat.
                InitiateConvo(mIntro);
            }
            else if(gameState.missionState == GameState.MissionState.mIntroRepeat)
            {
                // Repeat states use the room view for everyone; the lines just replay each time.
                CameraZoomIn(false);
                InitiateConvo(mIntroRepeat);
            }
            else if(gameState.missionState == GameState.MissionState.mQuest)
            {
                if (npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(mQuest);
            }
            else if (gameState.missionState == GameState.MissionState.mQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(mQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.mQuestComplete)
            {
                if (npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(mQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.mQuestEnd)
            {
                // In mQuestEnd the close-up goes to junior, the same NPC whose case in
                // NextGameState moves the state to jIntro.
                if(npcName == NpcName.junior)
                {
                    CameraZoomIn(true);
                } else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(mQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.jIntro)
            {
                CameraZoomIn(false);
                // Everyone keeps the room view here. The margaret NPC finishing jIntro moves the
                // state to cIntro.
                InitiateConvo(jIntro);
            }
            else if (gameState.missionState == GameState.MissionState.cIntro)
            {
                // Charles finishing cIntro hands over an item through the player cutscene and
                // moves the state to cQuest.
                if (npcName == NpcName.charles)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(cIntro);
            }
            else if (gameState.missionState == GameState.MissionState.cQuest)
            {
                // NextGameState has no case for cQuest, so this conversation repeats until the
                // state is set to cQuestComplete.
                CameraZoomIn(false);
                InitiateConvo(cQuest);
            }
            else if (gameState.missionState == GameState.MissionState.cQuestComplete)
            {
                if (npcName == NpcName.charles)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(cQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.cQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(cQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.mopPickedUp)
            {
                // No NPC gets a close-up in mopPickedUp or puddleComplete.
                CameraZoomIn(false);
                InitiateConvo(mopPickedUp);
            }
            else if (gameState.missionState == GameState.MissionState.puddleComplete)
            {
                CameraZoomIn(false);
                InitiateConvo(puddleComplete);
            }
            else if (gameState.missionState == GameState.MissionState.jQuest)
            {
                if (npcName == NpcName.junior)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(jQuest);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(jQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.dIntro)
            {
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(dIntro);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwo)
            {
                // Both junior and margaret get the close-up in jQuestTwo, but only junior
                // finishing it moves the state, to jQuestTwoRepeat.
                if (npcName == NpcName.junior || npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(jQuestTwo);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(jQuestTwoRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoGreen || gameState.missionState == GameState.MissionState.jQuestTwoBlue || gameState.missionState == GameState.MissionState.jQuestTwoPurple || gameState.missionState == GameState.MissionState.jQuestTwoRed)
            {
                // The four wrong-element states share one array. Only dolores finishing it moves
                // the state to jQuestFail; with any other NPC the state stays on its color.
                CameraZoomIn(false);
                InitiateConvo(jQuestTwoWrong);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoPink)
            {
                // Pink is the one element state whose lines come from jQuestTwoRight.
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // Dolores finishing these lines moves the state to jQuestComplete.
                InitiateConvo(jQuestTwoRight);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestFail)
            {
                if (npcName == NpcName.junior)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // Junior finishing jQuestFail moves the state to jQuestTryAgain, which has no case
                // in NextGameState.
                InitiateConvo(jQuestFail);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTryAgain)
            {
                CameraZoomIn(false);
                InitiateConvo(jQuestTryAgain);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestComplete)
            {
                if (npcName == NpcName.junior)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(jQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(jQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.bIntro)
            {
                // The boss finishing bIntro moves the state to bQuest.
                if(npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                } else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(bIntro);
            }
            else if (gameState.missionState == GameState.MissionState.bQuest)
            {
                if (npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // The boss finishing bQuest moves the state to bQuestRepeat.
                InitiateConvo(bQuest);
            }
            else if (gameState.missionState == GameState.MissionState.bQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(bQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.bQuestOngoing)
            {
                if (npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // bQuestOngoing is entered by a state change outside this class's own transitions,
                // since no case in NextGameState sets it.
                InitiateConvo(bQuestOngoing);
            }
            else if (gameState.missionState == GameState.MissionState.bQuestTwo)
            {
                if (npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(bQuestTwo);
            }
            else if (gameState.missionState == GameState.MissionState.bQuestTwoRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(bQuestTwoRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.bQuestComplete)
            {
                if (npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // The boss finishing bQuestComplete swaps the three coworkers for their busy
                // copies.
                InitiateConvo(bQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.mDocuments)
            {
                if (npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // The margaret NPC finishing mDocuments moves the state to dayTwoComplete.
                InitiateConvo(mDocuments);
            }
            else if (gameState.missionState == GameState.MissionState.dayTwoComplete)
            {
                CameraZoomIn(false);
                // Every NPC keeps the room view in dayTwoComplete.
                InitiateConvo(dayTwoComplete);
            }
            else if (gameState.missionState == GameState.MissionState.mPartyIntro)
            {
                if (npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(mPartyIntro);
            }
            else if (gameState.missionState == GameState.MissionState.mPartyIntroRepeat || gameState.missionState == GameState.MissionState.cPartyQuestEnd || gameState.missionState == GameState.MissionState.jPartyQuestEnd || gameState.missionState == GameState.MissionState.dPartyQuestEnd)
            {
                // Party hub: mPartyIntroRepeat and the three coworker End states all land here.
                // For charles, junior and dolores, a PartyQuest flag decides between their
                // finished lines and starting their quest; PartyManager is looked up by name on
                // each click.
                if (npcName == NpcName.charles)
                {
                    // When charlesQuest is set, the end lines play without CameraZoomIn, so the
                    // box stays small and the camera keeps the room view.
                    if(GameObject.Find("PartyManager").GetComponent<PartyQuest>().charlesQuest)
                    {
                        InitiateConvo(cPartyQuestEnd);
                    } else
                    {
                        // This overwrites the shared state, including another coworker's End state
                        // that led here. The next NPC clicked therefore sees cPartyQuest, not the
                        // hub.
                        gameState.missionState = GameState.MissionState.cPartyQuest;
                        CameraZoomIn(true);
                        InitiateConvo(cPartyQuest);
                    }
                } else if (npcName == NpcName.junior)
                {
                    if (GameObject.Find("PartyManager").GetComponent<PartyQuest>().juniorQuest)
                    {
                        InitiateConvo(jPartyQuestEnd);
                    }
                    else
                    {
                        // Same pattern for junior: his state is entered here, then his own lines
                        // play with the close-up.
                        gameState.missionState = GameState.MissionState.jPartyQuest;
                        CameraZoomIn(true);
                        InitiateConvo(jPartyQuest);
                    }
                }
                else if (npcName == NpcName.dolores)
                {
                    if (GameObject.Find("PartyManager").GetComponent<PartyQuest>().doloresQuest)
                    {
                        InitiateConvo(dPartyQuestEnd);
                    }
                    else
                    {
                        // Same pattern for dolores.
                        gameState.missionState = GameState.MissionState.dPartyQuest;
                        CameraZoomIn(true);
                        InitiateConvo(dPartyQuest);
                    }
                } else
                {
                    // Margaret and the boss fall through to mPartyIntroRepeat with the room view.
                    CameraZoomIn(false);
                    InitiateConvo(mPartyIntroRepeat);
                }
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestRepeat)
            {
                // No NPC gets a close-up in cPartyQuestRepeat.
                CameraZoomIn(false);
                InitiateConvo(cPartyQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestTwo)
            {
                if (npcName == NpcName.charles)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(cPartyQuestTwo);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestTwoRepeat)
            {
                // The dolores NPC owns this step: finishing it on her moves the state to
                // cPartyQuestThree with a message through the cutscene.
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // Any NPC other than dolores just replays cPartyQuestTwoRepeat.
                InitiateConvo(cPartyQuestTwoRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestThree)
            {
                if (npcName == NpcName.charles)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(cPartyQuestThree);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestThreeRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(cPartyQuestThreeRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestComplete)
            {
                if (npcName == NpcName.charles)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(cPartyQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.cPartyQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(cPartyQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.jPartyQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(jPartyQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.jPartyQuestFound)
            {
                // Dolores owns jPartyQuestFound: finishing it on her moves the state to
                // jPartyQuestComplete and hands over an item through the cutscene.
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                // NextGameState has no case that sets jPartyQuestFound.
                InitiateConvo(jPartyQuestFound);
            }
            else if (gameState.missionState == GameState.MissionState.jPartyQuestComplete)
            {
                if (npcName == NpcName.junior)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(jPartyQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.jPartyQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(jPartyQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.dPartyQuest)
            {
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(dPartyQuest);
            }
            else if (gameState.missionState == GameState.MissionState.dPartyQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(dPartyQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.dPartyQuestComplete)
            {
                if (npcName == NpcName.dolores)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(dPartyQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.dPartyQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(dPartyQuestEnd);
            }
            else if (gameState.missionState == GameState.MissionState.allPartyQuestComplete)
            {
                // Margaret finishing allPartyQuestComplete moves the state to bPartyQuest.
                if (npcName == NpcName.margaret)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(allPartyQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.bPartyQuest)
            {
                if (npcName == NpcName.boss)
                {
                    CameraZoomIn(true);
                }
                else
                {
                    CameraZoomIn(false);
                }
                InitiateConvo(bPartyQuest);
            }
            else if (gameState.missionState == GameState.MissionState.bPartyQuestRepeat)
            {
                CameraZoomIn(false);
                InitiateConvo(bPartyQuestRepeat);
            }
            else if (gameState.missionState == GameState.MissionState.bPartyQuestComplete)
            {
                // bPartyQuestComplete gives no NPC a close-up.
                CameraZoomIn(false);
                InitiateConvo(bPartyQuestComplete);
            }
            else if (gameState.missionState == GameState.MissionState.bPartyQuestEnd)
            {
                CameraZoomIn(false);
                InitiateConvo(bPartyQuestEnd);
            } else
            {
                // A state with no branch closes the box at once and passes genericMsg to the
                // cutscene, leaving the camera, currentText and the state unchanged.
                EndDialogue();
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
    }

    // For conversations where dialogue varies between stages, handle them here
    private void InitiateConvo(string[] correspondingDialogue)
    {
        // Interact calls this with an array for the first line, and Update calls it with the same
        // array on each later click, while currentText walks it. With three lines, Interact shows
        // index 0 and sets currentText to 1, two clicks show 1 and 2, and the next click finds 3
        // equal to the length and ends the conversation.
        if(correspondingDialogue.Length == 0)
        {
            // An empty array ends at once with genericMsg, and NextGameState is not called, so a
            // state cannot advance through an NPC with no lines for it.
            EndDialogue();
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            return;
        }

        // End conversation
        if(currentText == correspondingDialogue.Length)
        {
            // Order on ending: close the box, restore the saved room, return control, then move
            // the state on. Any cutscene message or fade that NextGameState starts comes after the
            // game has continued.
            EndDialogue();
            camAnim.SetInteger("cameraNumber", previousRoom);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().ContinueGame();
            NextGameState();
            // Reset last, so the next conversation, in whatever state NextGameState left, starts
            // from index 0.
            currentText = 0;
        } else
        {
            // The index is checked only against the length of the array passed now, so every click
            // in one conversation has to pass the array it started with.
            npcText.text = correspondingDialogue[currentText];
            currentText++;
        }
    }

    // Check the new game state depending on the NPC interacted
    // (include edge cases where it isn't just a one time interaction with an NPC)
    private void NextGameState()
    {
        // If game state is intro and npc is margaret, mission state is margaret's intro
        if(gameState.missionState == GameState.MissionState.mIntro && npcName == NpcName.margaret)
        {
            // Each case pairs a state with the NPC who owns that step; any other NPC finishing the
            // same lines leaves the state alone and can replay them. The chain is if/else, so at
            // most one case runs per conversation.
            gameState.missionState = GameState.MissionState.mIntroRepeat;
        }
        else if(gameState.missionState == GameState.MissionState.mQuest && npcName == NpcName.margaret)
        {
            gameState.missionState = GameState.MissionState.mQuestRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.mQuestComplete && npcName == NpcName.margaret)
        {
            gameState.missionState = GameState.MissionState.mQuestEnd;
            // Both DoorRO and ElevatorDoor1 are found by name and must exist in the scene.
            GameObject.Find("DoorRO").GetComponent<Door>().isLocked = false;
            GameObject.Find("ElevatorDoor1").GetComponent<Elevator>().isLocked = false;
            // Starts the color transition, passing this component to it.
            FadeWhite();
        }
        else if (gameState.missionState == GameState.MissionState.mQuestEnd && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jIntro;
            // Plays the escape animation on this NPC, which in this case is junior.
            RunAway();
        }
        else if (gameState.missionState == GameState.MissionState.jIntro && npcName == NpcName.margaret)
        {
            gameState.missionState = GameState.MissionState.cIntro;
        }
        else if (gameState.missionState == GameState.MissionState.cIntro && npcName == NpcName.charles)
        {
            gameState.missionState = GameState.MissionState.cQuest;
            // Two calls in a row to the same Interacting component: first the message with mode 0,
            // then a second call with mode 2.
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Charles handed you an important looking thumbdrive...", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "2", 2);
        }
        else if (gameState.missionState == GameState.MissionState.cQuestComplete && npcName == NpcName.charles)
        {
            gameState.missionState = GameState.MissionState.cQuestEnd;
            // DoorOS is unlocked only in this case.
            GameObject.Find("DoorOS").GetComponent<Door>().isLocked = false;
            FadeWhite();
        }
        else if (gameState.missionState == GameState.MissionState.jQuest && npcName == NpcName.junior)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Junior passed you a suspicious looking letter...", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "4", 2);
            gameState.missionState = GameState.MissionState.jQuestRepeat;
            // DoorRO was already unlocked in the mQuestComplete case; setting the flag again
            // changes nothing more.
            GameObject.Find("DoorRO").GetComponent<Door>().isLocked = false;
        }
        else if (gameState.missionState == GameState.MissionState.dIntro && npcName == NpcName.dolores)
        {
            gameState.missionState = GameState.MissionState.jQuestTwo;
            // Moves the object tagged Junior to a fixed scene position.
            GameObject.FindWithTag("Junior").transform.position = new Vector3(1.84f, 22.46f, 0);
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwo && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jQuestTwoRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwoGreen || gameState.missionState == GameState.MissionState.jQuestTwoBlue || gameState.missionState == GameState.MissionState.jQuestTwoPurple || gameState.missionState == GameState.MissionState.jQuestTwoRed)
        {
            // Only dolores changes a wrong-element state, to jQuestFail.
            if (npcName == NpcName.dolores)
            {
                gameState.missionState = GameState.MissionState.jQuestFail;  
            }
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwoPink && npcName == NpcName.dolores)
        {
            gameState.missionState = GameState.MissionState.jQuestComplete;
            // The color fade here follows the right element being brought to dolores.
            FadeWhite();
        }
        else if (gameState.missionState == GameState.MissionState.jQuestFail && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jQuestTryAgain;
        }
        else if (gameState.missionState == GameState.MissionState.jQuestComplete && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jQuestEnd;
            // Junior finishing jQuestComplete moves the state to jQuestEnd and starts a second
            // color fade.
            FadeWhite();
        }
        else if (gameState.missionState == GameState.MissionState.bIntro && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.bQuest;
        }
        else if (gameState.missionState == GameState.MissionState.bQuest && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.bQuestRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.bQuestOngoing && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.bQuestTwo;
            // The fade starts and AppleTossed is moved in the same frame.
            FadeWhite();
            // Make Apple appear
            GameObject.Find("AppleTossed").transform.position = new Vector3(39.085f, 8.391f, 0);
        }
        else if (gameState.missionState == GameState.MissionState.bQuestTwo && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.bQuestTwoRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.bQuestComplete && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.mDocuments;
            // Message first, then the mode 2 call, the same two-call pattern as the earlier item
            // handovers.
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The Boss handed you documents for Margaret... Better handle them with care!", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "19", 2);
            // Set charles/junior/dolores in busy version
            GameObject charles = GameObject.FindWithTag("Charles");
            // The tagged coworker objects are hidden and made unclickable by disabling both their
            // renderer and their collider; with the collider off, OnMouseDown cannot reach them.
            charles.GetComponent<SpriteRenderer>().enabled = false;
            charles.GetComponent<BoxCollider2D>().enabled = false;

            GameObject junior = GameObject.FindWithTag("Junior");
            junior.GetComponent<SpriteRenderer>().enabled = false;
            junior.GetComponent<BoxCollider2D>().enabled = false;

            GameObject dolores = GameObject.FindWithTag("Dolores");
            dolores.GetComponent<SpriteRenderer>().enabled = false;
            dolores.GetComponent<BoxCollider2D>().enabled = false;

            // The busy copies are found by name, not by tag, and get the same two components
            // turned on.
            GameObject charlesBusy = GameObject.Find("CharlesBusy");
            charlesBusy.GetComponent<SpriteRenderer>().enabled = true;
            charlesBusy.GetComponent<BoxCollider2D>().enabled = true;

            GameObject juniorBusy = GameObject.Find("JuniorBusy");
            juniorBusy.GetComponent<SpriteRenderer>().enabled = true;
            juniorBusy.GetComponent<BoxCollider2D>().enabled = true;

            GameObject doloresBusy = GameObject.Find("DoloresBusy");
            doloresBusy.GetComponent<SpriteRenderer>().enabled = true;
            doloresBusy.GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (gameState.missionState == GameState.MissionState.mDocuments && npcName == NpcName.margaret)
        {
            // The margaret NPC finishing mDocuments ends up in dayTwoComplete, which has no
            // further case.
            gameState.missionState = GameState.MissionState.dayTwoComplete;
        }
        else if (gameState.missionState == GameState.MissionState.mPartyIntro && npcName == NpcName.margaret)
        {
            gameState.missionState = GameState.MissionState.mPartyIntroRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuest && npcName == NpcName.charles)
        {
            // Charles finishing cPartyQuest moves the state to cPartyQuestRepeat.
            gameState.missionState = GameState.MissionState.cPartyQuestRepeat;
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Charles handed you a balloon pump.", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "17", 2);
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestTwo && npcName == NpcName.charles)
        {
            gameState.missionState = GameState.MissionState.cPartyQuestTwoRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestTwoRepeat && npcName == NpcName.dolores)
        {
            // Dolores finishing cPartyQuestTwoRepeat moves the state to cPartyQuestThree.
            gameState.missionState = GameState.MissionState.cPartyQuestThree;
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Dolores gave you a... letter.", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "13", 2);
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestThree && npcName == NpcName.charles)
        {
            gameState.missionState = GameState.MissionState.cPartyQuestThreeRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestComplete && npcName == NpcName.charles)
        {
            gameState.missionState = GameState.MissionState.cPartyQuestEnd;
            // PartyQuestComplete takes a lowercase name here, while TeleportNpc below gets a
            // capitalised one; the two strings go to different components.
            GameObject.Find("PartyManager").GetComponent<PartyQuest>().PartyQuestComplete("charles");
            // Teleport to back office
            GameObject npcTeleport = GameObject.Find("NpcTeleport");
            npcTeleport.GetComponent<TeleportNpc>().npcName = "Charles";
            // The name is set on TeleportNpc before the isTeleporting bool, so it is already in
            // place when the animator reacts.
            npcTeleport.GetComponent<Animator>().SetBool("isTeleporting", true);
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuest && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jPartyQuestRepeat;
            // Hide busy Dolores, then show her in the back office
            GameObject doloresBusy = GameObject.FindWithTag("Dolores");
            // The object tagged Dolores is moved, then hidden and made unclickable.
            doloresBusy.transform.position = new Vector3(3.8f, 36.5f, 0);
            doloresBusy.GetComponent<SpriteRenderer>().enabled = false;
            doloresBusy.GetComponent<BoxCollider2D>().enabled = false;

            GameObject.Find("mgDolores1").GetComponent<SpriteRenderer>().enabled = true;
            // mgDolores1 is found by name twice, once for each component it turns on.
            GameObject.Find("mgDolores1").GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestFound && npcName == NpcName.dolores)
        {
            gameState.missionState = GameState.MissionState.jPartyQuestComplete;
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Dolores gave you a bouquet of flowers.", 0);
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "16", 2);
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestComplete && npcName == NpcName.junior)
        {
            gameState.missionState = GameState.MissionState.jPartyQuestEnd;
            // Moves the tagged Dolores object to another fixed position before junior's quest is
            // recorded and his teleport starts.
            GameObject.FindWithTag("Dolores").transform.position = new Vector3(21.57f, 22.42f, 0);
            GameObject.Find("PartyManager").GetComponent<PartyQuest>().PartyQuestComplete("junior");
            // Teleport to front of room
            GameObject npcTeleport = GameObject.Find("NpcTeleport");
            npcTeleport.GetComponent<TeleportNpc>().npcName = "Junior";
            npcTeleport.GetComponent<Animator>().SetBool("isTeleporting", true);
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuest && npcName == NpcName.dolores)
        {
            gameState.missionState = GameState.MissionState.dPartyQuestRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuestComplete && npcName == NpcName.dolores)
        {
            gameState.missionState = GameState.MissionState.dPartyQuestEnd;
            // Records dolores's quest and starts her teleport in the same way.
            GameObject.Find("PartyManager").GetComponent<PartyQuest>().PartyQuestComplete("dolores");
            // Teleport to back office (near Boss)
            GameObject npcTeleport = GameObject.Find("NpcTeleport");
            npcTeleport.GetComponent<TeleportNpc>().npcName = "Dolores";
            npcTeleport.GetComponent<Animator>().SetBool("isTeleporting", true);
        }
        else if (gameState.missionState == GameState.MissionState.allPartyQuestComplete && npcName == NpcName.margaret)
        {
            gameState.missionState = GameState.MissionState.bPartyQuest;
            // Teleport Boss to his office
            GameObject npcTeleport = GameObject.Find("NpcTeleport");
            // Same teleport start as the party quest endings, with the name set before the
            // animator bool.
            npcTeleport.GetComponent<TeleportNpc>().npcName = "Margaret";
            npcTeleport.GetComponent<Animator>().SetBool("isTeleporting", true);
            
            // Moves Dolores's Busy spot to Party Stage 1 so she'll be seen during the PhonographQuest
            GameObject dolores = GameObject.FindWithTag("Dolores");
            dolores.transform.position = new Vector3(4.53f, 25.17f, 0);
            // Rotates the object about z by 33.33 degrees and sets its sortingOrder to 43, so it
            // draws above sprites with a lower order in the same sorting layer.
            dolores.transform.rotation = Quaternion.Euler(0, 0, 33.33f);
            dolores.GetComponent<SpriteRenderer>().sortingOrder = 43;
        }
        else if (gameState.missionState == GameState.MissionState.bPartyQuest && npcName == NpcName.boss)
        {
            // The boss finishing bPartyQuest moves the state to bPartyQuestRepeat, which has no
            // case of its own.
            gameState.missionState = GameState.MissionState.bPartyQuestRepeat;
        }
        else if (gameState.missionState == GameState.MissionState.bPartyQuestComplete && npcName == NpcName.boss)
        {
            gameState.missionState = GameState.MissionState.bPartyQuestEnd;
        }
        else if (gameState.missionState == GameState.MissionState.bPartyQuestEnd)
        {
            // In bPartyQuestEnd the state stays put. Finishing a conversation sets this NPC's
            // interact flag on CurtainCall instead, and the boss sets none.
            if (npcName == NpcName.margaret)
            {
                GameObject.Find("PublicAnnouncer2").GetComponent<CurtainCall>().interactMargaret = true;
            } else if (npcName == NpcName.charles)
            {
                GameObject.Find("PublicAnnouncer2").GetComponent<CurtainCall>().interactCharles = true;
            }
            else if (npcName == NpcName.junior)
            {
                GameObject.Find("PublicAnnouncer2").GetComponent<CurtainCall>().interactJunior = true;
            }
            else if (npcName == NpcName.dolores)
            {
                GameObject.Find("PublicAnnouncer2").GetComponent<CurtainCall>().interactDolores = true;
            }
        }
    }

    // End conversation
    private void EndDialogue()
    {
        // Clearing isTalking stops Update from advancing. Neither currentText nor the camera is
        // touched here; InitiateConvo handles both itself.
        isTalking = false;
        // Size 0 closes the box.
        OpenDialogueBox(0);
    }

    // Textbox stuff
    private void SetTextboxPosition()
    {
        // If the NPC is Margaret...
        if (npcName == NpcName.margaret)
        {
            // Interact sets DialogueFollow.npcNumber before opening the box. The values follow the
            // enum order, from margaret 0 to boss 4; an enum value without a case leaves the
            // previous number in place.
            npcTextboxAnim.gameObject.GetComponent<DialogueFollow>().npcNumber = 0;
        }
        else if (npcName == NpcName.junior)
        {
            npcTextboxAnim.gameObject.GetComponent<DialogueFollow>().npcNumber = 1;
        }
        else if (npcName == NpcName.charles)
        {
            npcTextboxAnim.gameObject.GetComponent<DialogueFollow>().npcNumber = 2;
        }
        else if (npcName == NpcName.dolores)
        {
            npcTextboxAnim.gameObject.GetComponent<DialogueFollow>().npcNumber = 3;
        }
        else if (npcName == NpcName.boss)
        {
            npcTextboxAnim.gameObject.GetComponent<DialogueFollow>().npcNumber = 4;
        }
    }

    private void CameraZoomIn(bool zoom)
    {
        // Both paths read cameraNumber into previousRoom before changing anything, so the value
        // restored at the end is the room, not the zoom value.
        if(zoom)
        {
            // Points the zoom virtual camera, found by name, at this NPC.
            GameObject.Find("CM vcamZoom").GetComponent<CinemachineVirtualCamera>().Follow = gameObject.transform;
            previousRoom = camAnim.GetInteger("cameraNumber");
            // The camera animator holds this value during the close-up, and InitiateConvo writes
            // previousRoom back when the lines run out.
            camAnim.SetInteger("cameraNumber", 100);
            OpenDialogueBox(2);
        } else
        {
            previousRoom = camAnim.GetInteger("cameraNumber");
            // Without a zoom, the camera animator is left as it was and only the small box opens.
            OpenDialogueBox(1);
        }
        
    }
    /// <summary>
    /// Drives the textbox animator through its isDialogue integer; 0, which EndDialogue passes,
    /// closes the box.
    /// </summary>
    private void OpenDialogueBox(int size)
    {
        // 2 is equal to localDialogue
        // 1 is a small dialogue box
        npcTextboxAnim.SetInteger("isDialogue", size);
    }

    private void FadeWhite()
    {
        // The reference is set before activation, so it is already in place when activation runs
        // the object's Awake or OnEnable.
        colorTrans.npcInteract = this;
        // Activating an object that is already active does not run OnEnable again.
        colorTrans.gameObject.SetActive(true);
    }

    // Trigger once the player gets certain story events
    public void AddEnvironmentColor()
    {
        // An empty objectToChange does nothing. Each object gets a new HoverIndicator whose
        // cursors are copied from the one on LevelManager, then its sprite is swapped and it is
        // marked interactable. Every call adds another HoverIndicator to each object.
        for (int r = 0; r < objectToChange.Length; r++)
        {
            HoverIndicator hi = objectToChange[r].AddComponent<HoverIndicator>();
            // Looked up once per object inside the loop; the result is the same each time.
            HoverIndicator hiSibling = GameObject.FindWithTag("LevelManager").GetComponent<HoverIndicator>();
            hi.defaultCursor = hiSibling.defaultCursor;
            hi.hoverCursor = hiSibling.hoverCursor;
            SpriteRenderer sprite = objectToChange[r].GetComponent<SpriteRenderer>();
            InteractableObject io = objectToChange[r].GetComponent<InteractableObject>();
            // The sprite becomes the InteractableObject's toChange sprite, and isInteractable is
            // turned on.
            sprite.sprite = io.toChange;
            io.isInteractable = true;
        }
    }

    /// <summary>
    /// Sets the same animator bool that Start sets for NPCs that begin colored. isColored itself is
    /// not changed, so the talk sound in Interact stays off for an NPC colored this way.
    /// </summary>
    public void AddSelfColor()
    {
        npcAnim.SetBool("isColor", true);
    }

    // Timer that's used to control when the player is reading the dialogue/moving onto the next set of text
    private float textTimer = 0.5f;
    /// <summary>
    /// textTimer starts at 0.5 seconds and goes back to 0.5 after each handled click. So the first
    /// advance of a conversation, and every one after it, needs at least half a second since the
    /// last.
    /// </summary>
    private void Update()
    {
        // The player is talking
        if(isTalking == true)
        {
            // Timer that controls how long a character talks before moving onto the next set of dialogue
            textTimer -= Time.deltaTime;

            // Once you talk
            if (textTimer <= 0.0f)
            {
                // Clamped at zero so the timer does not keep going negative while it waits; any
                // click after that advances at once.
                textTimer = 0.0f;
                // Can skip dialogue ahead, moves text position, once you hit the timer
                if (Input.GetMouseButtonDown(0))
                {
                    // The array is picked from missionState, and between the party quests from the
                    // NPC as Interact picks it. A state set by Interact (as for cPartyQuest) decides
                    // which lines the following clicks show.
                    if(gameState.missionState == GameState.MissionState.mIntro)
                    {
                        // dialogue that's being used based on character
                        InitiateConvo(mIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.mIntroRepeat)
                    {
                        InitiateConvo(mIntroRepeat);
                    } 
                    else if (gameState.missionState == GameState.MissionState.mQuest)
                    {
                        InitiateConvo(mQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.mQuestRepeat)
                    {
                        InitiateConvo(mQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.mQuestComplete)
                    {
                        InitiateConvo(mQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.mQuestEnd)
                    {
                        InitiateConvo(mQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.jIntro)
                    {
                        InitiateConvo(jIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.cIntro)
                    {
                        InitiateConvo(cIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.cQuest)
                    {
                        InitiateConvo(cQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.cQuestComplete)
                    {
                        InitiateConvo(cQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.cQuestEnd)
                    {
                        InitiateConvo(cQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.mopPickedUp)
                    {
                        InitiateConvo(mopPickedUp);
                    }
                    else if (gameState.missionState == GameState.MissionState.puddleComplete)
                    {
                        InitiateConvo(puddleComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuest)
                    {
                        InitiateConvo(jQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestRepeat)
                    {
                        InitiateConvo(jQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.dIntro)
                    {
                        InitiateConvo(dIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestTwo)
                    {
                        InitiateConvo(jQuestTwo);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestTwoRepeat)
                    {
                        InitiateConvo(jQuestTwoRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestTwoGreen || gameState.missionState == GameState.MissionState.jQuestTwoBlue || gameState.missionState == GameState.MissionState.jQuestTwoPurple || gameState.missionState == GameState.MissionState.jQuestTwoRed)
                    {
                        // The four wrong colors share jQuestTwoWrong here too, in the same
                        // grouping as Interact.
                        InitiateConvo(jQuestTwoWrong);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestTwoPink)
                    {
                        InitiateConvo(jQuestTwoRight);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestFail)
                    {
                        InitiateConvo(jQuestFail);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestTryAgain)
                    {
                        InitiateConvo(jQuestTryAgain);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestComplete)
                    {
                        InitiateConvo(jQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.jQuestEnd)
                    {
                        InitiateConvo(jQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.bIntro)
                    {
                        InitiateConvo(bIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuest)
                    {
                        InitiateConvo(bQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuestRepeat)
                    {
                        InitiateConvo(bQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuestOngoing)
                    {
                        InitiateConvo(bQuestOngoing);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuestTwo)
                    {
                        InitiateConvo(bQuestTwo);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuestTwoRepeat)
                    {
                        InitiateConvo(bQuestTwoRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.bQuestComplete)
                    {
                        InitiateConvo(bQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.mDocuments)
                    {
                        InitiateConvo(mDocuments);
                    }
                    else if (gameState.missionState == GameState.MissionState.dayTwoComplete)
                    {
                        InitiateConvo(dayTwoComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.mPartyIntro)
                    {
                        InitiateConvo(mPartyIntro);
                    }
                    else if (gameState.missionState == GameState.MissionState.mPartyIntroRepeat || gameState.missionState == GameState.MissionState.cPartyQuestEnd || gameState.missionState == GameState.MissionState.jPartyQuestEnd || gameState.missionState == GameState.MissionState.dPartyQuestEnd)
                    {
                        // As in Interact: a coworker here has finished their party quest and goes on
                        // in its end lines; Margaret and the Boss in mPartyIntroRepeat.
                        if (npcName == NpcName.charles)
                        {
                            InitiateConvo(cPartyQuestEnd);
                        }
                        else if (npcName == NpcName.junior)
                        {
                            InitiateConvo(jPartyQuestEnd);
                        }
                        else if (npcName == NpcName.dolores)
                        {
                            InitiateConvo(dPartyQuestEnd);
                        }
                        else
                        {
                            InitiateConvo(mPartyIntroRepeat);
                        }
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuest)
                    {
                        InitiateConvo(cPartyQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestRepeat)
                    {
                        InitiateConvo(cPartyQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestTwo)
                    {
                        InitiateConvo(cPartyQuestTwo);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestTwoRepeat)
                    {
                        InitiateConvo(cPartyQuestTwoRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestThree)
                    {
                        InitiateConvo(cPartyQuestThree);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestThreeRepeat)
                    {
                        InitiateConvo(cPartyQuestThreeRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestComplete)
                    {
                        InitiateConvo(cPartyQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.cPartyQuestEnd)
                    {
                        InitiateConvo(cPartyQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.jPartyQuest)
                    {
                        InitiateConvo(jPartyQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.jPartyQuestRepeat)
                    {
                        InitiateConvo(jPartyQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.jPartyQuestFound)
                    {
                        InitiateConvo(jPartyQuestFound);
                    }
                    else if (gameState.missionState == GameState.MissionState.jPartyQuestComplete)
                    {
                        InitiateConvo(jPartyQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.jPartyQuestEnd)
                    {
                        InitiateConvo(jPartyQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.dPartyQuest)
                    {
                        InitiateConvo(dPartyQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.dPartyQuestRepeat)
                    {
                        InitiateConvo(dPartyQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.dPartyQuestComplete)
                    {
                        InitiateConvo(dPartyQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.dPartyQuestEnd)
                    {
                        InitiateConvo(dPartyQuestEnd);
                    }
                    else if (gameState.missionState == GameState.MissionState.allPartyQuestComplete)
                    {
                        InitiateConvo(allPartyQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.bPartyQuest)
                    {
                        InitiateConvo(bPartyQuest);
                    }
                    else if (gameState.missionState == GameState.MissionState.bPartyQuestRepeat)
                    {
                        InitiateConvo(bPartyQuestRepeat);
                    }
                    else if (gameState.missionState == GameState.MissionState.bPartyQuestComplete)
                    {
                        InitiateConvo(bPartyQuestComplete);
                    }
                    else if (gameState.missionState == GameState.MissionState.bPartyQuestEnd)
                    {
                        InitiateConvo(bPartyQuestEnd);
                    }
                    // Reset after every click once the timer has run out, even when the click
                    // ended the conversation or matched no branch, so the next conversation also
                    // waits half a second.
                    textTimer = 0.5f;
                }
            }
        }
    }

    private void RunAway()
    {
        // Sets isEscaping on this NPC's Animator, the same component npcAnim holds. NextGameState
        // calls this when the junior NPC finishes mQuestEnd.
        GetComponent<Animator>().SetBool("isEscaping", true);
    }

    private void DestroySelf()
    {
        // Removes this NPC's whole GameObject, this component with it, once the current frame's
        // update loop is done.
        Destroy(gameObject);
    }
}
