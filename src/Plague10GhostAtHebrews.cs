/*
 * Scripts a Stage set in HebrewVillage as a cutscene followed by a door-painting gameplay task,
 * with every spoken or shown line given as a Portuguese string followed by its English string.
 * Initializing hides all BloodMarks children, shows two extra props, spawns Abner, Alon and
 * Miriam, tints Miriam's basket and sets the sky. Staging relies on those names being present: it
 * narrates, walks and turns the characters, brings in the Ghost, and then awaits
 * GameplayCompleteTaskNearObjects. Painting and Restarting are not called directly here; their
 * names are passed as strings to that task call. After the task ends, Staging sends the Ghost to
 * ToExitMiddle and closes with Miriam's last line.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every Initializing and Staging step that names a scenario passes HebrewVillage, the same value
/// StartChunk returns, so the props and spawn points looked up here are expected in that chunk.
/// </summary>
public class Plague10GhostAtHebrews : Stage {

    public Plague10GhostAtHebrews() : base(){}

    public override string StartChunk => "HebrewVillage";

    public override bool allowScenarioCharacters => false;

    /// <summary>
    /// Both title and about pairs use the constructor order seen throughout the class: Portuguese
    /// first, English second.
    /// </summary>
    public override DataLocalized GetTitle => new DataLocalized("O fantasma chega os hebreus","The Ghost Arrives at Hebrew");

    public override DataLocalized GetAbout => new DataLocalized("O fantasma chega os hebreus","The Ghost Arrives at Hebrews");

    public override IEnumerator Initializing() {

        // The parent BloodMarks prop is switched on and then all of its children off. Painting
        // later turns on one child at a time, so each door starts unmarked and gains its mark only
        // when painted.
        ScenarioManager.SetPropActive("HebrewVillage","BloodMarks");
        ScenarioManager.SetPropChildrenActive("HebrewVillage","BloodMarks",false);

        ScenarioManager.SetPropActive("HebrewVillage","PreBloodMark1");
        ScenarioManager.SetPropActive("HebrewVillage","PreBloodMark2");
       
        // Abner and Alon are spawned with nearly identical arguments. The differences are the two
        // names, the vector (3,0,-40) here against (-3,0,-40) for Alon, and the true and
        // Vector3.forward*20f pair near the end, which Alon's call gives as false and default.
        CharacterManager.Spawn(null,string.Empty,"HebrewSlave",string.Empty,"Abner",string.Empty,string.Empty,null,string.Empty,null,string.Empty,string.Empty,
        null,null,null,null,null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),null,string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,string.Empty,string.Empty,-1,false,
        string.Empty,string.Empty,string.Empty,string.Empty,false,Vector3.right * 3f + Vector3.back * 40f,default(Vector2),0f,0f,0f,null,
        default(Vector3),false,true,true,1f,true,default(Vector3),string.Empty,null,string.Empty,true,Vector3.forward * 20f,1f,false,false);

        CharacterManager.Spawn(null,string.Empty,"HebrewManGrey",string.Empty,"Alon",string.Empty,string.Empty,null,string.Empty,null,string.Empty,string.Empty,
        null,null,null,null,null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),null,string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,string.Empty,string.Empty,-1,false,
        string.Empty,string.Empty,string.Empty,string.Empty,false,Vector3.left * 3f + Vector3.back * 40f,default(Vector2),0f,0f,0f,null,
        default(Vector3),false,true,true,1f,true,default(Vector3),string.Empty,null,string.Empty,false,default(Vector3),1f,false,false);
        
        // Miriam's spawn is the only one that fills the slot holding CarriedBasketWithWater and
        // the only one of the three that passes Vector3.back in its later vector slot.
        CharacterManager.Spawn(null,string.Empty,"Miriam",string.Empty,string.Empty,string.Empty,string.Empty,null,string.Empty,null,"CarriedBasketWithWater",string.Empty,
        null,null,null,null,null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),null,string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,string.Empty,string.Empty,-1,false,
        string.Empty,string.Empty,string.Empty,string.Empty,false,default(Vector3),default(Vector2),0f,0f,0f,null,
        Vector3.back,false,true,true,1f,true,default(Vector3),string.Empty,null,string.Empty,false,default(Vector3),1f,false,false);

        // This runs after Miriam's spawn so that the CarriedBasketWithWater named in that call
        // exists to receive SetRedWater. The empty object array means the message carries no
        // parameters.
        ItemManager.SendItem("Miriam",null,"CarriedBasketWithWater","SetRedWater",new object[0]);

        // The sky fade is given a time of 0f, and the 0.2 second wait that follows is the only
        // pause in Initializing.
        WeatherManager.FadeSky("SoftNight",0f);
        yield return Waiting(0.2f);

        yield break;

    }

    /// <summary>
    /// A step awaited with yield return must finish before the next one starts. A call made without
    /// it, such as MoveThem or Move, starts and leaves Staging running on, so that motion overlaps
    /// the waits and dialogue that follow.
    /// </summary>
    public override IEnumerator Staging() {

        // The narrative uses a transition of 1 second and a duration of 5.
        yield return NarrativeManager.Narrative("Nas casas onde moravam os hebreus o anjo da morte não entrava.","The ghost avoided the the houses where hebrews lived",transitionTime: 1f,duration: 5);
       
        // The brothers walk Vector3.forward*25 in world space. Staging is not blocked by this
        // call, and the two second wait after it is the only gap before they speak.
        MoveManager.MoveThem(0f,string.Empty,string.Empty,5f,new string[] {"Alon","Abner"},string.Empty,
        null,default(Vector3),null,default(Vector3),null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,
        Vector3.forward * 25f,Space.World,0f,false,false,1f,false,false,null,default(Vector3),false);

        yield return Waiting(2);

        // SayingSequence reads its array in groups of three: speaker, Portuguese, English. Here 6
        // strings make 2 spoken lines, Abner's and then Alon's.
        yield return DialogManager.SayingSequence(new string[] {"Abner","Sinto que estamos esquecendo de alguma coisa...","I am feeling we are forgetting something...",
        "Alon","Ah você se preocupa demais irmão!","you worry too much brother!"
        });

        // Both Looking calls are identical and awaited, so the second begins only after the first
        // ends. Each passes Vector3.back in Space.Self with 0.5f.
        yield return MoveManager.Looking(null,string.Empty,string.Empty,null,string.Empty,new string[] {"Abner","Alon"},string.Empty,null,string.Empty,default(Vector3),
        null,null,string.Empty,null,false,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),Vector3.back,
        null,false,Space.Self,0f,0.5f,false);

        yield return MoveManager.Looking(null,string.Empty,string.Empty,null,string.Empty,new string[] {"Abner","Alon"},string.Empty,null,string.Empty,default(Vector3),
        null,null,string.Empty,null,false,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),Vector3.back,
        null,false,Space.Self,0f,0.5f,false);

        yield return DialogManager.SayingSequence(new string[] {"Abner","Olha algumas casas tem uma mancha de sangue nos umbrais da porta!",
        "Look! some houses there is blood in the doors!",
        "Alon","Deve ser uma pegadinha...","It should be a prank...",
        "Alon","Está ficando tarde...vamos pra casa","It is late, lets go home!"});

        // The camera moves to Miriam before the MoveThem call that names her as the point the
        // brothers move to.
        CameraFollow.CamFollow(false,null,"Miriam");

        // The two Vector2 entries, (-2,-3) and (2,-4), match the two names in the array. This call
        // passes Miriam where the other MoveThem calls leave that slot empty.
        MoveManager.MoveThem(0f,string.Empty,string.Empty,5f,new string[] {"Alon","Abner"},string.Empty,
        null,default(Vector3),null,default(Vector3),null,new Vector2[]{new Vector2(-2f,-3f),new Vector2(2f,-4f)},
        "Miriam",string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,
        default(Vector3),Space.World,0f,false,false,1f,false,false,null,default(Vector3),false);

        yield return DialogManager.SayingSequence(new string[] {"Miriam","Irmãos! Vocês colocaram o sinal?","Brothers! Have you placed the signal?",
        "Abner","Eu sabia que tinhamos esquecido!","I knew it!",
        "Alon","Que sinal?","What signal?",
        "Miriam","Nosso Senhor pediu para colocar sangue de cordeiro nos umbrais das portas","God advised to use sheep's blood on the door as sign",
        "Alon","Nas casas a frente tinham algumas sem o sinal","Some of houses there was not the signal",
        "Miriam","Ah não...","No..."
        });

        // Miriam's step of Vector3.back*3 is awaited, so her warning line waits until the move
        // finishes.
        yield return MoveManager.Moving(0f,null,false,string.Empty,string.Empty,"Miriam",default(Vector3),null,null,string.Empty,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),string.Empty,string.Empty,string.Empty,string.Empty,-1,default(Vector3),0f,Vector3.back * 3f,Space.World,
        null,null,false,false,false,2f,false,string.Empty,null,default(Vector3),false,false);

        yield return DialogManager.Saying("Miriam","O fantasma irá matar o primogênito das casas sem o sinal..." ,"The ghost will kill the firstborn without the sign...");
        
        // The Ghost's name sits in the fourth argument, where the other spawns leave it empty and
        // put a type in the third. Its vector is (0,0,-60), further back than the brothers' -40,
        // and it passes 0.3f where they pass 1f.
        CharacterManager.Spawn(null,string.Empty,string.Empty,"Ghost",string.Empty,string.Empty,string.Empty,null,string.Empty,null,string.Empty,string.Empty,
        null,null,null,null,null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),null,string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,string.Empty,string.Empty,-1,false,
        string.Empty,string.Empty,string.Empty,string.Empty,false,Vector3.back * 60f,default(Vector2),0f,0f,0f,null,
        Vector3.forward,false,true,true,0.3f,true,default(Vector3),string.Empty,null,string.Empty,false,default(Vector3),1f,false,false);

        // The Ghost heads for the Middle point without blocking. The camera watches it for 3
        // seconds and then returns to Miriam.
        MoveManager.Move(0f,null,string.Empty,"Ghost",default(Vector3),null,null,string.Empty,null,
        "Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,default(Vector3),0f,default(Vector3),Space.World,
        null,false,false,false,2f,false,null,default(Vector3),false,false);

        CameraFollow.CamFollow(false,null,"Ghost");

        yield return Waiting(3);

        CameraFollow.CamFollow(false,null,"Miriam");

        yield return Waiting(2);
        // This MoveThem differs from the first one by Vector3.forward*40 and by true in the flag
        // after 0f and in the final argument.
        MoveManager.MoveThem(0f,string.Empty,string.Empty,5f,new string[] {"Alon","Abner"},string.Empty,
        null,default(Vector3),null,default(Vector3),null,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,
        Vector3.forward * 40f,Space.World,0f,true,false,1f,false,false,null,default(Vector3),true);

        // Miriam's move of Vector3.forward*6 passes true in the flag where her earlier backward
        // move passed false.
        yield return MoveManager.Moving(0f,null,false,string.Empty,string.Empty,"Miriam",default(Vector3),null,null,string.Empty,null,
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),string.Empty,string.Empty,string.Empty,string.Empty,-1,default(Vector3),0f,Vector3.forward * 6f,Space.World,
        null,null,true,false,false,2f,false,string.Empty,null,default(Vector3),false,false);

        yield return DialogManager.SayingSequence(new string[] {"Miriam","Ainda tenho um pouco do sangue do cordeiro","I still have some sheep's blod",
        "Miriam","Eu irei pintar as casas restantes!","I am going to paint the doors left!"});

        yield return CameraFollow.CamLooking(string.Empty,false,false,-1f,-1f,
            Vector3.forward,string.Empty,string.Empty,0.5f,false,1f);

        // Staging stays here until the task ends. The arguments include Miriam, the BloodMarks
        // children in HebrewVillage, 6f with PaintBlood, Ghost with 10f, and the Painting and
        // Restarting names. These strings are the only references to the two private coroutines,
        // so renaming either method needs the matching string changed too.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            "Miriam",null,default(Vector3),string.Empty,string.Empty,null,null,null,null,
            string.Empty,string.Empty,string.Empty,string.Empty,
            "BloodMarks","HebrewVillage",null,string.Empty,string.Empty,
            "Umbrais","Umbrais",
            6f,"PaintBlood",true,true,true,true,
            null,"Painting",null,
            "Ghost",10f,null,"Restarting",string.Empty,
            "O Anjo da Morte lhe alcançou!","The Death Angel got you!",
            false,true,true,
            "Vá antes do fantasma nas entradas de cada casa e pinte com sangue de cordeiros.",
            "Go before the ghost entrances of each hebrew house and paint with sheep's blood.",
            false,true
        );

        yield return DialogManager.Saying("Miriam","Terminei!","I finished!");

        // Every location argument is empty and the last flag is true, as in Restarting's Ghost
        // reset, so no scenario point is named for this reposition.
        MoveManager.SetCharacterPosRot("Ghost",string.Empty,null,string.Empty,string.Empty,null,null,string.Empty,string.Empty,null,
        default(Vector3),default(Vector3),default(Vector3),1f,default(Vector3),default(Vector3),
        string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,false,default(Vector3),0f,0f,null,false,true);

        MoveManager.SetCharacterAttributes("Ghost",null,0f,1f,5f,0f,false);

        // ToExitMiddle is the same destination Restarting gives the Ghost. This time the move is
        // awaited before the 2 second pause and Miriam's closing line.
        yield return MoveManager.Moving(0f,null,false,string.Empty,string.Empty,"Ghost",default(Vector3),null,null,string.Empty,null,
        "ToExitMiddle","HebrewVillage",string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
        default(Vector3),string.Empty,string.Empty,string.Empty,string.Empty,-1,default(Vector3),0f,default(Vector3),Space.World,
        null,null,false,false,false,2f,false,string.Empty,null,default(Vector3),false,false);

        yield return Waiting(2);

        yield return DialogManager.Saying("Miriam","Meu Deus!","My God!");

    }

    /// <summary>
    /// Miriam is put back at Middle plus (0,0,3) and the Ghost at Middle plus (0,0,-60), the same
    /// vector as its spawn. The Ghost's move to ToExitMiddle starts without being awaited, so this
    /// coroutine ends right away while the Ghost keeps moving.
    /// </summary>
    IEnumerator Restarting() {

        MoveManager.SetCharacterPosRot("Miriam",string.Empty,null,string.Empty,string.Empty,null,null,string.Empty,string.Empty,null,
        default(Vector3),default(Vector3),default(Vector3),1f,default(Vector3),default(Vector3),
        string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,false,Vector3.forward * 3f,0f,0f,null,false,false);

        MoveManager.SetCharacterPosRot("Ghost",string.Empty,null,string.Empty,string.Empty,null,null,string.Empty,string.Empty,null,
        default(Vector3),default(Vector3),default(Vector3),1f,default(Vector3),default(Vector3),
        string.Empty,"Middle","HebrewVillage",string.Empty,string.Empty,string.Empty,false,Vector3.back * 60f,0f,0f,null,false,true);

        MoveManager.Move(0f,null,string.Empty,"Ghost",default(Vector3),null,null,string.Empty,null,
        "ToExitMiddle","HebrewVillage",string.Empty,string.Empty,string.Empty,-1,
        string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),string.Empty,default(Vector3),0f,default(Vector3),Space.World,
        null,false,false,false,2f,false,null,default(Vector3),false,false);

        yield break;

    }
   
    /// <summary>
    /// Order matters: the camera follows Miriam, she turns to the BloodMarks prop, the camera looks
    /// there, the splash plays, and only then is the nearest mark shown. Her final turn and line
    /// come after the mark appears.
    /// </summary>
    IEnumerator Painting() {

        CameraFollow.CamFollow(false,null,"Miriam");

        // Miriam is named in the third slot and the BloodMarks prop in HebrewVillage as the
        // target, in world space with 0.5f.
        yield return MoveManager.Looking(null,string.Empty,"Miriam",null,string.Empty,null,string.Empty,null,string.Empty,default(Vector3),
            null,null,string.Empty,null,false,-1,
            "BloodMarks","HebrewVillage",string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),default(Vector3),
            null,false,Space.World,0f,0.5f,false
        );

        yield return CameraFollow.CamLooking(string.Empty,false,false,-1f,-1f,
            default(Vector3),"BloodMarks","HebrewVillage",0.5f,false,1f);

        // The splash plays at half volume and is not awaited, so the mark appears while the sound
        // runs.
        SoundManager.PlayAudio("WaterSplash",volume:0.5f);

        // Named arguments keep this clear of the positional overload used in Initializing; with
        // on true and toNearestNickname Miriam it shows the BloodMarks entry nearest her, which
        // the task treats as this door.
        ScenarioManager.SetPropActive(on:true,toNearestNickname:"Miriam",toNearestPropChild:"BloodMarks",toNearestPropChildScenario:"HebrewVillage");
        
        // This Looking passes 1 in the slot where every other Looking call in the class passes -1,
        // and it names no target prop.
        yield return MoveManager.Looking(null,string.Empty,"Miriam",null,string.Empty,null,string.Empty,null,string.Empty,default(Vector3),
            null,null,string.Empty,null,false,1,
            string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,default(Vector3),default(Vector3),
            null,false,Space.World,0f,0.5f,false
        );

        // Each painted door ends with this line, so it repeats once per mark.
        yield return DialogManager.Saying("Miriam","Mais um!","One more!");

        yield break;

    }

}
