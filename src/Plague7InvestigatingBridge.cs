/*
 * Defines one scripted story stage that spawns its cast and then plays a short cutscene around a
 * broken bridge in the NiloRiverEntrance chunk. The property overrides give the stage's start
 * chunk, a fixed false flag and two-language title and description texts. Initializing spawns
 * three Guards near the Entrance point and one EgyptianMan near BridgeEnd, then pauses briefly.
 * Staging uses those characters by instance names such as Guard_0, Guard_2 and Egyptian_0 to run
 * walks, dialogue, a player-driven walk to the bridge and the Egyptian's exit. It therefore
 * depends on the spawns in Initializing having already taken place.
 */
using UnityEngine;
using System.Collections;

public class Plague7InvestigatingBridge : Stage {

    /// <summary>
    /// The same chunk name is passed to every spawn and to the gameplay walk in Staging, so a
    /// change here should be matched in those calls to keep the cast in the stage's starting chunk.
    /// </summary>
    public override string StartChunk {
        get {
            return "NiloRiverEntrance";
        }
    }

    /// <summary>
    /// Returns a constant false, so every read gives the same value whatever the stage's state.
    /// </summary>
    public override bool allowScenarioCharacters {
        get {
            return false;
        }
    }

    /// <summary>
    /// A new DataLocalized is built on every read, with the Portuguese text first and the English
    /// text second, the same order used by the dialogue triples below.
    /// </summary>
    public override DataLocalized GetTitle {
        get {
            return new DataLocalized("Investigando a ponte", "Investigating Brigde");
        }
    }

    /// <summary>
    /// Like the title, this builds a fresh two-language pair each time it is read, with the
    /// Portuguese text before the English one.
    /// </summary>
    public override DataLocalized GetAbout {
        get {
            return new DataLocalized("A Sétima Praga com chuvas de granizo e fogo", "The seventh  Plague with storms, hails and fire");
        }
    }

    /// <summary>
    /// Spawns four characters one after another with no waits between them, and then yields a
    /// single half-second wait. Only the prefab, the anchor point name, the chunk name, the start
    /// offset, the look direction and one late boolean flag differ between the calls. The other
    /// arguments are empty strings, nulls, zero vectors or fixed values.
    /// </summary>
    public override IEnumerator Initializing() {

        // The first Guard starts exactly on the Entrance point, offset Vector3.zero, and looks
        // along Vector3.back. It is the only spawn that passes true in the late flag just after
        // the first Vector3.zero that follows the look options. The other three pass false there.
        CharacterManager.Spawn(
            null,
            string.Empty,
            "Guard",                //Prefab
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            null,
            string.Empty,
            null,
            string.Empty,
            string.Empty,
            null,
            null,
            null,
            null,
            null,
            null,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            null,
            string.Empty,
            "Entrance",
            "NiloRiverEntrance",
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            string.Empty,
            string.Empty,
            string.Empty,
            -1,
            false,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            false,
            Vector3.zero,           //Start at chunk position
            new Vector2(),
            0f,
            0f,
            0f,
            null,
            Vector3.back,           //Look position
            false,
            true,
            true,
            1f,
            true,
            Vector3.zero,
            string.Empty,
            null,
            string.Empty,
            true,
            Vector3.zero,
            1f,
            false,
            false
            );

        // The second Guard uses the same Entrance point, shifted by Vector3.right * 4, which gives
        // an offset of (4, 0, 0). It faces back like the first Guard, so the two stand side by
        // side four units apart.
        CharacterManager.Spawn(
            null,
            string.Empty,
            "Guard",                //Prefab
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            null,
            string.Empty,
            null,
            string.Empty,
            string.Empty,
            null,
            null,
            null,
            null,
            null,
            null,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            null,
            string.Empty,
            "Entrance",
            "NiloRiverEntrance",
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            string.Empty,
            string.Empty,
            string.Empty,
            -1,
            false,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            false,
            Vector3.right * 4f,     //Start at chunk position
            new Vector2(),
            0f,
            0f,
            0f,
            null,
            Vector3.back,           //Look position
            false,
            true,
            true,
            1f,
            true,
            Vector3.zero,
            string.Empty,
            null,
            string.Empty,
            false,
            Vector3.zero,
            1f,
            false,
            false
            );

        // The third Guard starts at right * 3 plus back * 30, which is the offset (3, 0, -30). It
        // faces Vector3.forward, toward the first two Guards, which face back toward it.
        CharacterManager.Spawn(
            null,
            string.Empty,
            "Guard",                                                    //Prefab
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            null,
            string.Empty,
            null,
            string.Empty,
            string.Empty,
            null,
            null,
            null,
            null,
            null,
            null,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            null,
            string.Empty,
            "Entrance",
            "NiloRiverEntrance",
            string.Empty,
            string.Empty,
            string.Empty,
            Vector3.zero,
            string.Empty,
            string.Empty,
            string.Empty,
            -1,
            false,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            false,
            (UnityEngine.Vector3.right * 3f) + (UnityEngine.Vector3.back * 30),        //Start at chunk position
            new Vector2(),
            0f,
            0f,
            0f,
            null,
            UnityEngine.Vector3.forward,                                //Look position
            false,
            true,
            true,
            1f,
            true,
            Vector3.zero,
            string.Empty,
            null,
            string.Empty,
            false,
            Vector3.zero,
            1f,
            false,
            false
            );


        // The EgyptianMan is the only character anchored to BridgeEnd instead of Entrance. Its
        // offset is back * 3 plus left * 2, which is (-2, 0, -3), and it faces forward. The later
        // gameplay walk targets this same BridgeEnd point.
        CharacterManager.Spawn(
          null,
          string.Empty,
          "EgyptianMan",                                                    //Prefab
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          null,
          string.Empty,
          null,
          string.Empty,
          string.Empty,
          null,
          null,
          null,
          null,
          null,
          null,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          Vector3.zero,
          null,
          string.Empty,
          "BridgeEnd",
          "NiloRiverEntrance",
          string.Empty,
          string.Empty,
          string.Empty,
          Vector3.zero,
          string.Empty,
          string.Empty,
          string.Empty,
          -1,
          false,
          string.Empty,
          string.Empty,
          string.Empty,
          string.Empty,
          false,
          UnityEngine.Vector3.back * 3 + UnityEngine.Vector3.left * 2,      //Start at chunk position
          new Vector2(),
          0f,
          0f,
          0f,
          null,
          UnityEngine.Vector3.forward,                                      //Look position
          false,
          true,
          true,
          1f,
          true,
          Vector3.zero,
          string.Empty,
          null,
          string.Empty,
          false,
          Vector3.zero,
          1f,
          false,
          false
          );


        // Waits half a second after all four spawn calls have been issued, before Initializing
        // reports completion.
        yield return Waiting(0.5f);

    }


    /// <summary>
    /// Each step that is yielded finishes before the next one starts. The two Move calls and the
    /// Look call are not yielded, so they start and the script moves straight on while they play
    /// out.
    /// </summary>
    public override IEnumerator Staging() {

        // Yielded, so the opening dialogue waits until Guard_2 has finished moving in relation to
        // Guard_0. The 6f passed late in the call is the only numeric setting besides the zero
        // delay.
        yield return MoveManager.Moving(
                    0f,
                    null,
                    false,
                    string.Empty,
                    string.Empty,
                    "Guard_2",
                    Vector3.zero,
                    null,
                    null,
                    "Guard_0",
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    Vector3.zero,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    -1,
                    Vector3.zero,
                    0f,
                    Vector3.zero,
                    Space.World,
                    null,
                    null,
                    true,
                    false,
                    false,
                    6f,
                    false,
                    string.Empty,
                    null,
                    Vector3.zero,
                    false,
                    false
        );

        // SayingSequence takes triples of speaker name, Portuguese line and English line. Two
        // triples give two lines here, both spoken by Guard_2.
        yield return DialogManager.SayingSequence(
    
            "Guard_2", "Parece que aconteceu um acidente na ponte!", "It seems it is an accident in the bridge!",
            "Guard_2", "Vou reportar ao Faraó!", "I am going to report to the pharaoh!"
            
        );

        //Guarda vai informar o Faraó
        MoveManager.Move(
                    0f,
                    null,
                    string.Empty,
                    "Guard_2",               //Character
                    new UnityEngine.Vector3(),
                    null,
                    null,
                    string.Empty,
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    -1,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    new UnityEngine.Vector3(),
                    string.Empty,
                    new UnityEngine.Vector3(),
                    0f,
                    Vector3.forward * 40f,
                    Space.World,
                    null,
                    true,
                    false,
                    false,
                    2f,
                    false,
                    null,
                    new UnityEngine.Vector3(),
                    true,
                    false
        );


        // Guard_2's Move, which carries a world-space Vector3.forward * 40 displacement, is not
        // yielded. So this exchange between Guard_0 and Guard_1 starts while Guard_2 is still
        // walking away.
        yield return DialogManager.SayingSequence(
    
            "Guard_0", "Bem, vou ver se alguém precisa de ajuda!", "I am going to see if anyone needs help",
            "Guard_1", "Certo, vou ficar guardando portão frontal aqui", "I guard here while you are gone"
            
        );


        //Guarda vai ver o problema
        yield return MoveManager.GameplayMoving(
                    0f,
                    null,
                    "Guard_0",
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    "BridgeEnd",
                    "NiloRiverEntrance",
                    string.Empty,
                    null,
                    new UnityEngine.Vector3 (),
                    new UnityEngine.Vector3(),
                    null,
                    null,
                    null,
                    string.Empty,
                    string.Empty,
                    null,
                    string.Empty,
                    null,
                    null,
                    8f,
                    "Vá investigar a ponte quebrada ao sul.",
                    "Go investigate the broken bridge south.",
                    true,
                    string.Empty,
                    false
        );



        // This exchange runs only after the yielded GameplayMoving returns. That call sends
        // Guard_0 to BridgeEnd in the same chunk and shows the objective text in both languages,
        // so the timing here depends on the player finishing that walk.
        yield return DialogManager.SayingSequence(
    
            "Guard_0", "O que houve? Está tudo bem?!", "What happened? Is everything alright?",
            "Egyptian_0", "Estou bem, mas a ponte quebrou!", "I am fine though the bridge is broken"
            
        );

        // Turns Egyptian_0 toward world Vector3.left (-x), passing 0.5f as the only timing
        // argument. It is not yielded, so the next lines can begin while the turn is still
        // playing.
        MoveManager.Look(
                    null, 
                    "Egyptian_0",
                    null,
                    string.Empty,
                    string.Empty,
                    null,
                    null,
                    string.Empty,
                    new UnityEngine.Vector3(),
                    null,
                    false,
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    new UnityEngine.Vector3(),
                    UnityEngine.Vector3.left,
                    null,
                    false,
                    Space.World,
                    0.5f,
                    false
        ) ;


        // Three triples give Egyptian_0 three lines in a row before the exit below.
        yield return DialogManager.SayingSequence(
    
            "Egyptian_0", "Fortes ondas estão vindo...", "Strong waves coming...",
            "Egyptian_0", "Parece que é uma tempestade vindo ao oeste", "A storm is coming from west!",
            "Egyptian_0", "Nunca vi algo assim, vou me proteger em casa!", "Never seen something like that! I am out!"
            
        );


        //Egípcio vai voltar pra oaso
        CameraFollow.CamStopFollow();

        // The camera follow is stopped just before this call, so the camera stays in place while
        // Egyptian_0 walks off. The walk uses the same world-space forward * 40 displacement and
        // 2f value as Guard_2's exit. The call is not yielded, so nothing waits for the walk to
        // finish.
        MoveManager.Move(
                    0f,
                    null,
                    string.Empty,
                    "Egyptian_0",            //Character
                    new UnityEngine.Vector3(),
                    null,
                    null,
                    string.Empty,
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    -1,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    new UnityEngine.Vector3(),
                    string.Empty,
                    new UnityEngine.Vector3(),
                    0f,
                    Vector3.forward * 40f,
                    Space.World,
                    null,
                    true,
                    false,
                    false,
                    2f,
                    false,
                    null,
                    new UnityEngine.Vector3(),
                    true,
                    false
        );


        // This two-second wait is the only delay after the Egyptian's unyielded move, so Staging
        // ends two seconds after that walk starts, whether or not the walk has finished.
        yield return Waiting(2);

    }

}
