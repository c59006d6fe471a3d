/*
 * Runs a talk task as a coroutine: each listed character gets a talk location and the same dialog,
 * and the coroutine waits until the number of finished talks equals the number of people. It takes
 * control of the npc through MoveManager for the duration, then removes the locations and restores
 * the movement UI flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkToPeopleController : MonoBehaviour
{
    public IEnumerator GameplayTalk( Character npc, List<Character> people, string dialogBra, string dialogUsa, System.Action<Character> oncomplete = null, string helpbra = "", string helpusa = "" , bool notification = false)
    {
        foreach( var person in people)
        {
            // Location names come from each person's list index, as in Talk0, Talk1; removal at
            // the end rebuilds the same names.
            ScenarioManager.AddLocation( "Talk" + people.IndexOf( person), null, "Talk", person.transform);
        }


        MoveManager.instance.currentCharacter = npc;
        MoveManager.instance.ShowGameplayMove( helpbra, helpusa, notification);
        gameObject.SetActive(true);

        int talkedPeople = 0;

        // These flags are turned off for the task and set back to true once every talk has
        // finished.
        MoveManager.instance.movementUI.showUIOnEndTalk = false;
        MoveManager.instance.movementUI.hideUIOnStartTalk = false;
        foreach( var character in people)
        {
            // Copies the loop variable so each handler refers to its own character.
            Character hebrew = character;
            character.dialogController.dialogInfo = new DialogInfo( dialogBra, dialogUsa);
            character.dialogController.onEndTalk += () =>
            {
                // The count rises 0.3 seconds after a talk ends, so the wait below finishes at
                // least that long after the last talk.
                this.ExecuteIn( 0.3f, () =>
                {
                    talkedPeople++;
                    // Clears this character's dialog interactions once its talk is counted.
                    hebrew.dialogController.dialogInfo.interactions.Clear();
                    if( oncomplete != null) oncomplete( hebrew);
                });
                
            };
        }

        yield return new WaitUntil( () => talkedPeople == people.Count);

        MoveManager.instance.HideGameplayMove();

        foreach (var person in people)
        {
            ScenarioManager.RemoveLocation("Talk" + people.IndexOf(person));
        }

        MoveManager.instance.movementUI.showUIOnEndTalk = true;
        MoveManager.instance.movementUI.hideUIOnStartTalk = true;
        gameObject.SetActive(false);

    }


}
