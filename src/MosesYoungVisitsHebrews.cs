/*
 * Runs a scene in the PharaohHall scenario. Initializing spawns young Moses 30 units along -Z from
 * the ToPharaohPalace spot and Pitra at the spot itself, both facing -Z. Staging walks them into
 * place, plays the conversation, and adds an interaction line to Pitra. It then hands control to
 * the player for a multi-chunk route, ending with one last Moses move. Moses is addressed by the
 * nickname "Moses" throughout, while Pitra moves along -Z from the same spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Stage whose title and about texts are identical.
/// </summary>
public class MosesYoungVisitsHebrews : Stage {
    public MosesYoungVisitsHebrews() : base() {}
    /// <summary>
    /// All spawns and moves in this stage use spots from this scenario.
    /// </summary>
    public override string StartChunk { get { return "PharaohHall"; } }
    public override DataLocalized GetTitle { get { return new DataLocalized("Moisés vá visitar os hebreus", "Moses go visits hebrews"); } }
    public override DataLocalized GetAbout { get { return new DataLocalized("Moisés vá visitar os hebreus", "Moses go visits hebrews"); } }

    public override IEnumerator Initializing() {
        /***************\
            Characters
        \***************/
            CharacterManager.Spawn (recipe:"MosesYoung", look:new Vector3(0,0,-1), offset:new Vector3(0,0,-1)*30, spot:"ToPharaohPalace", spotScenario: "PharaohHall");
            // Pitra has no position, so it comes from Spawn; her later moves take her along -Z from
            // that spot to 20 and then 8.
            CharacterManager.Spawn (recipe:"Pitra", look:new Vector3(0,0,-1), spot:"ToPharaohPalace", spotScenario: "PharaohHall");
        
        // A short pause after the two spawns before Initializing ends.
        yield return Waiting (0.1f);
    }

    public override IEnumerator Staging () {
        /***************\
            Movements
        \***************/
            yield return MoveManager.Moving (spot:"ToPharaohPalace", spotScenario: "PharaohHall", offset: new Vector3 (0, 0, -1) * 30, nickname:"Moses");
            // Not yielded, so Pitra walks to 20 units along -Z while the "My son!" line plays.
            MoveManager.Move (spot:"ToPharaohPalace", spotScenario: "PharaohHall", offset: new Vector3 (0, 0, -1) * 20, nickname:"Pitra");
        
        /***************\
            dialog1
        \***************/
            yield return DialogManager.Saying(
                nickname:"Pitra",
                bra:"Filho!",
                usa:"My son!"
            );
            
        // Moses stands at 30 along -Z and Pitra at 20, so facing +Z turns him toward her.
        yield return MoveManager.Looking(nickname:"Moses", dir:new Vector3(0,0,1));
        // Pitra moves on to 8 units from the spot; this runs during the dialogue that follows.
        MoveManager.Move (spot:"ToPharaohPalace", spotScenario: "PharaohHall", offset: new Vector3 (0, 0, -1) * 8, nickname:"Pitra");

        /***************\
            dialog2
        \***************/

            yield return DialogManager.SayingSequence (
                "Moses", "Por quê eles são tão cruéis comigo?", "Why are they so cruel with me?",
                "Moses", "Eu tentei fazer tudo certo como me ensinou.", "I tried to do everything right like you taught me.",
                "Pitra", "Sua verdadeira família são os hebreus, eu somente lhe adotei", "Your truth family are the hebrews, I only adopted you.",
                "Pitra", "Os egípicios lhe odeiam por issso, mas eu não.", "The egyptians hate you for that but not me.",
                "Pitra", "Você pode ir visitá-los.", "You can go visit them.",
                "Moses", "Vou ver minha família de sangue os hebreus!", "I am going to see my family of blood the hebrews!"
            );
        
        // Turns Moses back to -Z before the player takes control.
        yield return MoveManager.Looking(nickname:"Moses", dir:new Vector3(0,0,-1));

        
        // Registered before the route begins, so Pitra offers this line while the player is
        // walking.
        InteractionManager.AddInteraction (
                nickname:"Pitra",
                bra:"Sua mãe é Joquebede e seus irmãos Aarão e Miriam.",
                usa:"Your mother is Joquebede and your brother Aron and sister Miriam."
            );
        
        // Two chunk positions in order, then the spot ToHebrewVillage of the ExitMiddle chunk.
        string[] chunksPosAndSpotScenario = new string[] {"CityMiddle","ExitMiddle","ToHebrewVillage","ExitMiddle"};


        // The player walks this route; the scene stays on this call until it returns.
        yield return MoveManager.GameplayMoving (nickname:"Moses", 
                                                chunksPosAndSpotScenario: chunksPosAndSpotScenario, 
                                                helpbra: "Vá visitar seus amigos hebreus.",
                                                helpusa: "Go visit some hebrew friends."
                );

       // Not yielded; the two-second wait below lets this move play before Staging returns.
       MoveManager.Move (point: new Vector3 (0, 0, -1) * 20, nickname:"Moses");

       yield return Waiting (duration:2f);
   }
}
