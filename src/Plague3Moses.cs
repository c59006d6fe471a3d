/*
 * Plays the third plague scene in the palace. Initializing lines up Moses, Miriam and Aaron near
 * the FarPharaoh spot and leaves camera zoom enabled. Staging then chains dialog, a scroll search
 * in the public room, a walk back to Aarao, the plague sequence and Aaron's staff gesture with
 * sound. Each gameplay step is yielded, so the next one starts only after it ends.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Plague3Moses : Stage {
	public override string StartChunk {
		get { return "PharaohPalace"; }
	}
	public override DataLocalized GetTitle {
		get { return new DataLocalized ("A Terceira Praga","The Third Plague"); }
	}
	public override DataLocalized GetAbout {
		get { return new DataLocalized ("Depois da Segunda Praga mais uma vez moisés tenta amolecer o coração do Faraó","After the second plague Moses listen to God"); }
	}
	public override IEnumerator Initializing () {
		CharacterManager.SpawnMultiple (
			recipes: new string[]{ "Moses","Miriam","AaraoWithStaff"},
			look: Vector3.forward,
			offset_arrayxz: new Vector2[] { new Vector2(0,0),new Vector2(3,0),new Vector2(-3,-2)},
			spot: "FarPharaoh",
			spotScenario: "PharaohPalace"
		);
		CameraManager.SetCamSettings (fov: -1, set_zoom_disabled: false, setCamViewPanoramicOnMoveEnd: false);
		yield return Waiting (0.2f);
	}
	public override IEnumerator Staging () {
		// The array is read as triples of speaker, Portuguese line and English line.
		yield return DialogManager.SayingSequence(new string[]{ "Miriam", "O Faraó permanece com o coração endurecido.","The Pharaoh stays with hardned heart.",
			"Moses","Deus falou comigo a Dizer a Aarão estenda a tua vara","God speaked to me Aarao raise your rod"});
		yield return DialogManager.Saying ("Moses","Preciso achar o pergaminho da Terceira Praga!","I need to find the scroll for the Third plague!");
		yield return FindItem.GameplayFindItem("Moses","Plague3",true,true,spawnItemSpot:"Middle",spawnItemSpotScenario:"PharaohPublicRoom",
			helpbra:"Ache o pergaminho da Terceira Praga no Salão Real.", helpusa:"Find the scroll for the Third Plague at Pharaoh's Room.");
		yield return DialogManager.Saying ("Moses","Estou Pronto!","I am ready!");
		yield return MoveManager.GameplayMoving (nickname:"Moses",toNickname:"Aarao", helpbra:"Volte para Miriam e Aarão", helpusa:"Come back to Miriam and Aarao");
		yield return The10Plagues.GameplayPlagues(2);
		yield return DialogManager.SayingSequence(new string[]{ "Moses","E fere o pó da terra para que se transforme em piolho.", "and smite the dust of the land to become lice", 
			"Aarao","Irei fazê-lo.","I will do it." });
		yield return MoveManager.Moving (nickname:"Aarao", dir:Vector3.back*4f);
		// The gesture is not awaited, so the two-second wait lets it play before the confirm
		// sound.
		CharacterManager.GestureStart (nickname: "Aarao",gesture: "RaiseHand");
		yield return Waiting (2f);
		SoundManager.PlayAudio ("Confirm");
		SoundManager.PlayBackground ("DarkTheme");
		// This three-second pause under the new background theme is the last step before Staging
		// ends.
		yield return Waiting (3f);
	}
}
