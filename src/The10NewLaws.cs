/*
 * Defines a stage at MountSinaiTop and gives its title and description as a Portuguese text
 * followed by an English one. Initializing creates the Lord at Sarsa with a large fire effect and
 * its sound, spawns Moses, takes away his Staff, and fades the sky to SoftNight. Staging walks
 * Moses in and plays his exchange with the Lord. It then runs a drag-and-drop minigame, gives
 * Moses the TenLawsRock, adds a flare and a light above him, and puts the tablets in the
 * inventory. It ends with a player-driven walk followed by one last scripted move.
 */
using UnityEngine;

/// <summary>
///     Stage: The 10 New Laws
/// </summary>
public class The10NewLaws : Stage
{
	public override string StartChunk => "MountSinaiTop";

	public override DataLocalized GetTitle => new DataLocalized(
		"Moisés recebe os 10 Novos Mandamentos",
		"Moses Receives the 10 New Commandments"
	);

	public override DataLocalized GetAbout => new DataLocalized(
		"Moisés sobe a monte Sinai para conversar com o senhor",
		"Moses have a special conversation in the mount"
	);

	/// <summary>
	/// The Lord is created under the nickname Lord in chunk MountSinaiTop; Spawn below passes Sarsa
	/// in the same way, which places Moses relative to the same spot.
	/// </summary>
	public override System.Collections.IEnumerator Initializing()
    {
        // Character: The Lord
        CharacterManager.CreateCharacter(
            "Lord",
            "Senhor",
            "Sarsa",
            "MountSinaiTop",
            string.Empty,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero
        );
        // The effect call names Lord among its arguments, so it comes after CreateCharacter.
        EffectManager.SpawnEffect(
            "FireLarge",
            string.Empty,
            Vector3.zero,
            Vector3.zero,
            string.Empty,
            string.Empty,
            "Lord",
            string.Empty,
            string.Empty,
            null,
            -1,
            string.Empty,
            0);

        SoundManager.PlayAudio("Fire", null);

        // Character: Moses
        CharacterManager.Spawn(
            null, string.Empty, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            "DoubleTabletRock", string.Empty, null, null, null, null, null, null, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, Vector3.zero, null, string.Empty, "Sarsa", "MountSinaiTop", string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty,
            false, Vector3.right * 20f, Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true,
            true, 1f, true, Vector3.zero, string.Empty, null, string.Empty, true, Vector3.left * 15f, 1f,
            false, false);
        // Moses's spawn passes DoubleTabletRock among its arguments, and his Staff is then
        // removed, so he begins this stage without it.
        ItemManager.RemoveItem("Moses", "Staff");

        // The sky fade is started but not waited on; the 0.2 wait below is the only yield in
        // Initializing.
        WeatherManager.FadeSky("SoftNight");
        yield return Waiting(.2f);
    }

	/// <summary>
	/// The three scripted Moving calls in Staging pass no target name and differ only in one
	/// world-space Vector3: left 15, then right 6, then right 8. The first value equals the
	/// Vector3.left * 15 passed to Spawn.
	/// </summary>
	public override System.Collections.IEnumerator Staging()
	{
        //move Moses
        yield return MoveManager.Moving(
            0f, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, string.Empty,
            null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.zero, 0f, Vector3.left * 15f, Space.World,
            null, null, false, false, false, 2f, false, string.Empty, null, Vector3.zero,
            false, false);
		yield return DialogManager.Saying("Moses", "Senhor!", "Lord!");
        // TouchGround is held through the whole exchange with the Lord and stopped before the
        // one-second pause.
        CharacterManager.GestureStart("Moses", gesture: "TouchGround");
        yield return DialogManager.SayingSequence(
            "Lord", "Moisés",
            "Moses", "Lord", @"Escreve estas palavras.", "Write thou these words.",
            "Lord", "Pois fiz aliança contigo e com Israel.", "For after the tenor of these words I have made a covenant with thee and with Israel.",
            "Moses", "Sim senhor!", "Yes Lord!"
        );
        CharacterManager.GestureStop("Moses", gesture: "TouchGround");
        yield return Waiting(1f);
        //move Moses
        yield return MoveManager.Moving(
            0f, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, string.Empty,
            null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.zero, 0f, Vector3.right * 6f, Space.World,
            null, null, false, false, false, 2f, false, string.Empty, null, Vector3.zero,
            false, false);
        // Moses faces left for the MovingTabletsInAir action. DragDropGameplay is awaited, so
        // TenLawsRock is added only after the minigame coroutine ends.
        yield return MoveManager.Looking(nickname: "Moses", dir: Vector3.left);
        yield return CharacterManager.Actioning("action", "MovingTabletsInAir");
		yield return DragDropController.DragDropGameplay();
		ItemManager.AddItem("Moses", item:"TenLawsRock");

        // IsCarrying is started here, and no later call in this stage stops it.
        CharacterManager.GestureStart("Moses", gesture: "IsCarrying");
		// The flare and the point light share the offset Vector3.up * 3, which is (0, 3, 0), above
		// Moses. Only the light is given followTarget, with a range of 6.
		SpotLightController.AddFlare("MosesHeadFlare", "Moses", offset: Vector3.up * 3f);
		SpotLightController.AddLight(
			"MosesHeadLight",
			toNicknameTarget: "Moses", followTarget: true,
			offset: Vector3.up * 3f,
			range: 6f,
			lightType: UnityEngine.LightType.Point
		);
		// Moses turns right, speaks and has the tablets added only after this fade finishes.
		yield return SpotLightController.FadingFlare("TenLawsMiracle");
		yield return MoveManager.Looking(nickname: "Moses", dir: Vector3.right);
		yield return DialogManager.Saying("Moses", "Levarei para todos ver!", "Gonna show to everyone!");
		// This adds TenLawsTablets to the inventory, which is a different name from the
		// TenLawsRock item given to Moses above.
		ItemManager.AddItemInventory("TenLawsTablets");
        //move Moses
		yield return MoveManager.Moving(
            0f, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, string.Empty,
            null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.zero, 0f, Vector3.right * 8f, Space.World,
            null, null, false, false, false, 2f, false, string.Empty, null, Vector3.zero,
            false, false);
        // Movement is handed to GameplayMoving with Moses named twice, a Vector3.right * 40 value
        // and the number 8. It is awaited, so the final Move runs only when it ends.
        yield return MoveManager.GameplayMoving(
            0f, null, "Moses", null, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            null, Vector3.zero, Vector3.right * 40f, null, null, null, string.Empty, string.Empty, null, string.Empty,
            null, null, 8f, string.Empty, string.Empty, true, string.Empty, false);
        //move Moses 
        MoveManager.Move(
            0f, null, string.Empty, "Moses", Vector3.zero, null, null, string.Empty, null, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero,
            string.Empty, Vector3.zero, 0f, Vector3.right * 20f, Space.World, null, false, false, false, 2f,
            false, null, Vector3.zero, false, false);
        yield return Waiting(2f);
    }
}
