/*
 * A scripted story stage. Initializing places young Moses, Aarao, a guard, and groups of slaves
 * and boys near Aarao. Staging then plays the scene as one coroutine: Moses walks in, the guard
 * shouts at Aarao, Moses steps in and fights the guard, and Aarao, Moses and Donkey run off. Each
 * yielded call finishes before the next step starts. Calls that are not yielded (MoveThem, Move,
 * Look) only start their action, and the script carries on at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MosesKillingAnEgyptian: Stage {
    public MosesKillingAnEgyptian(){}

    public override string StartChunk => "HebrewVillage";
    public override bool allowScenarioCharacters => false;
    /// <summary>
    /// DataLocalized takes the Portuguese text first and the English text second.
    /// </summary>
    public override DataLocalized GetTitle { get {return new DataLocalized("Moisés salva seu irmão","Moses saves his brother");}}
    public override DataLocalized GetAbout { get {return new DataLocalized("Moisés comete um crime que mudurá sua vida pra sempre","Moses trying to help hebrews commit a crime and need to run");}}
    
    public override IEnumerator Initializing() {
        var mosesYoung = "MosesYoung";

        // Moses starts at z = +10 and the guard at z = -15, so Moses has to cover about 25 units
        // to reach the group.
        CharacterManager.Spawn(recipe: mosesYoung,
            position: Vector3.forward * 10,
            look: Vector3.back);

        CharacterManager.Spawn(recipe: "Aarao",
            position: Vector3.back * 20,
            look: Vector3.back);
        
        var guard = "Guard";
        CharacterManager.Spawn(recipe: guard,
            position: Vector3.back * 15,
            look: Vector3.back);

        var hebrewSlave = "HebrewSlave";
        // The slaves are placed relative to the character nicknamed Aarao, offset one unit back.
        CharacterManager.SpawnMultiple(recipe: hebrewSlave,
            toNickname: "Aarao",
            offset: Vector3.back);
        
        CharacterManager.SpawnMultiple(recipe: "HebrewBoy",
            toNickname: "Aarao",
            offset: Vector3.back);
        
        yield return Waiting(0.1f);
    }
    public override IEnumerator Staging() {
        yield return MoveManager.Moving(nickname: "Moses",point: Vector3.back*15);
        yield return CameraFollow.CamFollowing(nickname: "Guard");
        // The array is read in triples of speaker, Portuguese line and English line, matching the
        // DataLocalized order.
        yield return DialogManager.SayingSequence(new []{"Guard","Escravos!","Slaves!","Guard","Vamos! Trabalhar! Trabalhar!","Lets go! To work!"});
        // Space.Self makes the 35-unit forward step relative to each Hebrew's own facing, not the
        // world axis.
        MoveManager.MoveThem(nickname:"Hebrew",dir: 35*Vector3.forward, dirSpace: Space.Self);
        // Each of the two targets gets a random offset within a range of 5, so they do not all end
        // on the same point.
        yield return MoveManager.MovingThem(nicknames: new []{"Guard","Aarao"},point:Vector3.back*15,randomOffsetRange: 5f);
        MoveManager.Look(nickname:"Guard", toNickname: "Aarao");
        yield return DialogManager.SayingSequence(new []{"Guard","Escravo porque parou?",
            "Why did you stop?","Aarao","Estou muito cansado! Não aguento mais!",
            "I am tired! I can't anymore!","Guard","Quer apanha mais escravo?","Are you willing to suffer more?",
            "Aarao","Meu nome é Aarão, não por favor eu suplico!","My name is Aarao, please help me!"});
        // Moses stops 1.5 units to the guard's right, close enough to confront him.
        yield return MoveManager.Moving(nickname: "Moses",offset: Vector3.right*1.5f,toNickname: "Guard");
        MoveManager.Look(nickname:"Moses", toNickname: "Guard");
        yield return DialogManager.SayingSequence(new []{"Guard","Quem é você?",
            "Who are you?","Moses","Moisés! Principe do Egito!",
            "Moses! An egyptian!","Aarao","Ahh","Ahh"});
        // This move is not yielded, so Aarao steps away while Moses speaks.
        MoveManager.Move(nickname:"Aarao",
            toNickname:"Guard",
            offset: Vector3.right*10);

        yield return DialogManager.Saying("Moses","Não faça nada a ele!","Stop bothering him!");
        // Both turn together toward Moses as the fight begins.
        MoveManager.Look(nicknames: new []{"Aarao","Guard"}, toNickname: "Moses");
        // The fight is awaited, so the thanks dialog starts only after the fight coroutine ends.
        yield return FightController.Fighting(selfNickname: "Moses",opponentNickname: "Guard");
        yield return Waiting(1);
        yield return MoveManager.Moving(nickname: "Aarao",offset: Vector3.back*3,toNickname: "Moses");
        yield return DialogManager.SayingSequence(new []{"Aarao","Obrigado meu irmão você me salvou.","Thank you brother.","Moses","Eu só fiz o que achei certo.","I only did what it felt right.","Aarao","Você precisa fugir! Faraó irá mandar lhe matar!","You need to escape! The pharaoh is going to kill you!"});
        // This run is not yielded, so the 4-second wait below gives it time to play before Staging
        // returns.
        MoveManager.MoveThem(nicknames: new []{"Aarao","Moses","Donkey"},point: Vector3.forward*30, randomOffsetRange: 5, isRunning: true);
        yield return Waiting(4);
    }
}
