using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level where Miriam gathers manna; it starts in ValleyEntrance, but the manna props are in
/// ValleyNorthWest.
/// </summary>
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
        // Each name takes the position at the same index, and all face right, toward the manna.
        CharacterManager.SpawnMultiple("", "", new string[]
           {"Moses", "Aarao", "Miriam", "Joshua"}, IndividualSpawnPositions: new Vector2[]
           {
           new Vector2(0,0),
           new Vector2(-5,3),
           new Vector2(-2,-3),
           new Vector2(-6,-6)
           },  spawnDirection: Vector3.right,
           spawnType: "Start", spawnChunk: "ValleyEntrance");
           // Eight women carrying baskets spawn 15 units to the left at random points; the null
           // name list means only the prefab sets who they are.
           CharacterManager.SpawnMultiple("", "", null, modelPrefab:"HebrewWoman",itemPrefab:"CarriedBasket",
           RandomSpawnPoint: true,amount: 8, spawnPosition: Vector3.left*15, spawnDirection: Vector3.right,humanType:"Hebrew",
           spawnType: "Start", spawnChunk: "ValleyEntrance");
           // Miriam carries a basket too, since she does the collecting later.
           ItemManager.AddItem("Miriam", holderItem: "CarriedBasket");
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        yield return NarrativeManager.Narrative(
            "Pela manhã vinha o maná dos céus, e todo o povo se alimentava.","At morning the manna came from sky and people fed");
        yield return DialogManager.SayingSequence(new string[]
        {
"Joshua","Que fome! Acabando a comida e água!","Hungry...The food and water is running out","Hebrew","Melhor seria termos morrido nas mãos de Faraó","Would be better to die in Pharaoh's hands","Hebrew","Todos vamos morrer aqui no deserto...","All we gonna die here in the desert..."
            
        });
        MoveManager.MoveThem(charactersName: new string[]
        {
"Moses","Miriam","Joshua"
        }, spawnDirection: Vector3.right*15);

        yield return DialogManager.Saying("Moses", "Amanhã irás comer carne e pão","Tomorrow we are going to eat meal and bread");
        yield return Waiting(1f);
        CharacterManager.GestureStart("Moses", gesture: "RaiseHand");
        yield return Waiting(1f);
        SoundManager.PlayAudio("Confirm");
        // The swipe gesture has to end before the Mannas prop is turned on, so the manna shows up
        // as a result of Moses' sign.
        yield return SwipeController.GameplaySwipe(taskValue: 10, swipeInstructionPT: "Arraste o dedo pela tela apontando para o Manna no chão.",swipeInstructionEN:"Drag you finger over the screen pointing to the manna on the ground.");
        CharacterManager.GestureStop("Moses", gesture: "RaiseHand");
        // Must run before the camera path and the collect task, which both look up Mannas in
        // ValleyNorthWest.
        ScenarioManager.SetPropActive(chunkName: "ValleyNorthWest", PropName: "Mannas");
        yield return Waiting(1f);
        yield return CameraMovement.MovingPath(targetName:"Mannas", chunkLocation: "ValleyNorthWest");
        yield return CameraFollow.CamFollowing(false, Follower: "Moses");
        yield return DialogManager.SayingSequence(new string[]
        {
"Moses","Passaremos toda nossa jornada comendo maná pela manhã","We are going to pass all out jounry eating mannah at morning","Moses","Mas não guarda pra ti pois estragará","But do not keep for yourself otherwise it will spoil","Moses","E durante o duro sol a nuvem nos protegerá","And during the harsh sun the clouds will protect us","Miriam","Eu vou na frente para coletar os manás!","I am going already to collect the Manna!"
        });
        // taskSum names the Collecting coroutine, run for each manna reached within distance 10;
        // the task needs a value of 10.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(runsActionCutScene: "Miriam",
        itemLocations: "Mannas", chunkLocations:"ValleyNorthWest", minDistance: 10,
        optionalTextPT: "Manás", optionalTextEN: "Mannas", taskValue: 10, interactionType: "Manna",
        taskSum: "Collecting", instructionPT: "Ache os Manás e colete-os chegando próximo e apertando o botão de ação.",
         instructionEN: "Find the Manna and collect it by getting near and pressing the action button.", onBill:false
        );
        yield return DialogManager.SayingSequence(new string[]
        {
        "Miriam","Coletamos os manás por hoje!","Collected all Manna for today"
        });
    }

    /// <summary>
    /// Cutscene for one pickup: Miriam kneels for the length of the action bar, then stands back
    /// up.
    /// </summary>
    IEnumerator Collecting()
    {
        CharacterManager.GestureStart("Miriam", gesture: "TouchGround");
        yield return Waiting(1f);
        yield return ActionBarController.GameplayActionBar(optionalTextPT: "Manna", itemLocations: "Mannas", chunkLocations: "ValleyNorthWest", character1Name: "Miriam", itemEffect: "CollectManna" );
        CharacterManager.GestureStop("Miriam", gesture: "TouchGround");
        yield return Waiting(1f);
    }

}
