/*
 * Plays a morning scene in which hungry Hebrews complain, Moses wins a swipe challenge, manna
 * appears in the ValleyNorthWest chunk and Miriam collects it. Initializing spawns the four
 * leaders and eight basket-carrying women at the ValleyEntrance Start spot. Staging then drives
 * dialogue, the swipe game, a camera tour and a near-object task that calls Collecting by name for
 * each manna. The Mannas prop is activated before the camera path and the collect task use its
 * spots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheManna : Stage
{  
	public TheManna()
    {
        
    }

    public override string StartChunk
    {
        get
        {
            return "ValleyEntrance";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized(
                "O Maná",
                "The Manna"
            );
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized(
                "",
                ""
            );
        }
    }

    public override IEnumerator Initializing()
    {
        // Offsets pair by index with the names, so Moses stands on the Start spot and Joshua at
        // (-6,-6); all four face along +x.
        CharacterManager.SpawnMultiple("", "", new string[]
           {"Moses", "Aarao", "Miriam", "Joshua"}, offset_arrayxz: new Vector2[]
           {
           new Vector2(0,0),
           new Vector2(-5,3),
           new Vector2(-2,-3),
           new Vector2(-6,-6)
           },  look: Vector3.right,
           spot: "Start", spotScenario: "ValleyEntrance");
           // Eight women carrying baskets spawn 15 units to the left; the null name list means the
           // one recipe sets who they are.
           CharacterManager.SpawnMultiple("", "HebrewWoman", null, add_item:"CarriedBasket",
           total: 8, offset: Vector3.left*15, look: Vector3.right,tag:"Hebrew",
           spot: "Start", spotScenario: "ValleyEntrance");
           // The named characters spawn without add_item, so Miriam gets her basket here.
           ItemManager.AddItem("Miriam", item: "CarriedBasket");
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        yield return NarrativeManager.Narrative(
            "Pela manhã vinha o maná dos céus, e todo o povo se alimentava.","At morning the manna came from sky and people fed");
        // Entries come in speaker, Portuguese, English triples; keep that grouping when adding
        // lines.
        yield return DialogManager.SayingSequence(new string[]
        {
"Joshua","Que fome! Acabando a comida e água!","Hungry...The food and water is running out","Hebrew","Melhor seria termos morrido nas mãos de Faraó","Would be better to die in Pharaoh's hands","Hebrew","Todos vamos morrer aqui no deserto...","All we gonna die here in the desert..."
            
        });
        // This call is not yielded, so the three walk 15 units to the right while Moses speaks
        // rather than before he speaks.
        MoveManager.MoveThem(nicknames: new string[]
        {
"Moses","Miriam","Joshua"
        }, dir: Vector3.right*15);

        yield return DialogManager.Saying("Moses", "Amanhã irás comer carne e pão","Tomorrow we are going to eat meal and bread");
        yield return Waiting(1f);
        CharacterManager.GestureStart("Moses", gesture: "RaiseHand");
        yield return Waiting(1f);
        SoundManager.PlayAudio("Confirm");
        // Ten random gestures must be swiped before the story continues, and Moses keeps RaiseHand
        // for the whole challenge.
        yield return SwipeController.GameplaySwipe(randomGesturesCount: 10);
        CharacterManager.GestureStop("Moses", gesture: "RaiseHand");
        // The manna is enabled only here, after the swipe, so it appears as the result of the
        // challenge and before the camera tours the same Mannas spots.
        ScenarioManager.SetPropActive(chunk: "ValleyNorthWest", prop: "Mannas");
        yield return Waiting(1f);
        yield return CameraMovement.MovingPath(spotArray:"Mannas", spotArrayScenario: "ValleyNorthWest");
        yield return CameraFollow.CamFollowing(false, nickname: "Moses");
        yield return DialogManager.SayingSequence(new string[]
        {
"Moses","Passaremos toda nossa jornada comendo maná pela manhã","We are going to pass all out jounry eating mannah at morning","Moses","Mas não guarda pra ti pois estragará","But do not keep for yourself otherwise it will spoil","Moses","E durante o duro sol a nuvem nos protegerá","And during the harsh sun the clouds will protect us","Miriam","Eu vou na frente para coletar os manás!","I am going already to collect the Manna!"
        });
        // oncompletecoroutine names the Collecting coroutine, run for each manna reached within
        // radius 10.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(nickname: "Miriam",
        spotArray: "Mannas", spotArrayChunk:"ValleyNorthWest", radius: 10,
        labelbra: "Manás", labelusa: "Mannas", iconId: "Manna",
        oncompletecoroutine: "Collecting", helpbra: "Ache os Manás e colete-os chegando próximo e apertando o botão de ação.",
         helpusa: "Find the Manna and collect it by getting near and pressing the action button."
        );
        yield return DialogManager.SayingSequence(new string[]
        {
        "Miriam","Coletamos os manás por hoje!","Collected all Manna for today"
        });
    }

    /// <summary>
    /// Runs once per manna reached; Miriam holds TouchGround through the action bar, and the
    /// one-second waits frame the gesture before and after.
    /// </summary>
    IEnumerator Collecting()
    {
        CharacterManager.GestureStart("Miriam", gesture: "TouchGround");
        yield return Waiting(1f);
        // The bar runs from 0 to a win value of 1, and the setActiveChildrenPropNearest arguments
        // point it at the Mannas prop in ValleyNorthWest nearest Miriam.
        yield return ActionBarController.GameplayActionBar(initialValue: 0f, winValue: 1f, setActiveChildrenPropNearest: "Mannas", setActiveChildrenPropNearestScenario: "ValleyNorthWest", setActiveChildrenPropNearestNickname: "Miriam", iconId: "CollectManna" );
        CharacterManager.GestureStop("Miriam", gesture: "TouchGround");
        yield return Waiting(1f);
    }

}
