/*
 * Sets up and scripts a short bilingual (Portuguese and English) scene at the MountSinaiTabernacle
 * chunk, which starts in third-person view. Initializing turns off the tent props and places Moses
 * and Miriam near the Entrance spot. Staging then plays the intro. Every step is awaited with
 * yield return, so each move, line of dialog and camera sweep finishes before the next one starts.
 * Staging refers to the spawned characters by nickname. The stage ends by handing control to the
 * player, who walks Moses to the Levi3 spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampingForTabernacle : Stage
{
    public CampingForTabernacle() { }

    public override string StartChunk
    {   
        get
        {   
            return "MountSinaiTabernacle";
        }
    }

    public override CamViewMode startCamViewMode
    {
        get
        {
            return CamViewMode.ThirdPerson;
        }
    }
        
    public override DataLocalized GetTitle 
    {     
        get 
        {
            return new DataLocalized("Acampando para o Tabernáculo", "Camping for The Tabernacle");
        }
    }
     
    public override DataLocalized GetAbout 
    {     
        get 
        {   
            return new DataLocalized("O Senhor manda construir o tabernáculo.", "The Lord send instructions to construct the Tabernacle");
        }
    }

    public override IEnumerator Initializing()
    {
        // Getting Ready
        ScenarioManager.SetPropActive("MosesTent","MosesTent",on:false, persistence:true);
        ScenarioManager.SetPropActive("MountSinaiTabernacle","Tents",on:false, persistence:true);
        
        // Spawn Moses
        Vector3 mosesStart = Vector3.right*40;
        Vector3 mosesLook = Vector3.left;
        CharacterManager.Spawn(recipe:"Moses", prefab:"Moses", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:mosesStart, look:mosesLook);

        // Spawn Miriam
        Vector3 miriamStart = Vector3.left*5;
        Vector3 miriamLook = Vector3.right;
        CharacterManager.Spawn(recipe:"Miriam", prefab:"Miriam", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:miriamStart, look:miriamLook);

        // Initializing ends with a 0.1-second wait after both spawns.
        yield return Waiting(0.1f);
    }


    public override IEnumerator Staging()
    {   
        // Intro scene       
        yield return MoveManager.GameplayMoving(nickname:"Moses", toNickname:"Miriam");
        yield return MoveManager.Moving(nickname:"Moses", toNickname:"Miriam");
        yield return MoveManager.Looking(nickname:"Moses", toNickname:"Miriam");
        yield return DialogManager.Saying(nickname:"Moses", bra:"Bem, podemos construir aqui o templo de Deus!" , usa:"Well, We can construct here the God's Temple");
        // A duration of 0 is passed for this turn to the left. She turns back to the right the
        // same way after the camera sweep.
        yield return MoveManager.Looking(nickname:"Miriam", dir:Vector3.left, duration:0f);
        yield return DialogManager.Saying(nickname:"Miriam", bra:"Ummm..." , usa:"Mmm...");
        // The camera moves to (−100, 50, −30) from the Entrance spot at speed 15, then returns.
        // The wide view shows the empty site she comments on.
        yield return CameraMovement.CamMovingAndBack(offset:new Vector3(-100,50,-30), spot:"Entrance", spotScenario:"MountSinaiTabernacle", speed: 15);
        yield return MoveManager.Looking(nickname:"Miriam", dir:Vector3.right, duration:0f);
        // The flat array holds triples of speaker, Portuguese line and English line. Four speeches
        // take 12 strings, and each added speech needs all three entries in that order.
        yield return DialogManager.SayingSequence(new string[]{  "Miriam", "Só vejo deserto." , "I only see desert.",
                                                        "Moses", "Agora sim, mas logo veremos quando todas as partes estiverem juntas!" , "Yes, but soon we will see when all parts get together.",  
                                                        "Miriam", "Com certeza ficará lindo!" , "I will be beautful for sure!",
                                                        "Moses", "Vamos ao trabalho" , "Lets Work!" }); 
        // The offset Vector3.left*5 from Entrance is the same spot where Miriam was spawned.
        yield return MoveManager.Moving(nickname:"Moses", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:Vector3.left*5, instant:false);
        yield return DialogManager.Saying(nickname:"Moses", bra:"Preciso coletar os itens necessários com os levitas." , usa:"I need to collect the necessary itens with the levitas.");

        // Hands control to the player: Moses walks to the tent named Levi3, and the prompt is
        // shown in both languages.
        MoveManager.GameplayMove(nickname:"Moses", spot:"Levi3", spotScenario:"MountSinaiTabernacle", helpbra:"Vá para a tenda de um Levita" , helpusa:"Go to the levite tent.");
        // GameplayMove above is called without yield. Staging therefore suspends here, on
        // WaitingGameplayMove, while that move is in progress.
        yield return MoveManager.WaitingGameplayMove();


    }  
}
