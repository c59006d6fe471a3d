using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MosesKillingAnEgyptian: Stage {
    public MosesKillingAnEgyptian(){}

    public override string StartChunk => "HebrewVillage";
    public override bool allowScenarioCharacters => false;
    public override DataLocalized GetTitle { get {return new DataLocalized("Moisés salva seu irmão","Moses saves his brother");}}
    public override DataLocalized GetAbout { get {return new DataLocalized("Moisés comete um crime que mudurá sua vida pra sempre","Moses trying to help hebrews commit a crime and need to run");}}
    
    public override IEnumerator Initializing() {
        var mosesYoung = "MosesYoung";

        CharacterManager.Spawn(id: mosesYoung,
            position: Vector3.forward * 10,
            rotation: Vector3.back,
            targetPos: Vector3.back * 20);

        var hebrewBoy = "Aarao";
        CharacterManager.Spawn(id: hebrewBoy,
            position: Vector3.back * 20,
            rotation: Vector3.back);
        
        var guard = "Guard";
        CharacterManager.Spawn(id: guard,
            position: Vector3.back * 15,
            rotation: Vector3.back);

        var hebrewSlave = "HebrewSlave";
        CharacterManager.SpawnMultiple(_target: hebrewSlave,
            target: "Aarao",
            xSpread: 4,
            zSpread: 2,
            ySpread: -1,
            position: Vector3.back,
            targetPos: Vector3.right*4);
        
        CharacterManager.SpawnMultiple(id: "HebrewBoy",
            target: "Aarao",
            xSpread: 4,
            zSpread: 2,
            ySpread: -1,
            position: Vector3.back);
        
        // A short wait lets Initializing yield at least once after all the spawns.
        yield return Waiting(0.1f);
    }
    public override IEnumerator Staging() {
        yield return MoveManager.Moving(id: "Moses",destination: Vector3.back*15);
        yield return CameraFollow.CamFollowing(target: "Guard");
        // SayingSequence reads its array in triples: speaker id, Portuguese line, English line.
        // Keep every array length a multiple of three, or the speakers and texts fall out of step.
        yield return DialogManager.SayingSequence(new []{"Guard","Escravos!","Slaves!","Guard","Vamos! Trabalhar! Trabalhar!","Lets go! To work!"});
        // This call is not awaited, so the slaves walk off while the guard and Aarao take their
        // places in the next step.
        MoveManager.MoveThem(target:"Hebrew",position: 35*Vector3.forward, space: Space.Self, stagger: true);
        yield return MoveManager.MovingThem(targets: new []{"Guard","Aarao"},position:Vector3.back*15,spreadZ: 5f);
        MoveManager.Look(id:"Guard", target: "Aarao");
        // Each triple names its speaker first; the guard and Aarao alternate here.
        yield return DialogManager.SayingSequence(new []{"Guard","Escravo porque parou?",
            "Why did you stop?","Aarao","Estou muito cansado! Não aguento mais!",
            "I am tired! I can't anymore!","Guard","Quer apanha mais escravo?","Are you willing to suffer more?",
            "Aarao","Meu nome é Aarão, não por favor eu suplico!","My name is Aarao, please help me!"});
        yield return MoveManager.Moving(id: "Moses",position: Vector3.right*1.5f,target: "Guard");
        MoveManager.Look(id:"Moses", target: "Guard");
        yield return DialogManager.SayingSequence(new []{"Guard","Quem é você?",
            "Who are you?","Moses","Moisés! Principe do Egito!",
            "Moses! An egyptian!","Aarao","Ahh","Ahh"});
        // Not awaited, so Aarao moves while Moses delivers the next line.
        MoveManager.Move(id:"Aarao",
            target:"Guard",
            position: Vector3.right*10);

        yield return DialogManager.Saying("Moses","Não faça nada a ele!","Stop bothering him!");
        // With smooth set to false, both turn at once, so they face Moses before the fight begins.
        MoveManager.Look(ids: new []{"Aarao","Guard"}, target: "Moses", smooth: false);
        yield return FightController.Fighting(mine: "Moses",other: "Guard",fast: true);
        yield return Waiting(1);
        // Aarao comes to Moses only after the fight and a one-second pause, so the thanks follow
        // the outcome.
        yield return MoveManager.Moving(id: "Aarao",position: Vector3.back*3,target: "Moses");
        yield return DialogManager.SayingSequence(new []{"Aarao","Obrigado meu irmão você me salvou.","Thank you brother.","Moses","Eu só fiz o que achei certo.","I only did what it felt right.","Aarao","Você precisa fugir! Faraó irá mandar lhe matar!","You need to escape! The pharaoh is going to kill you!"});
        // The escape run is not awaited; the four-second wait below gives it time to play before
        // Staging ends.
        MoveManager.MoveThem(targets: new []{"Aarao","Moses","Donkey"},position: Vector3.forward*30, spreadZ: 5, run: true);
        yield return Waiting(4);
    }
}
