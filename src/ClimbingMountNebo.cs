using UnityEngine;
using System.Collections;

public class ClimbingMountNebo : Stage
{
    public ClimbingMountNebo() { }

    /// <summary>
    /// Name of the chunk the stage begins in; the moves below also use it as their starting pos and
    /// pivot.
    /// </summary>
    public override string StartChunk => "MountNeboEntrance";
    public override DataLocalized GetTitle => new DataLocalized("Subindo Monte", "Climbing Mount");
    public override DataLocalized GetAbout => new DataLocalized("Moisés é abençoado como sendo o primeiro a ver Canaã ao horizonte.", "Moses is blessed for being the first to see Canaan at the horizon.");
    public override IEnumerator Initializing()
    {
        // So we initialize our characters...
        CharacterManager.Spawn(recipe: "Moses");
        // Moses keeps his world position, while Joshua is placed 3 units back so the two do not
        // spawn on the same spot.
        CharacterManager.Spawn(recipe: "Joshua", position: Vector3.back * 3f);


        // A short pause after spawning, before Staging begins.
        yield return Waiting(0.1f);
    }
    public override IEnumerator Staging()
    {
        // Moses and Joshua are on stage.
        yield return MoveManager.Looking(nickname: "Moses", toNickname: "Joshua");

        // The sequence is read in triples of speaker, Portuguese line and English line, so every
        // entry needs all three strings in that order.
        yield return DialogManager.SayingSequence(
                "Moses",
                "Josué, venha comigo",
                "Joshua, come with me",
                "Moses",
                "Subiremos o monte",
                "We are going to climb the mount");

        yield return MoveManager.GameplayMoving(
            nickname: "Moses",
            spotsScenario: "MountNeboEntrance",
            toNickname: string.Empty,
            spots: new string[] { "ClimbingFirstCorner", "ClimbingMiddle" },
            followerNickname: "Joshua");



        // Joshua is placed after Moses's gameplay move has finished, so his position and rotation
        // match the state that move leaves behind.
        MoveManager.SetCharacterPosRot(nickname: "Joshua");



        yield return MoveManager.WaitingToMove(nickname: "Joshua");

        // We move moses to the middle of the mount to a new position leaded by his friend.
        MoveManager.Move(nickname: "Moses", spot: "ClimbingMiddle", spotScenario: "MountNeboEntrance");

        // Reunificado corre para ir ate o amigo no meio do monte
        MoveManager.Move(nickname: "Joshua", spot: "ClimbingMiddle", spotScenario: "MountNeboEntrance", offset: Vector3.right * 3f, running: true);



        // Both moves above are started without waiting, so this waits on the two ids together and
        // the pair arrive at the middle in parallel.
        yield return MoveManager.WaitingToMove(nicknames: new string[] { "Moses", "Joshua" });
        // Ao mesmo tempo eles ficam proximos e um do lado do outro olhando na mesma direção.
        MoveManager.Look(nicknames: new string[] { "Moses", "Joshua" }, dir: Vector3.back);

        yield return DialogManager.SayingSequence(

        "Joshua",
        "Esse morro é realmente alto!",
        "This hill is rally high!",
        "Joshua",
        "Aposto que dará pra ver toda região em volta lá de cima!",
        "I wonder we would se many places from the top of it.",
        "Moses",
        "Estamos quase chegando",
        "We are almost there",
        "Moses",
        "Que caminhada!",
        "What a walk");

        // The gesture started here stays on through the coughing lines until GestureStop below.
        CharacterManager.GestureStart(nickname: "Moses", gesture: "TouchGround");


        yield return DialogManager.SayingSequence(

                "Moses",
                "Cof Cof Cof!",
                "Cof Cof Cof!",
                "Moses",
                "Estou ficando velho para longas caminhadas..",
                "I am too old for long walks");

        CharacterManager.GestureStop(nickname: "Moses", gesture: "TouchGround");

        yield return Waiting(2f);

        // Slows Moses to 0.6 speed before the second climb, so the GameplayMove below runs at the
        // tired pace.
        MoveManager.SetCharacterAttributes(nickname: "Moses", speed: 0.6f);

        // Chegando no __SecondCorner
        MoveManager.GameplayMove(nickname: "Moses",
            spotsScenario: "MountNeboEntrance",
            toNickname: string.Empty,
            spots: new string[] { "ClimbingSecondCorner", "ClimbingEnd" },
            followerNickname: "Joshua");

        // Moses suspira pela caminhada no __SecondCorner

        yield return DialogManager.Saying("Moses",
                                "Cof Cof Cof!",
                                "Cof Cof Cof!");

        // Joshua sem evitar os obstáculos, caminha muito mais rapidamente ao topo do monte.
        yield return MoveManager.WaitingGameplayMove();
        // Joshua's move starts only after WaitingGameplayMove returns, so he walks on from where
        // the gameplay move left him, with the offset of 3 forward and 4 left relative to Moses.
        yield return MoveManager.Moving(nickname: "Joshua", offset: Vector3.forward * 3f + Vector3.left * 4f, toNickname: "Moses");


        // Joshua chega ao destino.
        yield return DialogManager.Saying("Joshua",
                        "Chegamos! Que caminhada!",
                        "We arrived! What a walk!");

        // Joshua e Moses suspiram pela caminhada.

        CharacterManager.GestureStart(nickname: "Moses", gesture: "TouchGround");

        // Joshua e Moses se olham. Moses ainda esta curvado.
        MoveManager.Look(toNickname: "Joshua", nickname: "Moses");

        yield return DialogManager.SayingSequence(

                        "Moses",
                        "Coff! Coff! Coff!",
                        "Coff! Coff! Coff!",

                        "Joshua",
                        "Você está bem Moisés?",
                        "Are you well Moses?",

                        "Moses",
                        "Não se preocupe comigo só preciso tomar um ar.",
                        "Do not worry about me, I just need to rest.",

                        "Moses",
                        "Vá na frente, já te alcanço.",
                        "Go ahead, I will get to you soon.");


        // Joshua caminha longe e fica fora do caminho.
        MoveManager.Move(nickname: "Joshua", dir: Vector3.left * 20f);
        // Holds the scene for two seconds while Joshua walks away, since this Move is not waited
        // on.
        yield return Waiting(2f);

    }
}
