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
        ScenarioManager.SetPropActive("MosesTent","MosesTent",false, dontReturn:true);
        ScenarioManager.SetPropActive("MountSinaiTabernacle","Tents",false, dontReturn:true);
        
        // Spawn Moses
        Vector3 mosesStart = Vector3.right*40;
        Vector3 mosesLook = Vector3.left;
        CharacterManager.Spawn(name:"Moses", clone:"Moses", chunkid:"Entrance", chunkscene:"MountSinaiTabernacle", startpos:mosesStart, startLook:mosesLook);

        // Spawn Miriam
        Vector3 miriamStart = Vector3.left*5;
        Vector3 miriamLook = Vector3.right;
        // Miriam is drawn at once and without rotation blending because she is already on screen
        // when Moses walks up to her.
        CharacterManager.Spawn(name:"Miriam", clone:"Miriam", chunkid:"Entrance", chunkscene:"MountSinaiTabernacle", startpos:miriamStart, startLook:miriamLook, instantRender:true, lerpRot:false);

        yield return Waiting(0.1f);
    }


    public override IEnumerator Staging()
    {   
        // Intro scene       
        yield return MoveManager.GameplayMoving(moving:"Moses", character2:"Miriam");
        yield return MoveManager.Moving(character:"Moses", digitalLook:"Miriam", speed:3);
        yield return MoveManager.Looking(character:"Moses", digitalLook:"Miriam");
        yield return DialogManager.Saying(character:"Moses", speech:"Bem, podemos construir aqui o templo de Deus!" , localSpeech:"Well, We can construct here the God's Temple");
        // Miriam turns away at once, with no smooth rotation, to look over the site, then turns
        // back after the camera shot.
        yield return MoveManager.Looking(character:"Miriam", lookDir:Vector3.left, lerpRot:false);
        yield return DialogManager.Saying(character:"Miriam", speech:"Ummm..." , localSpeech:"Mmm...");
        // The camera flies out over the site and comes back, showing the empty desert that Miriam
        // answers with "Só vejo deserto".
        yield return CameraMovement.CamMovingAndBack(moveTo:new Vector3(-100,50,-30), transitionCamMode:false, chunkid:"Entrance", chunkscene:"MountSinaiTabernacle", speed: 15);
        yield return MoveManager.Looking(character:"Miriam", lookDir:Vector3.right, lerpRot:false);
        // SayingSequence reads the array in groups of three: speaker, Portuguese line, English
        // line. The array length must stay a multiple of three.
        yield return DialogManager.SayingSequence(new string[]{  "Miriam", "Só vejo deserto." , "I only see desert.",
                                                        "Moses", "Agora sim, mas logo veremos quando todas as partes estiverem juntas!" , "Yes, but soon we will see when all parts get together.",  
                                                        "Miriam", "Com certeza ficará lindo!" , "I will be beautful for sure!",
                                                        "Moses", "Vamos ao trabalho" , "Lets Work!" }); 
        // Moses walks to Miriam's spawn point (5 units left), the only position move in this stage
        // that is not instant.
        yield return MoveManager.Moving(character:"Moses", digitalPos:Vector3.left*5, instant:false, lerp:false, moveTo:true, walk:false, speed: 2, showDebug:false);
        yield return DialogManager.Saying(character:"Moses", speech:"Preciso coletar os itens necessários com os levitas." , localSpeech:"I need to collect the necessary itens with the levitas.");

        // Hands control to the player: Moses has 8 (time) to reach the tent named Levi3, and the
        // prompt is shown in both languages.
        MoveManager.GameplayMove(character:"Moses", moveTarget:"Levi3", chunkname:"MountSinaiTabernacle", time:8, speech:"Vá para a tenda de um Levita" , localSpeech:"Go to the levite tent.");
        // The stage does not end until the gameplay move started above reports that it is done.
        yield return MoveManager.WaitingGameplayMove();


    }  
}
