/*
 * Sets up and runs a story stage at Jetro's house. Initializing spawns six named characters around
 * one spot and four sheep near another, then Staging plays the scene. Staging registers later
 * interactions and runs an opening dialogue. It then waits for the player to walk Moses to the
 * sheep and then to the exit, with the sheep sent ahead. After a three-option mount choice, Moses
 * replies and walks off left with the sheep.
 */
using UnityEngine;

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
        // The recipes, offsets and look directions are listed in matching order, so the first
        // entry of each array is Moses at (-5,0) facing right, and the third is Jetro at the spot
        // itself.
        CharacterManager.SpawnMultiple(recipes: new string[] { Characters.Moses, 
            Characters.Zippora, 
            Characters.Jetro, 
            Characters.Donkey, 
            Characters.Gershom, 
            Characters.Eliezer },

            spot: "FrontHouse",
            spotScenario: Chunks.JetroHouse,
            
            offset_arrayxz: new Vector2[]{
                new Vector2(-5,0), 
                new Vector2(-4,-4), 
                new Vector2(0,0),  
                new Vector2(5,5), 
                new Vector2(2,-4),
                new Vector2(-2,-6)},

            look_array: new Vector3[]{Vector3.right, Vector3.forward, Vector3.left, Vector3.left, Vector3.left, Vector3.left});

        // Four sheep spawn two units back from NearHouse, each with extra random offset bounded by
        // randomOffsetRangeMax.
        CharacterManager.SpawnMultiple(recipe: Characters.Sheep,
            spot: "NearHouse",
            spotScenario: Chunks.JetroHouse,
            offset: Vector3.back * 2,
            randomOffsetRangeMax: 3,
            total: 4);

        yield return Waiting(0.1f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        // These interactions are only registered here, not played; entries run as speaker,
        // Portuguese text, English text.
        InteractionManager.AddInteractionSequence(new string[]{Chars.Jetro, "Siga seu caminho meu filho.", "Follow your path my son", Chars.Jetro, "Grandes feitos lhe aguardam.", "Good luck"});
        InteractionManager.AddInteraction(nickname: Characters.Zippora, "Aproveite para pensar e meditar!", "Take your time to think.");

        // Same triple layout: speaker, Portuguese line, English line.
        yield return DialogManager.SayingSequence(new string[]
        {
            Chars.Jetro, "Está tudo preparado Moisés?", "Is  everything prepared?",
            Chars.Zippora, "Tome cuidado Moisés.", "Take care.",
            Characters.Gershom, "Sim!", "Yes!",
            Characters.Eliezer, "Boa sorte!", "Good luck!"
        });

        // Camera settings are applied with defaults just before the player takes control.
        CameraManager.SetCamSettings();

        yield return MoveManager.GameplayMoving(nickname: Characters.Moses, toNickname: Characters.Sheep, helpbra: "Vá perto das ovelhas tocá-las para pastorar.", helpusa: "Go to the sheeps shepherd them.");

        // The sheep's move is not awaited; the one-second wait gives them a head start before
        // Moses is sent to Exit.
        MoveManager.MoveThem(nickname: Characters.Sheep, spot: "Exit", spotScenario: Chunks.JetroHouse);
        yield return Waiting(1);

        yield return MoveManager.GameplayMoving(nickname: Characters.Moses, spot: "Exit", spotScenario: Chunks.JetroHouse,
            helpbra: "Vá para saída da fazenda de Jetro para começar o pastareio.",
            helpusa: "Exit Jetro's Farm to start shepherd.");

        yield return Waiting(1);

        // Mount choice
        yield return ChoiceController.GameplayChoice(titleusa: "Choose the right mount where Moses go Shepherd",
            titlebra: "Escolha o monte onde moisés deve pastorar", 1, options: new[]{"Hor", "Sinai", "Nebo"});

        // Moses's reply is fixed and does not read the choice result.
        yield return DialogManager.Saying(Characters.Moses, "Sim monte sinai.", "Indeed Mount Sinai");

        // Sheep and Moses walk along the same 30-unit leftward offset.
        MoveManager.MoveThem(nickname: Characters.Sheep, dir: Vector3.left * 30);

        MoveManager.Move(nickname: Characters.Moses, dir: Vector3.left * 30);

        // Neither leftward move is awaited, so this wait is the only time given to them before
        // Staging returns.
        yield return Waiting(2);
    }

    #endregion
}
