using UnityEngine;

/// <summary>
/// Street area leading to the exit; places a seed merchant, a wheat merchant and a townswoman, and
/// makes the exit gate see-through when the player is near it.
/// </summary>
public class ExitHall : ScenarioChunk {
	/// <summary>
	/// Title shown for this area: Portuguese first, English second, the same order every dialogue
	/// pair below uses.
	/// </summary>
	public override DataLocalized GetTitle { get {
		return new DataLocalized ("Rua para Saída do Egito", "Street to Egypt's Exit");
	} }

	/// <summary>
	/// The text variables are reused from one character to the next, so each block must set every
	/// value it passes; anything left unset still holds the previous character's text.
	/// </summary>
	public override void GenerateCharacters() {
		// Each dialogue line comes as a pair: the "old_" string is the Portuguese text and the
		// "new_" string the English one, passed side by side.
		string old_text = "Beterraba! Muito Barato! Poucos Drenários!";
		string new_text = "Beet! Rare species! Few denarius";
		string old_testimony = "Drenário é a moeda caso não saiba";
		string new_testimony = "Denarius are the coins we use for trade";

		// Skin and walking direction are set before each call and read by it; Vector3.back is the
		// unit vector (0, 0, -1).
		string skin = "HebrewManGreen";
		Vector3 walkingTarget = Vector3.back;

		// The merchants pass -1 and false where the guards in the next area pass 0 or 1 and true.
		CharacterManager.Spawn (
			null,
			string.Empty,
			skin,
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
			old_text,
			new_text,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			old_testimony,
			new_testimony,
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
			walkingTarget,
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

		// This merchant fills both later text slots (a second line and a longer testimony); the
		// seed merchant above leaves the second of those empty.
		old_text = "Trigo é mais valioso que ouro por aqui";
		new_text = "Wheat is very precious for us";
		string old_quest_text = "O Faraó tem uma plantação imensa logo ali";
		string new_quest_text = "Pharaoh has a plantation of wheat around here";
		string old_quest_testimony = "Graças ao trigo podemos comprar pedras e pessoas para trabalhar nessas construções!";
		string new_quest_testimony = "Gladly to wheat we can raise these buildings";
		// Reassigned on purpose even though it is the same value as before, so this block does not
		// depend on the one above.
		skin = "HebrewManRed";
		walkingTarget = Vector3.back;
		CharacterManager.Spawn (
			null,
			string.Empty,
			skin,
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
			old_text,
			new_text,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			old_quest_text,
			new_quest_text,
			old_quest_testimony,
			new_quest_testimony,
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
			walkingTarget,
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

		// The second text pair is filled here instead of the quest slots, so this character speaks
		// two plain lines rather than a line followed by a quest text.
		old_text = "Faraó sempre usa uma coroa ou touca!";
		new_text = "Pharaoh always use something in his head";
		string old_text2 = "Ninguém nunca viu seu cabelo...Será que ele é careca!?";
		string new_text2 = "Anyone ever see his hair...is he bald!?";
		skin = "EgyptianWoman";
		// Vector3.left is (-1, 0, 0), so she walks along the x axis while both merchants walk
		// along z.
		walkingTarget = Vector3.left;
		CharacterManager.Spawn (
			null,
			string.Empty,
			skin,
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
			old_text,
			new_text,
			old_text2,
			new_text2,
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
			walkingTarget,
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

	/// <summary>
	/// base.Start() comes first so the area is set up before the transparency rule is attached to
	/// it.
	/// </summary>
	public override void Start() {
		base.Start ();

		// Makes the "ExitGate" object in this area see-through. The 0.2 and 0.5 values are passed
		// straight through; the integer 30 is the other setting supplied here.
		ScenarioManager.SetupTransparency ("ExitGate", "ExitHall", 30, Vector3.zero, string.Empty, string.Empty, Vector3.zero, 0.2f, 0.5f);
	}
}
