/*
 * Scripts the bilingual stage in which the tabernacle is built at the MountSinaiTabernacle chunk.
 * Initializing spawns Moses, Miriam and Aaron near the Entrance spot, switches off the Drawings
 * prop, applies camera settings and waits briefly. Staging runs in a fixed, awaited order: a wide
 * camera sweep, Moses explaining the task, then the interactive construction over 22 parts. After
 * that it changes the camera follow, plays the closing lines and applies new camera settings.
 * Finally Aaron gets a gameplay move to the InsideTabernacle spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
 
///<sumary>
/// Stage - Constructing the Tabernacle
///<sumary>
public class ConstructingTabernacle : Stage
{ 
    public ConstructingTabernacle() { } 

    public override string StartChunk
    {   
        get {   return "MountSinaiTabernacle"; }
    }  
        
    public override DataLocalized GetTitle 
    {     
        get 
        {
            return new DataLocalized("O Tabernáculo","The Tabernacle");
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

        // Spawning Characters

        // Moses
        Vector3 mosesOffset = Vector3.right*5;
        Vector3 mosesLook = Vector3.left;
        CharacterManager.Spawn(recipe:"Moses", prefab:"Moses", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:mosesOffset, look:mosesLook);
                    

        // Miriam
        Vector3 miriamOffset = Vector3.right*5 + Vector3.forward*5;
        Vector3 miriamLook = Vector3.left;
        CharacterManager.Spawn(recipe:"Miriam", prefab:"Miriam", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:miriamOffset, look:miriamLook);             

        // Aaron
        Vector3 aaronOffset = Vector3.right*5 +Vector3.back*5;
        Vector3 aaronLook = Vector3.left;

        CharacterManager.Spawn(recipe:"HighPriestAaron", prefab:"HighPriestAaron", spot:"Entrance", spotScenario:"MountSinaiTabernacle", offset:aaronOffset, look:aaronLook);  
        
        // Tabernacle drawing front of interfaces
        ScenarioManager.SetPropActive ("MountSinaiTabernacle", "Drawings",on:false  , persistence: true);
        
        // This call is made again after construction with the same arguments, except that the
        // second one changes from 0.5 to 0.8.
        CameraManager.SetCamSettings(-1f,0.5f,false,false,null,null);
        // A 0.2-second wait closes initialization.
        yield return Waiting(0.2f);
    }
                

     public override IEnumerator Staging()
    {   
        // Shooting in the Tabernaculo form Outside
        Vector3 offset = new Vector3(-170,80,-50);
        // The sweep goes to (−170, 80, −50) from Entrance at speed 20 and then comes back, which
        // frames the whole site from outside.
        yield return CameraMovement.CamMovingAndBack(offset:offset, spot:"Entrance", 
                    spotScenario:"MountSinaiTabernacle", speed: 20);
                    

        // Moses
        yield return DialogManager.SayingSequence(new string[]{  "Moses", "Os Levitas estão vindo com os materiais." , "The Levitas are coming with materials.",
                                                        "Moses", "Só eles são permitidos a tocar na construção." , "Only them are allowed to buiding it.",  
                                                        "Moses", "Temos que escolher quais materiais usar e como usá-los."  , "We have to choose which materials and how to use them." });                                                       

        // Construting receives the scenario name and three parallel arrays: part keys, Portuguese
        // labels and English labels. Each array has 22 entries that line up by index; for example,
        // index 0 is "Columns", "Pilares Externos" and "Outside Pillars". A part added to one
        // array needs an entry at the same index in the other two. Staging continues only after
        // this yielded call returns.
        yield return ConstructionController.Construting("MountSinaiTabernacle",
                                                    new string[]{"Columns", "WallGates", "Walls", "Ropes", "BronzeAltar", "Laver", "Ground", "CandleStick", "ShewBreadAltar",
                                                     "IncenseAltar", "Ark", "InteriorColumns", "InteriorWalls", "EntranceVeils", "HolyPlaceVeils", "FirstLayer", "Linen",
                                                     "GoatHair", "RamDyedRed", "Badger", "TentRopes", "Tables"}, 
                                                    new string[]{"Pilares Externos","Entradas","Paredes Externas","Cordas", "Altar de Bronze","Laver","Chão","Vela","Mesa de Pães",
                                                    "Altar de incenso","Arca", "Colunas Internas","Paredes Internas","Véus da Entrada", "Véus Santo dos Santos","Primeira Camada",
                                                      "Linho",  "Pelo de cabra", "Lã de carneiro tingido de vermelho","Texugo","Cordas da Tenda", "Mesas" },
                                                    new string[]{"Outside Pillars","Entrance","Outside Walls","Ropes", "Bronze's Altar","Laver","Ground","CandleStick","Shewbread Altar",
                                                     "Incense Altar","Ark", "Interior Columns","Inside Walls","Inside Veils", "Holy Place Veils","First Layer",
                                                     "Linen",  "Goat Hair", "Ram Dyed Red","Badger","Tent Ropes", "Tables" });
                                                        
        // This call is not yielded, so the stage moves straight on to the one-second pause that
        // follows.
        CameraFollow.CamFollow(false, nickname:"Moses");
                        
        yield return Waiting(1.0f);

        yield return DialogManager.SayingSequence(new string[]{  "Moses", "Está terminado!" , "It is finished!",
                                                         "High Priest Aaron",  "Vamos Ver!"      , "Lets See!"}); 
                                                         
        
        // Only the second argument differs from the settings applied during initialization.
        CameraManager.SetCamSettings(-1f, 0.8f, false, false, null, null);

        // The speaker name here is "High Priest Aaron", the name the HighPriestAaron recipe gives
        // the spawned character; the dialog and the move both look him up by this spaced form.
        yield return MoveManager.GameplayMoving(nickname:"High Priest Aaron", destination:Vector3.zero, 
                                    spot:"InsideTabernacle", spotScenario:"MountSinaiTabernacle");
           
        // Aaron's gameplay move is yielded directly here, whereas the camping stage starts
        // GameplayMove and then waits separately. The stage ends two seconds after that move
        // completes.
        yield return Waiting(2f);


    }   
}
