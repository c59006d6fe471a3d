using UnityEngine;

/// <summary>
/// Farewell stage: the family says goodbye, the player leads Moses to the sheep and the exit, picks
/// the mountain, and the flock and Moses leave.
/// </summary>
public class MosesLeavingJetroFarm : Stage
{
    #region Stage
    public override string StartChunk => Chunks.JetroHouse;

    public override DataLocalized GetTitle => new DataLocalized("Casa de Jetro", "Jetro's house");

    public override DataLocalized GetAbout => new DataLocalized("Moisés deixa a fazenda de Midiã para pastorar alguns dias", "Moses is on Jetro's house preparing for shepherd for some time");
    #endregion

    #region Nodes
    public override System.Collections.IEnumerator Initializing()
    {
        CharacterManager.SpawnMultiple(sampleNames: new string[] { Characters.Moses, 
            Characters.Zippora, 
            Characters.Jetro, 
            Characters.Donkey, 
            Characters.Gershom, 
            Characters.Eliezer },

            pointKey: "FrontHouse",
            chunk: Chunks.JetroHouse,
            
            newPoints: new Vector2[]{
                new Vector2(-5,0), 
                new Vector2(-4,-4), 
                new Vector2(0,0),  
                new Vector2(5,5), 
                new Vector2(2,-4),
                new Vector2(-2,-6)},

            looks: new Vector3[]{Vector3.right, Vector3.forward, Vector3.left, Vector3.left, Vector3.left, Vector3.left});

        CharacterManager.SpawnMultiple(sampleName: Characters.Sheep,
            pointKey: "NearHouse",
            chunk: Chunks.JetroHouse,
            offset: Vector3.back * 2,
            radius: 3,
            keepSpriteAlive: true,
            amount: 4,
            sortingOrder: -1);

        // Yields briefly so the spawned characters exist before Staging starts moving or talking
        // to them.
        yield return Waiting(0.1f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        InteractionManager.AddInteractionSequence(new string[]{Chars.Jetro, "Siga seu caminho meu filho.", "Follow your path my son", Chars.Jetro, "Grandes feitos lhe aguardam.", "Good luck"});
        InteractionManager.AddInteraction(npcName: Characters.Zippora, "Aproveite para pensar e meditar!", "Take your time to think.");

        yield return DialogManager.SayingSequence(new string[]
        {
            Chars.Jetro, "Está tudo preparado Moisés?", "Is  everything prepared?",
            Chars.Zippora, "Tome cuidado Moisés.", "Take care.",
            Characters.Gershom, "Sim!", "Yes!",
            Characters.Eliezer, "Boa sorte!", "Good luck!"
        });

        // Smoothing is turned off before the player-controlled movement, so the camera follows
        // Moses without lag.
        CameraManager.SetCamSettings(isSmooth: false);

        yield return MoveManager.GameplayMoving(character: Characters.Moses, zoom: 8, toObject: Characters.Sheep, partOfSay: "Vá perto das ovelhas tocá-las para pastorar.", partOfSayEn: "Go to the sheeps shepherd them.");

        // The sheep are started toward "Exit" without waiting, so they walk ahead while Moses is
        // led there; the one-second wait gives them a head start.
        MoveManager.MoveThem(targetName: Characters.Sheep, speed: 5, pointKey: "Exit", chunk: Chunks.JetroHouse, lookAtTarget: true);
        yield return Waiting(1);

        yield return MoveManager.GameplayMoving(character: Characters.Moses, pointKey: "Exit", chunk: Chunks.JetroHouse,
            partOfSay: "Vá para saída da fazenda de Jetro para começar o pastareio.",
            partOfSayEn: "Exit Jetro's Farm to start shepherd.");

        yield return Waiting(1);

        // Mount choice
        yield return ChoiceController.GameplayChoice(question: "Choose the right mount where Moses go Shepherd",
            questionPt: "Escolha o monte onde moisés deve pastorar", 1, choicesEn: new[]{"Hor", "Sinai", "Nebo"});

        yield return DialogManager.Saying(Characters.Moses, "Sim monte sinai.", "Indeed Mount Sinai");

        // Sheep move at speed 5 and Moses at 2 along the same 30-unit leftward offset, so the
        // flock pulls ahead.
        MoveManager.MoveThem(targetName: Characters.Sheep, speed: 5, direction: Vector3.left * 30);

        MoveManager.Move(targetName: Characters.Moses, direction: Vector3.left * 30, speed: 2);

        // Holds the stage open for two seconds while they walk off, since neither move is awaited.
        yield return Waiting(2);
    }

    #endregion
}
