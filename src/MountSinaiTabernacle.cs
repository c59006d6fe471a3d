/*
 * Populates the Mount Sinai tabernacle chunk with seven Hebrew pilgrims, each spawned at the
 * scenario's Entrance spot with the same 20-unit right offset and a zero look vector. Each pilgrim
 * gets a Portuguese-then-English line or sequence and its own random-offset distance band. The
 * calls do not depend on one another; only the bands, recipes and one scale differ.
 */
using UnityEngine;

public class MountSinaiTabernacle : ScenarioChunk
{
    /// <summary>
    /// Each Spawn below repeats the same offset, spot, spotScenario, look and chunkParent, so
    /// changing the entrance setup means editing all seven calls alike.
    /// </summary>
    public override void GenerateCharacters()
    {

		// Every pilgrim here shares the "Entrance" spot, so only the min/max distance bands keep
		// them apart: 2–6, 6–8, 8–10, 10–12, 15–18, 18–20, 20–22. Bands touch end to end, with a
		// gap between 12 and 15.
		CharacterManager.Spawn(
			recipe: "HebrewMan",
			offset: Vector3.right * 20f,
			interaction_bra: "Tabernáculo significa Tenda!", interaction_usa: "Tabernacle means tent!",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle",
			randomOffsetRangeMin: 2f, randomOffsetRangeMax: 6f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// interaction_sequence alternates Portuguese then English, two lines per pair, unlike the single
		// interaction_bra/interaction_usa pair used by the others.
		CharacterManager.Spawn(
			recipe: "HebrewWoman",
			offset: Vector3.right * 20f, interaction_sequence: new string[] {"Faz sentido uma tenda portátil", "It makes sense a portate tent!"
			, "Estamos em peregrinação e constatemente movendo.", "We are in a pilgrimage and constantly moving."},
			spot: "Entrance", spotScenario: "MountSinaiTabernacle", randomOffsetRangeMin: 6f, randomOffsetRangeMax: 8f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// Third band, 8–10, starts exactly where the previous woman's 6–8 band ends.
		CharacterManager.Spawn(
			recipe: "HebrewWoman",
			offset: Vector3.right * 20f,
			interaction_bra: "Já vou preparar minhas ofertas, teremos uma grande festa depois!",
			interaction_usa: "I am going to prepare the my offerings, great party later!",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle", randomOffsetRangeMin: 8f, randomOffsetRangeMax: 10f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// Band 10–12 closes the first run of bands, and the next spawn jumps to 15, so no pilgrim
		// is placed between 12 and 15.
		CharacterManager.Spawn(
			recipe: "HebrewMan",
			offset: Vector3.right * 20f,
			interaction_bra: "Santuário é símbolo da convivência ou encontro entre Deus e o homem!",
			interaction_usa: "Sanctuary is a symbol of companionship with God and men.",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle",
			randomOffsetRangeMin: 10f, randomOffsetRangeMax: 12f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// scale of 0.8 on every axis makes this speaker smaller than the rest, which fits the
		// child's line about "Mommy".
		CharacterManager.Spawn(
			recipe: "HebrewWoman",
			offset: Vector3.right * 20f,
			interaction_bra: "Mamãe falou que irá ser a maior tenda de todas!",
			interaction_usa: "Mommy said it is going to be the biggest tent of the camp!",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle",
			randomOffsetRangeMin: 15f, randomOffsetRangeMax: 18f,
            scale: 0.8f * Vector3.one,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// First of two HebrewSlave spawns; its 18–20 band picks up at the child's upper bound of
		// 18.
		CharacterManager.Spawn(
			recipe: "HebrewSlave",
			offset: Vector3.right * 20f,
			interaction_bra: "Será uma construção de gerações!",
			interaction_usa: "It is going to be used for generations!.",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle",
			randomOffsetRangeMin: 18f, randomOffsetRangeMax: 20f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

		// Outermost pilgrim, with band 20–22, the largest minimum and maximum of the seven.
		CharacterManager.Spawn(
			recipe: "HebrewSlave",
			offset: Vector3.right * 20f,
			interaction_bra: "Deus se manifestará no Tabernáculo!",
			interaction_usa: "God will signal us in the Tabernacle!",
			spot: "Entrance", spotScenario: "MountSinaiTabernacle",
			randomOffsetRangeMin: 20f, randomOffsetRangeMax: 22f,
            look: Vector3.zero,
			chunkParent: "MountSinaiTabernacle"
        );

	}

}
