/*
 * Scripts the Mount Nebo cutscene as two coroutines on the Stage base. Initializing spawns Moses
 * and Joshua near the same spot, and Staging plays the scene. Staging yields the MoveManager,
 * DialogManager and CameraMovement coroutines one after another, so each walk, line or camera move
 * finishes before the next starts. Calls made without yield, such as GameplayMove,
 * RotateWithAngles, Move and LerpFov, are started and run alongside the steps that follow. Both
 * characters are addressed by the nicknames "Moses" and "Joshua", and partway through Moses's
 * character is replaced by an item that Joshua carries.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A stage is described by its start chunk, localized title and description, and the Initializing
/// and Staging coroutines.
/// </summary>
public class FirstSightOfCanaan : Stage
{
  /// <summary>
  /// "MountNeboTop" is also the chunk that the later moves and camera targets name, so renaming it
  /// means changing every one of those string arguments.
  /// </summary>
  public override string StartChunk => "MountNeboTop";

	/// <summary>
	/// DataLocalized takes Portuguese first and English second, the same order the dialog calls use
	/// for their text.
	/// </summary>
	public override DataLocalized GetTitle => new DataLocalized("Primeira Vista de Canaã", "First Sight of Canaan");
  
  public override DataLocalized GetAbout => new DataLocalized("Moisés é abençoado como sendo o primeiro a ver Canaã ao horizonte.", "Moses is blessed for being the first to see Canaan at the horizon."); 

  public override IEnumerator Initializing()
  {
		// Moses spawns at the ClimbingEnd spot of MountNeboEntrance, facing left.
		CharacterManager.Spawn(recipe: "Moses", spot: "ClimbingEnd", spotScenario: "MountNeboEntrance", look: Vector3.left);
    // Moses starts the TouchGround gesture at spawn; Joshua later uses the same gesture name and
    // stops it by that name.
    CharacterManager.GestureStart("Moses", gesture: "TouchGround", speed: -1f);
  
    // Joshua ----------------------------
    // Joshua spawns at the same spot, 20 units left and 10 forward of it, also facing left, and the
    // camera follows him at once.
    CharacterManager.Spawn(recipe: "Joshua", spot: "ClimbingEnd", spotScenario: "MountNeboEntrance", offset: Vector3.left * 20f + Vector3.forward * 10f, look: Vector3.left, camFollowInstant: true);
    
    // Initializing ends only after this 0.1 Waiting coroutine has run.
    yield return this.Waiting(0.1f);
  }

  public override IEnumerator Staging()
  {
		// Josué começa a andar no ambiente, ele vai olhar em volta. Somente de olhar e dar um passo ou dois.

    yield return MoveManager.GameplayMoving(0f, null, "Joshua", null, string.Empty, string.Empty, string.Empty, "Mount", "MountNeboTop", string.Empty, null, new Vector3(), new Vector3(), null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 4f, string.Empty, string.Empty, true, string.Empty, false);
    yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Joshua", new Vector3(), null, null, string.Empty, null, "Mount", "MountNeboTop", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0f, new Vector3(), Space.World, null, null, false, false, false, 3f, false, string.Empty, null, new Vector3(), false, false);

    // Each Saying takes the speaker's nickname, then the Portuguese and English text; the
    // remaining empty strings and nulls are left unset.
    yield return DialogManager.Saying("Joshua", "Fim do caminho, aqui já é um penhasco", "End of way", string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, string.Empty, false, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    // Move a camera para o lado para ver o penhasco
    yield return CameraMovement.CamMovingAndBack(point: new Vector3(), camPos: true, toNickname: string.Empty, offset: Vector3.left * 30f, time: 10f, timeBack: 10f, ease: iTween.EaseType.linear, easeBack: iTween.EaseType.linear);

    // This line runs only after CamMovingAndBack has gone 10 out to the offset 30 units left and
    // 10 back, both linear.
    yield return DialogManager.Saying("Joshua", "Meu Deus!", "My Lord!", string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, string.Empty, false, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    // Josué olha pra trás (direita), ouve gente chegando
    yield return MoveManager.Looking(nickname: "Joshua", offset: new Vector3(), dir: Vector3.right, dirSpace: UnityEngine.Space.World);
    // SayingSequence reads the flat array in triples of speaker, Portuguese and English, so these
    // 12 entries give 4 lines.
    yield return DialogManager.SayingSequence(new string[12] { "Joshua", "TERRA PROMETIDA!", "PROMISED LAND!", "Joshua", "Moisés venha! Olhe!", "Moses come here! Look!", "Joshua", "???", "???", "Joshua", "Uhm já era pra ele ter chegado", "He should have arrived already" });
    
    // The target is now the nickname "Moses" instead of the Mount spot, with the value 8 where the
    // first move used 4.
    yield return MoveManager.GameplayMoving(0f, null, "Joshua", null, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, new Vector3(), new Vector3(), null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 8f, string.Empty, string.Empty, true, string.Empty, false);

    // Moisés acaba de aparecer

    // Joshua runs to "Moses", stopping 3 units to his left (the offset); the later move to him
    // passes no offset.
    yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Joshua", new Vector3(), null, null, "Moses", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.left * 3f, 0f, new Vector3(), Space.World, null, null, true, false, false, 2f, false, string.Empty, null, new Vector3(), false, false);
    // The 18 entries make 6 lines, and the last two are spoken by Moses.
    yield return DialogManager.SayingSequence(new string[18] { "Moses", "Minha hora chegou Josué", "My time has come Joshua", "Joshua", "Não fale besteira! Você precisa ver uma coisa agora!", "No! You need to see it!", "Joshua", "Do outro lado do rio!", "The other side of river!", "Joshua", "Terras verdes! A terra prometida!", "Green lands! The Promised Land is just there!", "Moses", "Não consigo me levantar...", "I can't get up...", "Moses", "Coff! Coff!", "Coff! Coff!" });
    
    // This second move to Moses passes no offset and false where the earlier one passed true, and
    // it is yielded before the gestures start.
    yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Joshua", new Vector3(), null, null, "Moses", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0f, new Vector3(), Space.World, null, null, false, false, false, 2f, false, string.Empty, null, new Vector3(), false, false);

    // Josue se assusta com isso e começa a tentar carregar Moisés pra encima do penhasco
    CharacterManager.GestureStart("Joshua", gesture: "TouchGround", speed: -1f);
    // Joshua holds TouchGround for this 0.5 wait before IsCarrying starts.
    yield return this.Waiting(0.5f);
    CharacterManager.GestureStart("Joshua", gesture: "IsCarrying", speed: -1f);
    // Moses's character is destroyed before the CarriedBody item is added. No later call passes
    // "Moses" as a character nickname; the name only appears as the prefab argument below.
    CharacterManager.DestroyCharacter("Moses");
    ItemManager.AddItem("Joshua", item: "CarriedBody");
    // The item receives the "SpawnDeadBody" message with the argument pair "prefab" and "Moses".
    ItemManager.SendItem("Joshua", null, "CarriedBody", "SpawnDeadBody", new string[] { "prefab", "Moses" });
    // TouchGround is stopped only after IsCarrying has started, so Joshua is never left with no
    // gesture between the two.
    CharacterManager.GestureStop("Joshua", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "TouchGround");
    MoveManager.SetCharacterAttributes(string.Empty, null, 0f, 0.2f, 0.6f, 0f, false);
    // GameplayMove is not yielded, so the next dialog of 18 entries (6 lines) plays while Joshua
    // walks to Mount. WaitingGameplayMove then blocks until that walk has finished.
    MoveManager.GameplayMove(0f, null, "Joshua", null, string.Empty, new Vector3(), new Vector3(), null, string.Empty, string.Empty, "Mount", "MountNeboTop", string.Empty, null, string.Empty, null, null, 3f, string.Empty, string.Empty, string.Empty, false);
    yield return DialogManager.SayingSequence(new string[18] { "Joshua", "Hmpf! Pesado", "Hmpf! Heavy", "Joshua", "Aguenta Firme!", "Hold on!", "Joshua", "Não se esforce mais! só descanse agora", "Dont hurry! just rest up", "Joshua", "Você vai ficar bem Moisés", "You going to be fine Moses", "Joshua", "Depois desta vista você irá melhorar!", "After this view you will get better!", "Joshua", "Estamos quase lá!", "We are almost there!" });
    yield return MoveManager.WaitingGameplayMove();

    // A 2 pause after the carry walk, before the camera turns toward HorizonLook.
    yield return this.Waiting(2f);
    
    // Camera acompanhando Josué e Moises

    CameraMovement.RotateWithAngles(new Vector3(), new Vector3(), "HorizonLook", "MountNeboTop", 12f, -1f, false);
    // Move is started without yield, together with the rotation above. Both aim at HorizonLook in
    // MountNeboTop with the value 12, so the camera travels while Joshua's walk below runs.
    CameraMovement.Move(new Vector3(), "HorizonLook", "MountNeboTop", string.Empty, new Vector3(), 12f, -1f);

    // Os dois vão pro meio do chunk e viram na direção da margem do rio.
    
    // Joshua walks 5 units left in world space, toward the riverbank.
    yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Joshua", new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0f, Vector3.left * 5f, Space.World, null, null, false, false, false, 2f, false, string.Empty, null, new Vector3(), false, false);

    // The walk above is yielded, then a 3 wait follows, before the camera stops following.
    yield return this.Waiting(3f);
    // This stops the follow that camFollowInstant started in Initializing, so the zoom and
    // rotation below do not track Joshua.
    CameraFollow.CamStopFollow();

    // Cria animacao da camera dando zoom no chão
    CameraManager.SetCamSettings(-1f, 0.1f, false, false, default(bool?), default(bool?));
    // LerpFov is not yielded; the field-of-view change runs while the following lines are spoken.
    CameraZoom.LerpFov(true, 0f, 20f, 5f, 0f);

    // From here on, the Saying calls pass true in the ninth argument and false in the sixteenth,
    // the reverse of the earlier lines.
    yield return DialogManager.Saying("Joshua", "Não é lindo?", "Isnt beautiful?", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    yield return DialogManager.Saying("Joshua", "Anos de persistência valeram a pena!", "Years of persistence paid off!", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    yield return DialogManager.Saying("Joshua", "Não espero a hora de contar a todos as boas notícias!", "I can't wait to tell everyone the news!", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    // After this 2 wait, a rotation of 90 degrees about the left axis starts without yield and
    // turns while the next lines play.
    yield return this.Waiting(2f);

    // Camera vai em direção ao chão ao lado de Moisés
    CameraMovement.RotateWithAngles(new Vector3(), Vector3.left * 90f, string.Empty, string.Empty, 5f, -1f, false);

    // Ele se dá conta de que Moisés morreu.
    yield return DialogManager.Saying("Joshua", "Não é Moisés?", "Isnt Moses?", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    yield return DialogManager.Saying("Joshua", "...Moisés?  ", "...Moses?   ", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

    yield return DialogManager.Saying("Joshua", "Descanse em Paz meu amigo", "Rest in Peace my friend", string.Empty, string.Empty, string.Empty, string.Empty, null, true, null, 0f, 0f, null, string.Empty, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

  // Logs to the Unity console just before the stage waits on the dialog.
  print($"Waiting Dialog finish");
    // WaitingDialog blocks until the last line is done, so the black screen does not cover it.
    yield return DialogManager.WaitingDialog();

    // Tela preta
    yield return LoadingManager.ShowingLoading(5f); 
    // Stop is called only after ShowingLoading with 5 has finished.
    CameraMovement.Stop();
  }
}
