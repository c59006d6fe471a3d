/*
 * Scripts the ninth-plague stage for Moses. He, Miriam and Aarao start together at FarPharaoh, and
 * he must find the Plague9 scroll, walk up to Aarao and then trigger the plague. Each step in
 * Staging is yielded in turn, so the scroll search, the approach and the plague gameplay run
 * strictly one after another. The stage closes with Moses raising his hand and a confirm sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plague9Moses : Stage
{
    public override string StartChunk => "HebrewVillage";

    public override DataLocalized GetTitle => new DataLocalized("A Nona Praga", "The ninth Plague");
    public override DataLocalized GetAbout => new DataLocalized(string.Empty, string.Empty);

    /// <summary>
    /// The offsets pair with the recipes by position: Moses stands at zero offset, Miriam at (3, 2)
    /// and AaraoWithStaff at (-3, -2), which puts the two companions on opposite sides of him.
    /// </summary>
    public override System.Collections.IEnumerator Initializing()
    {
        // All three spawn at the palace in FarPharaoh, offset by the three listed points.
        CharacterManager.SpawnMultiple(
            recipes: new[] { "Moses", "Miriam", "AaraoWithStaff" },
            look: Vector3.forward,
            spot: "FarPharaoh",
            spotScenario: "PharaohPalace",
            offset_arrayxz: new[] { Vector2.zero, new Vector2(3,2), new Vector2(-3,-2) });

        yield return Waiting(.2f);
    }

    //Use here corroutine to transit animations
    public override System.Collections.IEnumerator Staging()
    {
        yield return Waiting(2f);

        yield return DialogManager.Saying("Moses", "Preciso achar o pergaminho da Nona Praga!", "I need to find the scroll for the Nineth plague!");

        // The scroll is placed twenty units back from FarPharaoh, and the stage waits here until it
        // is found.
        yield return FindItem.GameplayFindItem(
            nickname: "Moses",
            item: "Plague9",
            spawnItem: true,
            spawnItemSpot: "FarPharaoh", spawnItemSpotScenario: "PharaohPalace",
            offset: Vector3.back * 20,
            helpbra: "Ache o pergaminho da Nona Praga na Plantação do Faraó.", helpusa: "Find the scroll for the Nineth Plague at Phraoh's Plantations.");

        yield return DialogManager.Saying("Moses", "Estou Pronto!", "I am ready!");

        // The target is the nickname "Aarao", while the spawn above used the AaraoWithStaff
        // recipe.
        yield return MoveManager.GameplayMoving(
                  nickname: "Moses",
                  toNickname: "Aarao",
                  destArea: 8,
                  helpbra: "Mova próximo a Aarão", helpusa: "Move near Aarao");

        yield return NarrativeManager.NarrativeSequence(
                "O Faraó continua obstinado",
                "Pharaoh stay the same",
                "Estende a mão para o céu Moisés...",
                "Stretch out your hand toward the sky...");

        // Yielding holds the stage until the plague gameplay started here returns.
        yield return The10Plagues.GameplayPlagues(plague: 8);

        yield return NarrativeManager.NarrativeSequence(
                "E irão cair trevas sobre o Egito..",
                "So that darkness will spread over Egypt",
                "Trevas que se possam apalpar.",
                "Darkness that can be felt.");

        // GestureStart is not yielded. The two waits around the Confirm sound give the raised-hand
        // gesture time to show before Staging ends.
        CharacterManager.GestureStart(
            nickname: "Moses",
            gesture: "RaiseHand");

        yield return Waiting(2f);

        SoundManager.PlayAudio(
           id: "Confirm");

        yield return Waiting(2f);
    }

}
