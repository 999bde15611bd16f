/*
 * Runs click interactions with scene objects as a state machine over the shared
 * GameState.missionState. A click first passes the gate in OnMouseDown. Interact then picks a
 * branch by keyItem and, inside it, by the current mission state. A matching state shows a
 * narration, often with an item pop-up, through the LevelManager's Interacting component; it also
 * advances missionState and may destroy or change other scene objects. Non-matching states fall
 * back to genericMsg. Start must run before any click, because Interact reads the cached
 * GameState, and several other scene objects are found by name only at click time.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{

    /// <summary>
    /// Checked on every click; when false the object ignores clicks entirely, so not even the
    /// genericMsg fallback is shown.
    /// </summary>
    public bool isInteractable;
    /// <summary>
    /// Text shown whenever this object's keyItem branch has no state-specific response; the balloon
    /// branch overwrites it at runtime.
    /// </summary>
    public string genericMsg;
    public Sprite toChange;
    /// <summary>
    /// Every value here, none included, has a branch in Interact; dayOne and dayTwo share one
    /// branch.
    /// </summary>
    public enum KeyItem {none,bin,printer,mop,puddle,dayOne,greenFlower,blueFlower,purpleFlower,pinkFlower,redFlower,tree,balloon, shredder, vendingMachine, powerBox, eatenApple,dayTwo};
    public KeyItem keyItem;
    /// <summary>
    /// Cached in Start from the object tagged LevelManager and both read and written by Interact;
    /// other interactable objects look it up the same way, which is how progress at one object
    /// unlocks another object's branch.
    /// </summary>
    GameState gameState;

    void Start()
    {
        // Precondition: an active object tagged LevelManager carrying GameState must exist when
        // Start runs.
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
    }

    void OnMouseDown()
    {
        // Unity calls OnMouseDown for a click on this object's collider; the isInteracting check
        // stops a click during an open narration, item pop-up or pause menu from starting a second
        // interaction on top of it.
        if (isInteractable && GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting==false)
        {
            Interact();
        }
    }

    void Interact()
    {
        // Plain scenery: always shows genericMsg as a narration and never changes the mission
        // state.
        if (keyItem == KeyItem.none)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
        }
        else if (keyItem == KeyItem.bin)
        {
            // Before the quest the bin only hints. During mQuest or mQuestRepeat it gives item 1,
            // the cardkey sprite in Interacting, and sets mQuestComplete. Any later click then
            // falls through to genericMsg.
            if ((gameState.missionState == GameState.MissionState.mIntro) ||
                (gameState.missionState == GameState.MissionState.mIntroRepeat))
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "There is something shiny in the bin...", 0);
            }
            else if ((gameState.missionState == GameState.MissionState.mQuest) ||
                     (gameState.missionState == GameState.MissionState.mQuestRepeat))
            {
                // The narration and the item pop-up open together; each call sets a 0.5 s delay,
                // and one later click in Interacting.Update closes both at once.
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You found an access card in the bin.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "1", 2);
                gameState.missionState = GameState.MissionState.mQuestComplete;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }

        }
        else if (keyItem == KeyItem.printer)
        {
            // Only cQuest gives item 12 (coloredDocuments) and moves on to cQuestComplete; every
            // other state, including after completion, shows genericMsg.
            if (gameState.missionState == GameState.MissionState.cQuest)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The documents came out perfect!", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "12", 2);
                gameState.missionState = GameState.MissionState.cQuestComplete;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.mop)
        {
            // The mop can be taken only in cQuestEnd; in any other state it just shows genericMsg.
            if (gameState.missionState == GameState.MissionState.cQuestEnd)
            {

                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "This mop seems perfect for cleaning up the puddle!", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "3", 2);
                // Destroy is deferred to the end of the frame, so the state assignment below still
                // runs; afterwards the mop is gone and cannot be clicked again.
                Destroy(gameObject);
                gameState.missionState = GameState.MissionState.mopPickedUp;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.puddle)
        {
            // Requires mopPickedUp, so the mop has to be taken first. The objects named Puddle and
            // BrokenMug are then removed and the state becomes puddleComplete, with a narration
            // but no item pop-up.
            if (gameState.missionState == GameState.MissionState.mopPickedUp)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The puddle has been cleaned up. Time to get back to work!", 0);
                Destroy(GameObject.Find("Puddle"));
                Destroy(GameObject.Find("BrokenMug"));
                gameState.missionState = GameState.MissionState.puddleComplete;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if ((keyItem == KeyItem.dayOne)||(keyItem == KeyItem.dayTwo))
        {
            // Either day key ends the day from either puddleComplete or dayTwoComplete, since both
            // keys share this branch and both states are tested together; EndDay starts the fade
            // instead of a narration.
            if ((gameState.missionState == GameState.MissionState.puddleComplete)|| (gameState.missionState == GameState.MissionState.dayTwoComplete))
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().EndDay();
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.pinkFlower)
        {
            // The first pick, from jQuestTwoRepeat or jQuestTryAgain, sets jQuestTwoPink and shows
            // item 8 (dFlower).
            if ((gameState.missionState == GameState.MissionState.jQuestTwoRepeat)||
                (gameState.missionState ==GameState.MissionState.jQuestTryAgain))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoPink;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You picked a pink flower.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "8", 2);
            }
            else if ((gameState.missionState ==GameState.MissionState.jQuestTwoGreen)|| 
                     (gameState.missionState == GameState.MissionState.jQuestTwoBlue)||
                     (gameState.missionState == GameState.MissionState.jQuestTwoPurple) || 
                     (gameState.missionState == GameState.MissionState.jQuestTwoRed))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoPink;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You decided to pick a pink flower instead.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "8", 2);
            }
            else if (gameState.missionState ==GameState.MissionState.jQuestTwoPink)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One flower should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.greenFlower)
        {
            // Same three-way pattern as the pink flower, using jQuestTwoGreen and item 5
            // (mFlower).
            if ((gameState.missionState == GameState.MissionState.jQuestTwoRepeat)||
                (gameState.missionState == GameState.MissionState.jQuestTryAgain))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoGreen;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You picked a green flower.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "5", 2);
            }
            else if ((gameState.missionState == GameState.MissionState.jQuestTwoPink) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoBlue) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoPurple) || 
                     (gameState.missionState == GameState.MissionState.jQuestTwoRed))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoGreen;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You decided to pick a green flower instead.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "5", 2);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoGreen)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One flower should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.blueFlower)
        {
            // Same pattern again, using jQuestTwoBlue and item 6 (cFlower).
            if ((gameState.missionState == GameState.MissionState.jQuestTwoRepeat)||
                (gameState.missionState==GameState.MissionState.jQuestTryAgain))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoBlue;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You picked a blue flower.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "6", 2);
            }
            else if ((gameState.missionState == GameState.MissionState.jQuestTwoPink) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoGreen) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoPurple) || 
                     (gameState.missionState == GameState.MissionState.jQuestTwoRed))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoBlue;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You decided to pick a blue flower instead.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "6", 2);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoBlue)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One flower should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.purpleFlower)
        {
            // Same pattern again, using jQuestTwoPurple and item 7 (jFlower).
            if ((gameState.missionState == GameState.MissionState.jQuestTwoRepeat)||
                (gameState.missionState==GameState.MissionState.jQuestTryAgain))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoPurple;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You picked a purple flower.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "7", 2);
            }
            else if ((gameState.missionState == GameState.MissionState.jQuestTwoPink)||
                     (gameState.missionState == GameState.MissionState.jQuestTwoGreen)||
                     (gameState.missionState == GameState.MissionState.jQuestTwoBlue)|| 
                     (gameState.missionState == GameState.MissionState.jQuestTwoRed))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoPurple;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You decided to pick a purple flower instead.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "7", 2);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoPurple)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One flower should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.redFlower)
        {
            // Same pattern again, using jQuestTwoRed and item 9 (bFlower).
            if ((gameState.missionState == GameState.MissionState.jQuestTwoRepeat)||
                (gameState.missionState==GameState.MissionState.jQuestTryAgain))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoRed;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You picked a red flower.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "9", 2);
            }
            else if ((gameState.missionState == GameState.MissionState.jQuestTwoPink) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoGreen) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoBlue) ||
                     (gameState.missionState == GameState.MissionState.jQuestTwoPurple))
            {
                gameState.missionState = GameState.MissionState.jQuestTwoRed;
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You decided to pick a red flower instead.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "9", 2);
            }
            else if (gameState.missionState == GameState.MissionState.jQuestTwoRed)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One flower should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.tree)
        {
            // The tree serves two apple stages. From bQuestRepeat it gives item 10 (apple) and
            // moves to bQuestOngoing. From bQuestTwoRepeat it gives item 11 (redApple) and moves
            // to bQuestComplete.
            if (gameState.missionState == GameState.MissionState.bQuestRepeat)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You got a plain looking apple...", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "10", 2);
                gameState.missionState = GameState.MissionState.bQuestOngoing;
            }
            else if (gameState.missionState == GameState.MissionState.bQuestTwoRepeat)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You got a juicy looking apple.", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "11", 2);
                gameState.missionState = GameState.MissionState.bQuestComplete;
            }
            else if ((gameState.missionState == GameState.MissionState.bQuestOngoing) || 
                     (gameState.missionState == GameState.MissionState.bQuestComplete))
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "One apple should be enough...", 0);
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.balloon)
        {
            // Pumping happens only in cPartyQuestRepeat. The object name Balloon1 to Balloon4
            // picks index 0 to 3, and an object with any other name gets no response at all, not
            // even a narration.
            if (gameState.missionState == GameState.MissionState.cPartyQuestRepeat)
            {
                // Looked up by name on each click; its balloonsPumped array is shared by all four
                // balloons.
                Balloon balloonRef=GameObject.Find("PartyManager").GetComponent<Balloon>();
                
                if (this.gameObject.name=="Balloon1")
                {
                    // While balloonsPumped[0] is below 2 the balloon can still be pumped; at 2 or
                    // more it reports being fully pumped. When PumpBalloon returns true the quest
                    // moves to cPartyQuestTwo; a false return shows no message and leaves the
                    // player free.
                    if (balloonRef.balloonsPumped[0] < 2)
                    {
                        if (balloonRef.PumpBalloon(0))
                        {
                            gameState.missionState = GameState.MissionState.cPartyQuestTwo;
                            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "All the balloons have been fully pumped.", 0);
                        }
                        // Replaces this balloon's own fallback text after a pump, so later clicks
                        // outside cPartyQuestRepeat show it instead of the text it started with.
                        genericMsg = "Look at these colorful balloons!";
                    }
                    else
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "This balloon has been fully pumped.", 0);
                    }
                }
                else if (this.gameObject.name == "Balloon2")
                {
                    // Same logic as Balloon1, using index 1.
                    if (balloonRef.balloonsPumped[1] < 2)
                    {
                        if (balloonRef.PumpBalloon(1))
                        {
                            gameState.missionState = GameState.MissionState.cPartyQuestTwo;
                            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "All the balloons have been fully pumped.", 0);
                        }
                        genericMsg = "Look at these colorful balloons!";
                    }
                    else
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "This balloon has been fully pumped.", 0);
                    }
                }
                else if (this.gameObject.name == "Balloon3")
                {
                    // Same logic as Balloon1, using index 2.
                    if (balloonRef.balloonsPumped[2] < 2)
                    {
                        if (balloonRef.PumpBalloon(2))
                        {
                            gameState.missionState = GameState.MissionState.cPartyQuestTwo;
                            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "All the balloons have been fully pumped.", 0);
                        }
                        genericMsg = "Look at these colorful balloons!";
                    }
                    else
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "This balloon has been fully pumped.", 0);
                    }
                }
                else if (this.gameObject.name == "Balloon4")
                {
                    // Same logic as Balloon1, using index 3.
                    if (balloonRef.balloonsPumped[3] < 2)
                    {
                        if (balloonRef.PumpBalloon(3))
                        {
                            gameState.missionState = GameState.MissionState.cPartyQuestTwo;
                            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "All the balloons have been fully pumped.", 0);
                        }
                        genericMsg = "Look at these colorful balloons!";
                    }
                    else
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "This balloon has been fully pumped.", 0);
                    }
                } 
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.shredder)
        {
            // cPartyQuestThree or its repeat state gives item 14 (confetti) and sets
            // cPartyQuestComplete.
            if ((gameState.missionState == GameState.MissionState.cPartyQuestThree) || (gameState.missionState == GameState.MissionState.cPartyQuestThreeRepeat))
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Your non-existing hand almost got caught in the shredder...", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "14", 2);
                gameState.missionState = GameState.MissionState.cPartyQuestComplete;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.vendingMachine)
        {
            // Only dPartyQuestRepeat gives item 15 (chocolateBar) and sets dPartyQuestComplete.
            if (gameState.missionState == GameState.MissionState.dPartyQuestRepeat)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "A chocolate bar will do the trick. I should get reimbursed for it though...", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "15", 2);
                gameState.missionState = GameState.MissionState.dPartyQuestComplete;
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.powerBox)
        {
            // In bPartyQuestRepeat this turns the lights off with a narration but no item pop-up.
            // The renderer on the object named LightsOut is switched on, and every LightsOut
            // component swaps to its lightsOff sprite.
            if (gameState.missionState == GameState.MissionState.bPartyQuestRepeat)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The building's electricity supply has been turned off...", 0);
                gameState.missionState = GameState.MissionState.bPartyQuestComplete;
                GameObject.Find("LightsOut").GetComponent<SpriteRenderer>().enabled=true;
                // FindObjectsOfType returns only active objects, so an inactive light keeps its
                // current sprite.
                LightsOut[] lightRefs = FindObjectsOfType<LightsOut>();
                for (int i = 0; i < lightRefs.Length; i++)
                {
                    lightRefs[i].gameObject.GetComponent<SpriteRenderer>().sprite = lightRefs[i].lightsOff;
                }
                
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
        else if (keyItem == KeyItem.eatenApple)
        {
            // From bQuestTwo or bQuestTwoRepeat this gives item 18 (eatenRedApple), sets
            // bQuestComplete and removes the object named AppleTossed. It is a second route to the
            // bQuestComplete state that the tree also reaches.
            if ((gameState.missionState == GameState.MissionState.bQuestTwo)||
                (gameState.missionState == GameState.MissionState.bQuestTwoRepeat))
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You discreetly picked up the half eaten apple...", 0);
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, "18", 2);
                gameState.missionState = GameState.MissionState.bQuestComplete;
                Destroy(GameObject.Find("AppleTossed"));
            }
            else
            {
                GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, genericMsg, 0);
            }
        }
    }

}
