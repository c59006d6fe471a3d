/*
 * Defines a scenario chunk with a localized title, three spawned talking characters and a
 * transparency setup run on start. GenerateCharacters reuses the same local variables, reassigning
 * text, recipe and facing before each CharacterManager.Spawn call, so each call reads the values
 * set just above it. Every spawn passes a per-character identifier next to "ExitHall", passes
 * "ExitHall" again near the end, and leaves most of its long positional argument list empty, null
 * or default.
 */
using UnityEngine;

public class ExitHall : ScenarioChunk {
	/// <summary>
	/// A new DataLocalized is built on every read, with Portuguese first and English second, the
	/// same order as the dialogue pairs below.
	/// </summary>
	public override DataLocalized GetTitle { get {
		return new DataLocalized ("Rua para Saída do Egito", "Street to Egypt's Exit");
	} }

	public override void GenerateCharacters() {
		// Each dialogue line comes as a pair: the Portuguese text and the English one, passed side
		// by side.
		string interactionBra = "Beterraba! Muito Barato! Poucos Drenários!";
		string interactionUsa = "Beet! Rare species! Few denarius";
		string interaction1Bra = "Drenário é a moeda caso não saiba";
		string interaction1Usa = "Denarius are the coins we use for trade";

		// The recipe and the facing are set before each call and read by it; Vector3.back is the
		// unit vector (0, 0, -1).
		string recipe = "HebrewManGreen";
		Vector3 look = Vector3.back;

		// This merchant fills the first dialogue pair and the interaction1 pair further on,
		// leaving the pairs between them empty; the recipe and facing come from the locals set
		// above.
		CharacterManager.Spawn (
			null,
			string.Empty,
			recipe,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			string.Empty,
			null,
			string.Empty,
			string.Empty,
			null,
			null,
			null,
			null,
			null,
			null,
			interactionBra,
			interactionUsa,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			interaction1Bra,
			interaction1Usa,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			default(Vector3),
			null,
			string.Empty,
			"MerchantPlants",
			"ExitHall",
			string.Empty,
			string.Empty,
			string.Empty,
			default(Vector3),
			string.Empty,
			string.Empty,
			string.Empty,
			-1,
			false,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			false,
			default(Vector3),
			default(Vector2),
			0f,
			0f,
			0f,
			null,
			look,
			false,
			true,
			true,
			1f,
			true,
			default(Vector3),
			"ExitHall",
			null,
			string.Empty,
			false,
			default(Vector3),
			1f,
			false,
			false
		);

		// Reassigning these locals does not change what the first Spawn received, because strings
		// are immutable and the earlier values were already passed.
		interactionBra = "Trigo é mais valioso que ouro por aqui";
		interactionUsa = "Wheat is very precious for us";
		interaction1Bra = "O Faraó tem uma plantação imensa logo ali";
		interaction1Usa = "Pharaoh has a plantation of wheat around here";
		// This third pair is used only by this merchant; it fills the slot right after
		// interaction1, which the other merchant left empty.
		string interaction2Bra = "Graças ao trigo podemos comprar pedras e pessoas para trabalhar nessas construções!";
		string interaction2Usa = "Gladly to wheat we can raise these buildings";
		recipe = "HebrewManRed";
		// Vector3.back is already held here, but setting it again means this block still faces
		// back if the blocks are reordered.
		look = Vector3.back;
		CharacterManager.Spawn (
			null,
			string.Empty,
			recipe,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			string.Empty,
			null,
			string.Empty,
			string.Empty,
			null,
			null,
			null,
			null,
			null,
			null,
			interactionBra,
			interactionUsa,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			interaction1Bra,
			interaction1Usa,
			interaction2Bra,
			interaction2Usa,
			string.Empty,
			string.Empty,
			default(Vector3),
			null,
			string.Empty,
			"MerchantWheat",
			"ExitHall",
			string.Empty,
			string.Empty,
			string.Empty,
			default(Vector3),
			string.Empty,
			string.Empty,
			string.Empty,
			-1,
			false,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			false,
			default(Vector3),
			default(Vector2),
			0f,
			0f,
			0f,
			null,
			look,
			false,
			true,
			true,
			1f,
			true,
			default(Vector3),
			"ExitHall",
			null,
			string.Empty,
			false,
			default(Vector3),
			1f,
			false,
			false
		);

		interactionBra = "Faraó sempre usa uma coroa ou touca!";
		interactionUsa = "Pharaoh always use something in his head";
		// These are separate locals from interaction1Bra and interaction1Usa, and they go into the
		// pair right after the first one rather than the slot the merchants used.
		string interactionBra1 = "Ninguém nunca viu seu cabelo...Será que ele é careca!?";
		string interactionUsa1 = "Anyone ever see his hair...is he bald!?";
		recipe = "EgyptianWoman";
		// Vector3.left is (-1, 0, 0), so she faces along the x axis while both merchants face
		// along z.
		look = Vector3.left;
		// Unlike the merchants, this character uses the first two adjacent pairs and leaves every
		// later dialogue slot empty.
		CharacterManager.Spawn (
			null,
			string.Empty,
			recipe,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			string.Empty,
			null,
			string.Empty,
			string.Empty,
			null,
			null,
			null,
			null,
			null,
			null,
			interactionBra,
			interactionUsa,
			interactionBra1,
			interactionUsa1,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			default(Vector3),
			null,
			string.Empty,
			"EgyptianHabitant",
			"ExitHall",
			string.Empty,
			string.Empty,
			string.Empty,
			default(Vector3),
			string.Empty,
			string.Empty,
			string.Empty,
			-1,
			false,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			false,
			default(Vector3),
			default(Vector2),
			0f,
			0f,
			0f,
			null,
			look,
			false,
			true,
			true,
			1f,
			true,
			default(Vector3),
			"ExitHall",
			null,
			string.Empty,
			false,
			default(Vector3),
			1f,
			false,
			false
		);
	}

	public override void Start() {
		// The inherited Start runs before the chunk-specific setup below.
		base.Start ();

		// Passes "ExitGate" and "ExitHall" with zero vectors and empty strings for the other
		// vector and string arguments.
		ScenarioManager.SetupTransparency ("ExitGate", "ExitHall", 30, Vector3.zero, string.Empty, string.Empty, Vector3.zero, 0.2f, 0.5f);
	}
}
