using UnityEngine;

public class MountSinaiTabernacle : ScenarioChunk
{
    public override void GenerateCharacters()
    {

		// Every pilgrim here shares the "Entrance" unit, so only the min/max distance bands keep
		// them apart: 2–6, 6–8, 8–10, 10–12, 15–18, 18–20, 20–22. Bands touch end to end, with a
		// gap between 12 and 15.
		CharacterManager.Spawn(
			characterName: "HebrewMan",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Tabernáculo significa Tenda!", dialog: "Tabernacle means tent!",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle",
			minDistance: 2f, maxDistance: 6f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		// dialogs alternates Portuguese then English, two lines per pair, unlike the single
		// dialoghint/dialog pair used by the others.
		CharacterManager.Spawn(
			characterName: "HebrewWoman",
			charExcludeMove: Vector3.right * 20f, dialogs: new string[] {"Faz sentido uma tenda portátil", "It makes sense a portate tent!"
			, "Estamos em peregrinação e constatemente movendo.", "We are in a pilgrimage and constantly moving."},
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle", minDistance: 6f, maxDistance: 8f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		CharacterManager.Spawn(
			characterName: "HebrewWoman",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Já vou preparar minhas ofertas, teremos uma grande festa depois!",
			dialog: "I am going to prepare the my offerings, great party later!",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle", minDistance: 8f, maxDistance: 10f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		CharacterManager.Spawn(
			characterName: "HebrewMan",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Santuário é símbolo da convivência ou encontro entre Deus e o homem!",
			dialog: "Sanctuary is a symbol of companionship with God and men.",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle",
			minDistance: 10f, maxDistance: 12f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		// rightSize of 0.8 on every axis makes this speaker smaller than the rest, which fits the
		// child's line about "Mommy".
		CharacterManager.Spawn(
			characterName: "HebrewWoman",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Mamãe falou que irá ser a maior tenda de todas!",
			dialog: "Mommy said it is going to be the biggest tent of the camp!",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle",
			minDistance: 15f, maxDistance: 18f,
            rightSize: 0.8f * Vector3.one,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		CharacterManager.Spawn(
			characterName: "HebrewSlave",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Será uma construção de gerações!",
			dialog: "It is going to be used for generations!.",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle",
			minDistance: 18f, maxDistance: 20f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

		CharacterManager.Spawn(
			characterName: "HebrewSlave",
			charExcludeMove: Vector3.right * 20f,
			dialoghint: "Deus se manifestará no Tabernáculo!",
			dialog: "God will signal us in the Tabernacle!",
			unitChild: "Entrance", unitParent: "MountSinaiTabernacle",
			minDistance: 20f, maxDistance: 22f,
            followLookAt: Vector3.zero,
			currentScenario: "MountSinaiTabernacle"
        );

	}

}
