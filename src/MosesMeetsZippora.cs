using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class MosesMeetsZippora : Stage
{
    public MosesMeetsZippora() { }
    // Entry level
    public override string StartChunk { get { return "MiddleDesert"; }}
    // Change Title Based On Current Language
    public override DataLocalized GetTitle { get { return new DataLocalized("Conhecendo Zípora","Meeting Zippora") ; }}
    // Change About Based On Current Language
    public override DataLocalized GetAbout { get { return new DataLocalized("Moisés está perdido no deserto e enfrenta um desafio!", "Moses is lost at the desert and find a new path!"); }} 
    public override IEnumerator Initializing()
    {
        // Spaw chars
        CharacterManager.SpawnMultiple(recipes: new[] { "MosesYoung", "Donkey" }, offset_arrayxz: new[] { new Vector2(0f, 0f), new Vector2(0f,-3f) }, look: Vector3.right, spot: "ToExitMiddle", spotScenario: "MiddleDesert"); // Spawn Moses, Donkey
        // offset puts the sisters 15 units forward of the chunk spawn point, and Gisele stands a
        // further (4,5) from Zippora.
        CharacterManager.SpawnMultiple(recipes: new[] { "Zippora", "Gisele"}, offset_arrayxz: new[] { new Vector2(0f, 0f), new Vector2(4f,5f) }, offset: Vector3.forward*15f, look: Vector3.back, spot: "Well", spotScenario: "MiddleDesert"); // Spawn Zippora, Gisele
        // A single character name with several offset_arrayxz entries spawns one bandit per entry, and
        // each is named with an index suffix.
        CharacterManager.SpawnMultiple(recipe: "Bandit", offset_arrayxz: new[] { new Vector2(0f, 0f), new Vector2(5f,4f) }, offset: Vector3.right * 20f, look: Vector3.left, spot: "Well", spotScenario: "MiddleDesert"); // Spawm Bandit
        // This short wait gives the spawns a frame to settle before Staging begins.
        yield return Waiting(0.1f);
    }
    public override IEnumerator Staging()
    {
        /// -------------- Staging Here

        /// <summary>
        /// Moses - I am lost.
        /// </summary>
        yield return DialogManager.Saying("Moses", "Esse deserto é enorme e estou ficando com sede e fome!", "This desert is immense and I am thirsty and hungry!");
        /// <summary>
        /// Move Donkey to Well
        /// </summary>
        MoveManager.Move(nickname: "Donkey", spot: "Well", spotScenario: "MiddleDesert", offset: Vector3.back * 15f + Vector3.left * 3f);
        yield return DialogManager.Saying("Moses", "Espere por mim burro..", "Wait for me donkey...");
        // The player controls this move, so the next lines play while Moses crosses. Nothing goes
        // on until WaitingGameplayMove below reports that he has arrived.
        MoveManager.GameplayMove(nickname: "Moses", offset: Vector3.left * 15f, spot: "Well", spotScenario: "MiddleDesert", helpbra: "Atravesse o deserto em busca de água!", helpusa: "Cross the desert to find water!");
        yield return Waiting(1f);
        yield return DialogManager.SayingSequence(new[] { "Moses", "Minha vida só piora..", "My life only gets worse..", "Moses", "Irei morrer nesse deserto?", "Will I die in this desert?" });
        yield return MoveManager.WaitingGameplayMove();
        yield return Waiting(1f);
        // Bring Moses to middle
        CameraFollow.CamFollow(nickname: "Moses");
        // Move Moses down
        yield return MoveManager.Moving(nickname: "Moses", spot: "Well", spotScenario: "MiddleDesert", offset: Vector3.back * 10f);
        // Move Zippora Foward
        MoveManager.Move(nickname: "Zippora", dirSpace: Space.Self, dir: Vector3.forward * 10f);
        // Move Bandit to Stop
        yield return MoveManager.MovingThem(nicknameThem: "Bandit", dir_array: new[] {Vector3.left* 3f, Vector3.left*15f});
        // Zippora look at Bandit
        MoveManager.Look(nickname: "Zippora", toNickname:"Bandit_0");
        // Zippora / Bandit Argue
        yield return DialogManager.SayingSequence(new[] {"Zippora", "Chegamos primeiro, espera e poderá pegar água!", "We got here first, wait and you can take the water too!",
         "Bandit_0", "Estou com pressa! Saiam!", "I am in hurry! Get out!"});
        // Zippora follow
        CameraFollow.CamFollow(nickname: "Zippora");
        // Move Zippora to pos
        yield return MoveManager.MovingThem(nicknames: new[] { "Gisele", "Zippora"},
            dir:Vector3.forward * 10f, dirSpace: Space.Self);
        // Moses and the donkey are given no target, so they shift by this direction from where they
        // stand.
        yield return MoveManager.MovingThem(nicknames: new[] { "Moses", "Donkey" },
            dir: Vector3.right * 10f);
        MoveManager.Look(nicknames: new[] { "Moses", "Zippora" }, toNickname: "Bandit_0");
        yield return DialogManager.SayingSequence(new[] { "Zippora", "Estamos no nosso direito aqui.", "We got here first, wait and you can take the water too!",
            "Moses", "O q-q-que acontece aqui?", "What is happening?",
            "Bandit_0","Queremos pegar água agora!", "It is not your businness, the Well is ours only!",
            "Zippora",  "Isso é injusto!", "This is not fair!",
            "Bandit_0", "Saiam da minha frente!", "Get out!",
            "Moses", "Não!", "No!" });
        // Stop following
        CameraFollow.CamStopFollow();
        MoveManager.Look(nickname: "Moses", toNickname: "Bandit_0");
        // The bandit's name takes the index suffix from the "Bandit" spawn group; "Bandit_0" is
        // the first entry of offset_arrayxz, and any line aimed at it depends on that order.
        yield return MoveManager.Moving(nickname: "Bandit_0", toNickname: "Moses", offset: Vector3.right * 1f);
        MoveManager.Look(nickname: "Bandit_0", toNickname: "Moses");
        // The fight starts only after the approach has finished, and the retreat dialogue waits
        // for the fight to end.
        yield return FightController.Fighting("Moses", "Bandit_0");
        yield return DialogManager.Saying("Bandit_0", "Vamos fugir!", "Lets go away!");
        // The whole "Bandit" group is moved, not just Bandit_0, and deactivateAtEnd removes them once
        // they are 60 units to the right, so nobody is left in the scene afterwards.
        MoveManager.MoveThem(nickname: "Bandit", deactivateAtEnd: true, dir: Vector3.right * 60f);
        // This is a fixed two-second pause while the bandits run off in the background, since
        // MoveThem is not awaited.
        yield return Waiting(2f);
        // stoppingDistance 3 keeps the four characters from stacking on the Well anchor. Each
        // offset_array entry matches the character at the same index: the sisters are at z +3 and
        // Moses and the donkey at z -3, so the two pairs face each other across the well.
        yield return MoveManager.MovingThem(nicknames: new[] { "Zippora", "Gisele", "Moses", "Donkey" }, stoppingDistance: 3f,
            offset_array: new[] { new Vector3(10f, 0f, 3f), new Vector3(15f, 0f, 3f), new Vector3(5f, 0f, -3f), new Vector3(10f, 0f, -3f) },
            spotScenario: "MiddleDesert", spot: "Well");
        MoveManager.Look(nickname: "Zippora", toNickname: "Moses");
        MoveManager.Look(nickname: "Gisele", toNickname: "Donkey");
        yield return DialogManager.SayingSequence(new[] { "Gisele", "Obrigado Moço!", "Thank you!",
            "Zippora", "Você está bem?", "Are you fine?",
            "Moses", "Sim, só alguns arranhões.", "Yes, only small bruises",
            "Zippora", "Prazer em te conhecer, me chamo Zípora essa é minha irmã!", "Nice to meet you, my name is Zippora and that is my sister Gisele!",
        "Zippora", "Por que não vem conosco a Midiã onde meu pai tem terras.", "Why don't you come with us to Midian? We need your help",
        "Gisele", "Com certeza iria nos ajudar muito!", "Sure there is much work and few men to help us!",
        "Zippora", "Eu insisto!", "I insist!"});
        // The donkey goes to 2 units behind Zippora so it sits between the speakers before Moses turns to it.
        yield return MoveManager.Moving(nickname: "Donkey", toNickname: "Zippora", offset: Vector3.back*2f);
        yield return MoveManager.Looking(nickname: "Moses", toNickname: "Donkey");
        yield return DialogManager.SayingSequence(new[] { "Moses", "Sim vamos então!", "Yes lets go!",
            "Moses", "Vou descansar! Chega de confusão! Quero Paz!", "I will rest! Peace! Stop these fights already"
        });
        // This exit is not awaited, so everyone walks 40 units to the right during the final
        // two-second wait, and Staging ends while they are still moving.
        MoveManager.MoveThem(nicknames: new[] { "Moses", "Donkey", "Zippora", "Gisele" },
    dir: Vector3.right * 40f);
        yield return Waiting(2f);
    }
}
