/*
 * Shows one line of the finale's dialogue per step. Finale calls UpdateNextCutscene on the
 * instance for the character who speaks, and that call pauses Finale for maxDelay. The instance
 * closes the shared speech box and, 0.15 seconds later, reopens it with the text chosen by
 * Finale.cutsceneProgress. The box and text are single scene objects found by name, so every
 * instance writes to the same bubble. Only the isAngry and isPop animator flags act on the calling
 * instance's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalCutscene : MonoBehaviour
{
    /// <summary>
    /// Shared progress holder. This class reads cutsceneProgress and sets isInteracting and
    /// delayTimer so that Finale's Update waits before the next step.
    /// </summary>
    private Finale finale;
    public Sprite npcBoxBubble;
    public Sprite generalBoxBubble;

    /// <summary>
    /// Both fields are looked up by object name in Start. If either object is missing, SayStuff and
    /// OpenCloseDialogueBox do nothing, but UpdateNextCutscene still pauses Finale.
    /// </summary>
    private Animator dialogueBox;
    private Text dialogueText;

    private void Start()
    {
        finale = GameObject.FindWithTag("LevelManager").GetComponent<Finale>();
        dialogueBox = GameObject.Find("NpcTextbox").GetComponent<Animator>();
        dialogueText = GameObject.Find("NpcText").GetComponent<Text>();
    }

    /// <summary>
    /// The box closes first. SayStuff runs after 0.15 seconds and reopens the box with the new
    /// line. Finale then waits a full maxDelay (3 seconds after its Start) before the next step.
    /// For example, a call at step 5 shows the step 5 line at 0.15 seconds, and Finale moves to
    /// step 6 about 3 seconds later.
    /// </summary>
    public void UpdateNextCutscene()
    {
        OpenCloseDialogueBox(0, 5);//Closes the dialogue box since nobody is talking
        Invoke("SayStuff", 0.15f);//Will remove textbubble after delay
        finale.isInteracting = true;//Disables user input
        finale.delayTimer = finale.maxDelay;//Forces the finale instance to wait time
    }

    /// <summary>
    /// Reads cutsceneProgress when the Invoke fires, not when UpdateNextCutscene was called. Values
    /// outside 0 to 32 match no branch, so the box stays closed from the earlier call.
    /// </summary>
    public void SayStuff()
    {
        if (dialogueText != null && dialogueBox != null)
        {
            if(finale.cutsceneProgress == 0)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Hey! Who turned off the lights?!";
            }else if (finale.cutsceneProgress == 1)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "I will find out whoever's responsible for this!";
            }else if (finale.cutsceneProgress == 2)
            {
                // This step uses isDialogue 2 instead of 1. npc 5 selects the general bubble and
                // makes the box follow npcBoxes[0].
                OpenCloseDialogueBox(2, 5);
                dialogueText.text = "SURPRISE!";
            }
            else if (finale.cutsceneProgress == 3)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "...";
            }
            else if (finale.cutsceneProgress == 4)
            {
                // isAngry and isPop act on this instance's animator, so they only show on the
                // character whose instance Finale called for this step.
                gameObject.GetComponent<Animator>().SetBool("isAngry", true);
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "WHAT IS EVERYONE FOOLING AROUND FOR?!";
            }
            else if (finale.cutsceneProgress == 5)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Margaret! Get back to work!";
            }
            else if (finale.cutsceneProgress == 6)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Junior! Stop trembling for once!";
            }
            else if (finale.cutsceneProgress == 7)
            {
                gameObject.GetComponent<Animator>().SetBool("isAngry", false);
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Charles... You're cool!";
            }
            else if (finale.cutsceneProgress == 8)
            {
                gameObject.GetComponent<Animator>().SetBool("isAngry", true);
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Newcomer! It's only been your third day and you're slacking off?!";
            }
            else if (finale.cutsceneProgress == 9)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "I should have your job for thi-";
            }
            else if (finale.cutsceneProgress == 10)
            {
                gameObject.GetComponent<Animator>().SetBool("isAngry", false);
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Wait... is that a pie?";
            }
            else if (finale.cutsceneProgress == 11)
            {
                // npc values other than 5 are used directly as the DialogueFollow index. Here the
                // box follows npcBoxes[3].
                OpenCloseDialogueBox(1, 3);
                dialogueText.text = "Surprise, Boss! Teehee!";
                gameObject.GetComponent<Animator>().SetBool("isPop", true);
            }
            else if (finale.cutsceneProgress == 12)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Dolores? Why are you still here? I fired you!!";
            }
            else if (finale.cutsceneProgress == 13)
            {
                OpenCloseDialogueBox(1, 3);
                dialogueText.text = "Why, it's your birthday, boss!";
            }
            else if (finale.cutsceneProgress == 14)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "B-Birthday...? You all...";
            }
            else if (finale.cutsceneProgress == 15)
            {
                OpenCloseDialogueBox(1, 0);
                dialogueText.text = "You thought we wouldn't know, boss?";
            }
            else if (finale.cutsceneProgress == 16)
            {
                OpenCloseDialogueBox(1, 2);
                dialogueText.text = "We've spent the entire day preparing this for you.";
            }
            else if (finale.cutsceneProgress == 17)
            {
                OpenCloseDialogueBox(1, 1);
                dialogueText.text = "Everyone did a g-good job!";
            }
            else if (finale.cutsceneProgress == 18)
            {
                OpenCloseDialogueBox(1, 1);
                dialogueText.text = "B-But most of all... Billy has been a tremendous help to our office!";
            }
            else if (finale.cutsceneProgress == 19)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "You did this, newcomer- I mean Billy?";
            }
            else if (finale.cutsceneProgress == 20)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "In all my years... I have never gotten a party like this for me before.";
            }
            else if (finale.cutsceneProgress == 21)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "You've brightened up our office a lot since you got here... Haven't you?";
            }
            else if (finale.cutsceneProgress == 22)
            {
                // A silent step: the box stays closed after the reopen delay, and the previous
                // text is left in place.
                OpenCloseDialogueBox(0, 0);
            }
            else if (finale.cutsceneProgress == 23)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "I guess it's time that I rethink how things should be done around here.";
            }
            else if (finale.cutsceneProgress == 24)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Sorry for my behavior lately, everyone.";
            }
            else if (finale.cutsceneProgress == 25)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "But for now, let's gather around and enjoy this delicious looking pie!";
            }
            else if (finale.cutsceneProgress == 26)
            {
                OpenCloseDialogueBox(0, 0);
            }
            else if (finale.cutsceneProgress == 27)
            {
                OpenCloseDialogueBox(1, 4);
                dialogueText.text = "Did you bake this, Dolores? If so, you're back on board!";
            }
            else if (finale.cutsceneProgress == 28)
            {
                OpenCloseDialogueBox(1, 3);
                dialogueText.text = "Yep! It's me granny's secret recipe! Teehee!";
            }
            else if (finale.cutsceneProgress == 29)
            {
                OpenCloseDialogueBox(1, 1);
                dialogueText.text = "W-Well... She must be an excellent cook!";
            }
            else if (finale.cutsceneProgress == 30)
            {
                OpenCloseDialogueBox(1, 2);
                dialogueText.text = "Woah, Junior! I've never seen you so pumped up before!";
            }
            else if (finale.cutsceneProgress == 31)
            {
                OpenCloseDialogueBox(1, 1);
                dialogueText.text = "Don't just stand there, Billy! Have some pie before it's all gone!";
            }
            else if (finale.cutsceneProgress == 32)
            {
                OpenCloseDialogueBox(0, 0);
            }
        }
    }

    /// <summary>
    /// isTalking becomes the animator's isDialogue integer. When it is 0, only the animator
    /// changes, and the bubble sprite and follow target stay as they were.
    /// </summary>
    public void OpenCloseDialogueBox(int isTalking, int npc)//Opens and closes the dialogue box 
    {
        if(dialogueBox != null)
        {
            dialogueBox.SetInteger("isDialogue", isTalking);//Determines if it should open or close
            if (isTalking != 0)//Determines which npc its for and deciding how it appears
            {
                // 5 acts as a sentinel for the general bubble, not as an index. Any other value
                // must be a valid index into the DialogueFollow's npcBoxes array.
                if (npc != 5)
                {
                    dialogueBox.gameObject.GetComponent<Image>().sprite = npcBoxBubble;
                    dialogueBox.gameObject.GetComponent<DialogueFollow>().npcNumber = npc;
                }
                else
                {
                    dialogueBox.gameObject.GetComponent<Image>().sprite = generalBoxBubble;
                    dialogueBox.gameObject.GetComponent<DialogueFollow>().npcNumber = 0;
                }
            }
        }
    }
}
