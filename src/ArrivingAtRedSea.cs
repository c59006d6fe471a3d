/*
 * A scripted story stage set on the "RedSeaEgypt" chunk. Initializing starts the ocean background
 * sound, spawns the leader, two companions and a messenger, then waits briefly. Staging plays the
 * scene as a chain of yielded coroutines: narration, dialogue, scripted moves and two
 * player-controlled walks, ending with a storm and narration at the beach. Characters are
 * addressed by string names such as "Moses", "Messenger" and "Aarao", and the same names are
 * passed to the spawn, move, look and dialog calls. Renaming a character therefore means changing
 * every call that uses that name.
 */
using System.Collections;
using UnityEngine;

public class ArrivingAtRedSea : Stage {
    public ArrivingAtRedSea() {
    }

    /// <summary>
    /// The same chunk name is passed with the "Middle" and "Beach" markers in the spawn and move
    /// calls below, so changing it here means changing those calls too.
    /// </summary>
    public override string StartChunk {
        get {
            return "RedSeaEgypt";
        }
    }

    /// <summary>
    /// DataLocalized takes the Portuguese text first and the English text second, the same order
    /// used in every narration and dialog pair in this class.
    /// </summary>
    public override DataLocalized GetTitle {
        get {
            return new DataLocalized("Chegada dos hebreus ao Mar Vermelho", "Arriving At Red Sea");
        }
    }

    public override DataLocalized GetAbout {
        get {
            return new DataLocalized("Descanso a beira do Mar Vermelho.", "Rest at margins of Red Sea.");
        }
    }
    public override IEnumerator Initializing() {
        SoundManager.PlayBackground("Ocean");
        // Leader and two companions spawn at XZ offsets (50, 0), (50, -6), (50, 6) from Middle;
        // the leader faces right and the other two face left, toward him. The camera starts on the
        // leader with a Vector3.left * 80 camera offset.
        CharacterManager.SpawnMultiple("", "", new[] { "Moses", "Aarao", "Miriam" }, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "Middle", "RedSeaEgypt", "", default(Vector3), null, new [] { new Vector2(50, 0), new Vector2(50, -6f), new Vector2(50, 6f) }, default(Vector3), 0f, 0f, false, false, null, default(Vector3), new Vector3[] {
                                                                Vector3.right,
                                                                Vector3.left,
                                                                Vector3.left }, default(Vector3), "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, Vector3.left * 80);

        // The messenger uses this recipe and the English name "Messenger", the name every later
        // move, look and dialog call passes to reach him.
        string recipe = "HebrewManBlue";
        Vector3 offset = Vector3.left * 25;
        // The call passes the offset Vector3.left * 25 together with "Moses" as a named argument.
        CharacterManager.Spawn (null, "", recipe, "", "", "Messangeiro", "Messenger", null, "", null, "", "", null, null, null, null, null, null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", default(Vector3), null, "Moses", "", "", "", "", "", default(Vector3), "", "", "", -1, false, "", "", "", "", false, offset, new Vector2 (), 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true, default(Vector3), "", null, "", false, new Vector3 (), 1f, false, false);
        // Initializing ends only after this 0.3 second wait.
        yield return Waiting(0.3f);
    }

    public override IEnumerator Staging() {
        // Camera pans by Vector3.right * 80, matching the left * 80 camera offset of the leader's
        // spawn, while the narration plays.
        CameraMovement.CamMoveDir(Vector3.right * 80, 10, -1);
        // The pan above is started without yielding, so it runs while the narration plays; the
        // next line then holds Staging until the pan has also finished.
        yield return NarrativeManager.NarrativeSequence("Então os Hebreus passaram alguns dias de caminhada", "So the hebrews passed days walking on desert",
            "Sob  a liderança de Moisés eles pararam nas margens do Mar Vermelho", "Under Moses's leadership they camped near the Red Sea");
        yield return CameraMovement.WaitingCameraMove();

        // Miriam and Aarao are turned toward Moses before Aarao speaks to him.
        MoveManager.Look(null,  "", null, "", "", new  [] {"Miriam", "Aarao"}, null,  "", new Vector3(),
            null, false,  null,  "Moses");
        yield return DialogManager.SayingSequence(
            "Aarao", "Moisés o povo questiona o por quê de estarmos nessa rota", "People aare arguing we take this route",
            "Aarao", "Não seria mais rápido contornarmos o mar vermelho?", "Would be faster if we bypass around the Red Sea!!",
            "Moses", "Estou seguindo as orientações  do nosso senhor.", "I am following God's orientations");

        // The messenger moves with "Moses" named as a target and a Vector3.left * 6 offset. The
        // move is yielded, so his dialogue starts only after it returns.
        yield return MoveManager.Moving(0f, null, false, "", "", "Messenger", default(Vector3), null, null, "Moses", null,
            "", "", "", "", "", "", "", "", "", default(Vector3), "", "", "", "", -1, Vector3.left * 6, 0f,
            new Vector3(), Space.World, null, null, true, false, false, 2f, false, "", null, new Vector3(), false, false);


        // The messenger is turned toward Moses before delivering the news.
        MoveManager.Look(null,  "Messenger", null, "", "", null, null,  "",new Vector3() ,
            null, false,  null,  "Moses", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0.5f, true);
        yield return DialogManager.SayingSequence("Messenger", "Soldados egípicios estão atrás de nós!", "Egyptians Soldiers are chasing us!",
            "Messenger", "Chegarão ao entardecer!", "They are going to arrive here anytime soon!",
            "Aarao", "Temos que correr daqui!", "We have to run and hide in the hills then!",
            "Messenger", "Não vai dar tempo", "There is no time to none of that.",
            "Miriam", "Moisés o que faremos?", "What should we do Moses?",
            "Moses", "Nosso senhor irá encontrar um caminho", "God will guide us.", 
            "Messenger", "Seria melhor termos ficado no Egito do que morrer aqui!", "Better serve them than to die now!");
        // The player is given control of Moses, with a bilingual prompt to go near the people and
        // the "Middle" marker of the chunk as the destination. The call is yielded, so the scene
        // waits for it to return.
        yield return MoveManager.GameplayMoving(0, null, "Moses", null, "", "", "", "Middle", "RedSeaEgypt",   "", null, new Vector3(), default(Vector3), null,null,null,"","",null,"",null,null, 8, "Vá próximo ao povo hebreu", "Go near the hebrew people",  true);
        // The camera is set to follow Moses again after the player walk.
        CameraFollow.CamFollow(false, null, "Moses", null, 0);

        // A scripted move then takes Moses to the same "Middle" marker.
        yield return MoveManager.Moving(0f, null, false, "", "", "Moses", new Vector3(), null, null, "", null,
            "Middle", "RedSeaEgypt", "", "", "", "", "", "", "", new Vector3(), "", "", "", "", -1, new Vector3(), 0f,
            new Vector3(), Space.World, null, null, false, true, false, 3f, false, "", null, new Vector3(), false, false);
        
        // Moses turns toward "Hebrew", a name that none of the spawn calls in this class create.
        MoveManager.Look(null,  "", null, "Hebrew", "", null, null,  "", new Vector3(),
            null, false,  null,  "Moses");
        yield return DialogManager.Saying("Moses", "Calma meu povo", "Calm down my people");

        MoveManager.Look(null,  "Messenger", null, "", "", null, null,  "", new Vector3(),
            null, false,  null,  "Moses");
        yield return DialogManager.SayingSequence("Moses", "Juntem suas coisas! Preparem-se irmos", "Unpack now! We are going to walk soon",
            "Messenger", "Para onde?", "Where?",
            "Moses", "Vamos todos esperar a orientação do nosso senhor na margem do Mar", "Lets wait God's command", 
            "Moses", "Tenham fé", "Have Faith");
        yield return Waiting(1f);
        // The storm starts just before the second player walk, so it is running during the walk to
        // the beach.
        WeatherManager.StartStorm(10, 5);
        // This walk targets the "Beach" marker with a Vector3.left * 10 offset. The scripted move
        // after it uses the same marker and offset.
        yield return MoveManager.GameplayMoving(0, null, "Moses", null, "", "", "", "Beach", "RedSeaEgypt",   "", null, new Vector3(), Vector3.left * 10, null,null,null,"","",null,"",null,null, 12, "Vá próximo ao Mar Vermelho.", "Go near the Red Sea.",  true);
        yield return MoveManager.Moving(0f, null, false, "", "", "Moses", default(Vector3), null, null, "", null,
            "Beach",  "RedSeaEgypt", "", "", "", "", "", "", "", default(Vector3), "", "", "", "", -1, Vector3.left * 10, 0f,
            new Vector3(), Space.World, null, null, false, false, false, 2f, false, "", null, new Vector3(), false, false);
        
        // Moses is turned to face Vector3.right, the same direction passed to MoveThem below.
        MoveManager.Look(null,  "Moses", null, "", "", null, null,  "", new Vector3(),
            null, false,  null,  "", "", "", "", new Vector3(), Vector3.right);
        CameraFollow.CamFollow(false, null, "Moses", null, 0);

        // MoveThem is not yielded, so it only starts here and Staging goes straight on to the
        // camera call and the 4 second wait.
        MoveManager.MoveThem(0, "", "", 5, null, "Moses",null , new Vector3(),null,new Vector3(),null ,null,  "Moses", "", "", "", "",
                             "", -1, "", "", "", "", new Vector3(), "", new Vector3(), Space.World, 6, false, true, 4, false, true,
                             null, Vector3.right, false);
        // The camera follow is set on Moses again after the group move starts, with the same
        // arguments as the earlier call.
        CameraFollow.CamFollow(false, null, "Moses", null, 0);
        yield return Waiting(4);
        // The closing narration has three Portuguese and English pairs, and the stage's Staging
        // coroutine ends when it finishes.
        yield return NarrativeManager.NarrativeSequence("Por que clamas a mim? Dize aos filhos de Israel que marchem.", "Why are you crying out to me? Tell the Israelites to move on.",
            "E tu, levanta a tua vara, e estende a tua mão sobre o mar.", "Raise your staff and stretch out your hand over the sea to divide the water.",
            "e fende-o, para que os filhos de Israel passem pelo meio do mar em seco. Êxodo 14:16",
            "so that the Israelites can go through the sea on dry ground. Exodus 14:16");
    }
}
