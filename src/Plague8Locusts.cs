/*
 * Stages the eighth plague. Initializing places a guard and a group of Hebrew slaves at the
 * plantation's Start spot and sets the camera. Staging then plays the locust scene as a coroutine.
 * Narration, dialogue, looks, the guard's step forward and the grasshopper action are awaited in
 * order. Move, PlayAudio, GestureStart and GestureStop are fired without waiting, so they overlap
 * the steps after them. The guard is addressed as "Guard", and the slaves by "Hebrew_" names or
 * the "Hebrew" prefix.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plague8Locusts : Stage
{
    public override string StartChunk => "EgyptPlantations";

    public override DataLocalized GetTitle => new DataLocalized("Insetos nas plantações", "Locusts");

    public override DataLocalized GetAbout => new DataLocalized("Gafanhotos e insetos destroem a plantação do Faraó na Oitova Praga!", "Locusts destroy the Pharaoh's Plantations!");

    public override System.Collections.IEnumerator Initializing()
    {
        #region CHARACTERS
        // The guard's offset of 6 back and 3 left keeps it apart from the slaves, which share an
        // offset of 8 back from the same Start spot.
        CharacterManager.Spawn(recipe: "Guard", offset: Vector3.back * 6 + Vector3.left * 3, position: Vector3.left, spot: "Start", spotScenario: "EgyptPlantations");

        // Eight xz offsets are passed along with the common 8-back offset, and four of them are
        // Vector2.zero.
        CharacterManager.SpawnMultiple(recipe: "HebrewSlave", offset: Vector3.back * 8, offset_arrayxz: new Vector2[] { 
            Vector2.zero, Vector2.right * 3, Vector2.left * 3,
            Vector2.zero, Vector2.zero, Vector2.right * 3,
            Vector2.zero, Vector2.left * 2 }, spot: "Start", spotScenario: "EgyptPlantations");

        #endregion

        // Unlike the storm stage, the panoramic view at move end is off and no sky or lighting is
        // set, so the plantation keeps its default weather.
        CameraManager.SetCamSettings(fov: -1, clipPlaneModifier: -1, setCamViewPanoramicOnMoveEnd: false);
        yield return Waiting(0.2f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        #region Scene 2 -> Hebrews prepare harvest and hear strange noises
        yield return NarrativeManager.Narrative("As plantações do Faraó naquele ano davam muito lucro graças a cheia do rio Nilo.", "The plantations of Pharaoh profited well that year thanks to full river Nilo.");

        // Hebrew_0 turns to Hebrew_1 before the exchange, so the conversation reads as between
        // those two.
        yield return MoveManager.Looking(nickname: "Hebrew_0", toNickname: "Hebrew_1", offset: Vector3.zero);

        yield return DialogManager.SayingSequence(
            "Hebrew_0", "Ouvi dizer de um profeta que chegou ao Egito", "I heard a man came to egypt to guide us to a better land",
            "Hebrew_0", "O boato é que ele veio nos libertar em nome de nosso Deus!", "Rumor says this land is green and has colorful fruits!",
            "Hebrew_1", "Será verdade? Faraó é muito teimoso para nos libertar", "Is it true? Pharaoh is very stubborn to let his workers go...",
            "Hebrew_0", "Veja o desastre do rio de sangue e ele não ajudou ninguém.", "See all the disasters and yet he remains the same.",
            "Guard", "Menos conversa e mais Trabalho!!", "Less talk and more work!!");

        // Addressed by the "Hebrew" prefix, so every spawned slave starts kneeling; an end time of -1
        // sets no timed stop.
        CharacterManager.GestureStart(nicknameThem: "Hebrew", gesture: "TouchGround", endInSecs: -1);
        yield return Waiting(2f);

        // The sound is not awaited; the following 2-second wait lets it play before Hebrew_0 asks
        // about it.
        SoundManager.PlayAudio("Grasshoppers");
        yield return Waiting(2f);

        yield return DialogManager.SayingSequence("Hebrew_0", "Estranho esse som, de onde vem?", "This noise... Where does it come from?", "Guard", "Já falei para calar a boca!", "I already said to shut up!");

        // Moving in Self space steps the guard 3 units along its own forward. The Looking call
        // after the line then turns it toward the swarm behind.
        yield return MoveManager.Moving(nickname: "Guard", dir: 3 * Vector3.forward, dirSpace: Space.Self);
        yield return DialogManager.Saying("Guard", "Uhm...", "Uhm...");

        yield return MoveManager.Looking(nickname: "Guard", dir: Vector3.back);
        yield return DialogManager.SayingSequence("Guard", "Ahh que isso?!!", "Ahh what is that?!!", "Guard", "Eu não ganho pra isso!", "I do not work for this!");

        // The guard flees 25 back without waiting. Only Hebrew_0 stops kneeling here; the other
        // slaves keep the TouchGround gesture started for the whole prefix.
        MoveManager.Move(0, null, nickname: "Guard", offset: Vector3.back * 25);
        CharacterManager.GestureStop("Hebrew_0", gesture: "TouchGround");

        #endregion

        yield return NarrativeManager.Narrative("Os insetos tomaram conta da plantação devorando tudo pela frente", "Grasshoppers took over the wheat plantations");

        // This is awaited, so the grasshoppers' waving action completes before Hebrew_0 turns
        // right and speaks.
        yield return CharacterManager.Actioning("action", "WavingGrasshoppers");

        yield return MoveManager.Looking(nickname: "Hebrew_0", dir: Vector3.right);

        yield return DialogManager.SayingSequence("Hebrew_0", "Toda a plantação do Faraó se foi!", "All wheat fields are gone!", "Hebrew_0", "Suponho que será férias para nós!", "I guess we wont have to work for a while!");
        // Hebrew_0 walks 20 back without waiting; the final 1-second wait lets the walk begin
        // before Staging returns.
        MoveManager.Move(0, null, nickname: "Hebrew_0", offset: Vector3.back * 20);

        yield return Waiting(1f);
    }
}
