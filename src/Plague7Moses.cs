/*
 * Defines the story stage that opens the seventh plague in the PharaohPalace chunk. Initializing
 * spawns Moses, Miriam and Aaron together near the far side of the palace and adjusts the camera.
 * Staging then runs the scene in order: a narration, a player walk to Pharaoh, the refusal dialog
 * and a guard scene, and two scroll searches in the left and right halls. After a return to Aaron,
 * it plays the plague gameplay, a gesture and sounds, and closing narration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plague7Moses : Stage
{
    public override string StartChunk
    {
        get
        {
            return "PharaohPalace";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("A Sétima Praga", "The Seventh Plague");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("Depois da Sexta Praga Moisés vai mais uma vez convencer o Faraó a liberar o povo hebreu a terra prometida", "Once more Moses persists to take his people to the promised land");
        }
    }

    public override IEnumerator Initializing()
    {
        // One call places all three characters at "FarPharaoh", with offsets zero, (3, 0) and (-3,
        // -2) so they do not overlap, facing forward.
        CharacterManager.SpawnMultiple(
              string.Empty, string.Empty, new string[] { "Moses", "Miriam", "AaraoWithStaff" }, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty,
              "FarPharaoh", "PharaohPalace", string.Empty, Vector3.zero, null, new Vector2[] { Vector2.zero, new Vector2(3, 0), new Vector2(-3, -2) }, Vector3.zero, 0f, 0f, false, false, null, Vector3.forward, null, Vector3.zero, string.Empty, null, string.Empty,
              string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
              true, true, true, 1f, false, 0, 1, 0, Vector3.zero);

        CameraManager.SetCamSettings(-1f, -1f, false, false, false, default);
        yield return Waiting(0.5f);
    }

    public override IEnumerator Staging()
    {
        yield return NarrativeManager.Narrative("Êxodo 7:15 levanta pela manhã e vai ter com faraó e dize-lhe...", "Exodus 7:15 Get up early morning morning and go talk with the Pharaoh");
        // The player must walk Moses to the "NearPharaoh" point before the confrontation dialog
        // below can begin.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, string.Empty, string.Empty, string.Empty, "NearPharaoh", "PharaohPalace", string.Empty, null, default, default, null, null, null, string.Empty, string.Empty, null, string.Empty,
             null, null, 8, "Vá falar com Faraó.", "Go talk with Pharaoh.");

        // Nine entries make three lines, each a speaker followed by Portuguese and English text.
        yield return DialogManager.SayingSequence(new string[]{
             "Moses", "Deixai o meu povo ir para que sirva nosso Deus!", "Pharaoh...Let my people go to adore our Lord",
             "Pharaoh", "Não! Moisés pode se retirar daqui", "No! Leave now!",
             "Moses", "vejo que seu coração permanece gelado", "I see your cold heart..."
        });
        // Runs the palace's "MovingGuardsNearPharaoh" scenario and waits for it to finish before
        // Moses speaks again.
        yield return ScenarioManager.Executing("PharaohPalace", "MovingGuardsNearPharaoh");
        yield return DialogManager.Saying("Moses", "Preciso achar o primeiro pergaminho da Sétima Praga!", "I need to find the first scroll for the Seventh plague!");
        // The first scroll search starts from "LeftHall" with offset Vector3.back * 9 = (0, 0,
        // -9). The second search mirrors it from "RightHall", with the same objective text.
        yield return FindItem.GameplayFindItem("Moses", "Plague7Part1", true, true, "LeftHall", "PharaohPalace", Vector3.back * 9, default, null, "Ache o pergaminho da Sétima Praga na Plantação do Faraó.", "Find the scroll for the Seventh Plague at Phraoh's Plantations.");
        yield return DialogManager.Saying("Moses", "Preciso achar o segundo pergaminho da Sétima Praga!", "I need to find the second scroll for the Seventh plague!");
        yield return FindItem.GameplayFindItem("Moses", "Plague7Part2", true, true, "RightHall", "PharaohPalace", Vector3.back * 9, default, null, "Ache o pergaminho da Sétima Praga na Plantação do Faraó.", "Find the scroll for the Seventh Plague at Phraoh's Plantations.");
        yield return DialogManager.Saying("Moses", "Estou Pronto!", "I am ready!");
        // This walk targets the character "Aarao" rather than a scenario point.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, default, default, null, null, null, string.Empty, string.Empty, null, string.Empty,
              null, null, 8, "Volte para Aarão e Miriam", "Come back to Aarao and Miriam");
        // The plague gameplay is passed 6 and awaited before the camera locks back onto Moses.
        yield return The10Plagues.GameplayPlagues(6);
        CameraFollow.CamFollow(false, null, "Moses");
        // The raised-hand gesture is followed by two 2 s waits around the confirm sound, so the
        // gesture plays before the music changes.
        CharacterManager.GestureStart("Moses", null, string.Empty, string.Empty, null, null, null, "RaiseHand");
        yield return Waiting(2);
        SoundManager.PlayAudio("Confirm", null, 0.5f);
        yield return Waiting(2);
        SoundManager.PlayBackground("DarkTheme");
        // This narration array holds four separate lines, two in Portuguese and two in English,
        // rather than grouped pairs.
        yield return NarrativeManager.NarrativeSequence(new string[] {
          "Estendeu Moisés a sua vara para o céu, e o Senhor deu trovões e saraiva.",
          "The Lord sent thunder and hail, and lightning flashed down to the ground...",
          "E fogo desceu á terra, assim o Senhor fez chover saraiva sobre toda a terra do egito.",
           "It was the worst storm in all the land of Egypt since it had become a nation."
       });
    }
}
