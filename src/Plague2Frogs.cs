/*
 * Scripts the frogs scene as a Stage. Initializing places the Pharaoh and a guard at the
 * NearPharaohChair spot in the palace. Staging then runs as one coroutine in which each yield
 * return holds the scene until that dialog, move or gameplay step finishes, while calls without a
 * yield are started and the script goes straight on. The frogs are spawned once and then addressed
 * by their character name, so the frog jump action and the obstacle gameplay both rely on that
 * spawn having run first.
 */
using System.Collections;
using UnityEngine;

public class Plague2Frogs : Stage {
	public Plague2Frogs () { }

    public override string StartChunk
    {
        get { return GameProgress.StagesNames.PharaohPalace; }
    }

    public override bool allowScenarioCharacters
    {
        get {return false;}
    }

    /// <summary>
    /// Each DataLocalized takes the Portuguese text first and the English second, the same order
    /// the dialog arrays below use.
    /// </summary>
    public override DataLocalized GetTitle
    {
        get{ return new DataLocalized("Rãs", "Frogs"); }
    }

    public override DataLocalized GetAbout
    {
        get{ return new DataLocalized("A segunda Prada do egito, rãs sobre toda cidade", "The second plague with frogs over the egypt city"); }
    }

	public override IEnumerator Initializing ()
	{
        // The two spawns share the same spot and stage. They differ only in the name, a
        // Vector2(-5, 3), a facing of Vector3.back instead of Vector3.left, and one boolean. Later
        // steps refer to the guard as Guard_0, not Guard.
        CharacterManager.Spawn (null, "", GameProgress.CharactersNames.Pharaoh, "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", new Vector3(), null, "", "NearPharaohChair", GameProgress.StagesNames.PharaohPalace, "", "", "",
            new Vector3(), "", "", "", -1, false, "", "", "", "", false, new Vector3(), new Vector2(), 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            new Vector3(), "", null, "", true, new Vector3(), 1f, false, false);

        CharacterManager.Spawn (null, "", "Guard", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", new Vector3(), null, "", "NearPharaohChair", GameProgress.StagesNames.PharaohPalace, "", "", "",
            new Vector3(), "", "", "", -1, false, "", "", "", "", false, new Vector3(), new Vector2(-5f, 3f), 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            new Vector3(), "", null, "", false, new Vector3(), 1f, false, false);

		// A short 0.2 second pause ends initialization before Staging begins.
		yield return Waiting (0.2f);
	}

	public override IEnumerator Staging ()
	{
        // SayingSequence reads the flat array in triples of speaker, Portuguese line and English
        // line, so these 12 strings make 4 spoken lines.
        yield return DialogManager.SayingSequence(new string[]{
            GameProgress.CharactersNames.Pharaoh, "Dia inteiro sentado hora de descansar!","All day sit down, time to rest up!",
            "Guard_0", "Senhor irei lhe acompanhar para seu quarto!", "Sir I am going to escort you to your chambers",
            GameProgress.CharactersNames.Pharaoh,"Não! Me deixa em paz! preciso de um pouco de privacidade!","Let me alone! I need some privacy!",
            "Guard_0","Sim Senhor!", "Yes Sir"});

        string[] spots = new string[]{GameProgress.Scenarios.Entrance, GameProgress.Scenarios.Bed}; // spot names
        // The player must steer the Pharaoh through the listed chamber spots. The two trailing
        // strings are the Portuguese and English instructions.
        yield return MoveManager.GameplayMoving (0, null, GameProgress.CharactersNames.Pharaoh, null, "", "", "", "", "", "", null, new Vector3(),new Vector3(),
            null, null, null, "", "", spots, GameProgress.StagesNames.PharaohChamber, null, null, 8f, "Mova Faraó para sua cama descansar", "Move Pharaoh to your bed");

        // The camera is pointed at the Pharaoh before the scripted walk, so it is already on him
        // when he moves to the bed.
        CameraFollow.CamFollow (false, null, GameProgress.CharactersNames.Pharaoh);
        // The world-space vector here is forward*6 + left*4, which works out to (-4, 0, 6).
        yield return MoveManager.Moving (0, null, false, "", "", GameProgress.CharactersNames.Pharaoh, new Vector3(), null, null, "", null, Scenarios.Bed, GameProgress.StagesNames.PharaohChamber,
            "", "", "", "", "", "", "", new Vector3(), "", "", "", "", -1, Vector3.forward * 6 + Vector3.left * 4, 0, new Vector3(), Space.World, null, null, false, false, false, 2f);

        yield return DialogManager.Saying (GameProgress.CharactersNames.Pharaoh, "Enfim cama e sussego!","Peace now!");
        // The frog sound starts before the Pharaoh turns toward Vector3.back, so his "???" line
        // comes as a reaction to it.
        SoundManager.PlayAudio(GameProgress.AudiosNames.Frogs, null, 0.5f, -1);
        MoveManager.Look (null, GameProgress.CharactersNames.Pharaoh, null, "", "", null, null, "", new Vector3(), null, false, null, "", "", "", "", new Vector3(), Vector3.back);
        
        yield return DialogManager.Saying (GameProgress.CharactersNames.Pharaoh, "???","???");
        SoundManager.PlayBackground(GameProgress.AudiosNames.DarkTheme);

        yield return NarrativeManager.Narrative("O rio produzira rãs em abundancia que subirão e virão em todas as casas e território.", "Frogs will come from the river in abundance and invaded streets, houses andd palaces.");
        yield return Waiting (1f);

        string prefab = CharactersNames.Frog;

        // The frogs are spawned in the PharaohChamber with the frog audio attached. They must
        // exist before ExecuteActionForCharacters selects them by the Frog name.
        CharacterManager.SpawnMultiple(prefab, "", null, "", "", false, null, "", null, "", 0, "", null, null, "", GameProgress.AudiosNames.Frogs, 
            GameProgress.StagesNames.PharaohChamber, "", "", "", 
            Vector3.right * 4, null, null, new Vector3(), 0, 0, false, false, null, Vector3.left, null, Vector3.one * 1.5f, "", null, "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", false, true, false, 1f, false, 0, 1, -1, new Vector3());
        
        // The options are passed as flat key/value pairs: action JumpingFrog, forwardJumpDistance
        // 8, heightJump 5 and speed 50.
        CharacterManager.ExecuteActionForCharacters (GameProgress.CharactersNames.Frog, null, new object[] {"action", "JumpingFrog", "forwardJumpDistance", 8f, "heightJump", 5f, "speed", 50f});

		yield return DialogManager.SayingSequence(new string[]{
            GameProgress.CharactersNames.Pharaoh, "Guardaasss!! Ajudaa!","Guardsssss!! Help!",
            GameProgress.CharactersNames.Pharaoh, "...Ninguém vai vir?!","...Nobody will come help me?!",
            GameProgress.CharactersNames.Pharaoh, "Preciso sair daqui!","I need to get out!"
        });

        CameraManager.SetCamSettings (-1f, -1f, false, false, false);
        // The Pharaoh has to reach Guard_0 while avoiding every character named Frog. The first
        // message is the one shown when he touches a frog.
        yield return AvoidObstaclesController.AvoidObstaclesGameplay (null, GameProgress.CharactersNames.Pharaoh, null, null, GameProgress.CharactersNames.Frog, null, "", "", new Vector3(), null, "", "", "Guard_0", "", true, true, new Vector3(),
            "O Faraó tocou no sapo e morreu de nojo", "Pharaoh touched the frog died of disgusting", "", "Comeback to your throne without touching a frog.", "Volte para seu trono sem tocar em um sapo.", 1f, new Vector3(),
            null, null, null, null, false, false, 8f, false, null, null);
        yield return Waiting (0.5f);

        // The view switches to panoramic only after the escape gameplay has returned.
        CameraManager.SetCamViewMode (CamViewMode.Panoramic, false);

        // Back * 3 gives (0, 0, -3) in world space, used as the Pharaoh's position near Guard_0.
        Vector3 posPharaohToExit = Vector3.back * 3f;
        yield return MoveManager.Moving (0, null, false, "", "", GameProgress.CharactersNames.Pharaoh, new Vector3(), null, null, "Guard_0", null, "", "", "", "", "", "", "", "", "",
            new Vector3(), "", "", "", "", -1, new Vector3(), 0, posPharaohToExit, Space.World, null, null, false, false, false, 2f);

		yield return MoveManager.Looking (null, "", GameProgress.CharactersNames.Pharaoh, null, "", null, "", null, "", new Vector3(), null, null, "Guard_0", null, false, -1, "", "", "", "", "", "", new Vector3(), new Vector3());
		// The TouchGround gesture starts without a yield, so it plays during the coughing dialog
		// that follows.
		CharacterManager.GestureStart (GameProgress.CharactersNames.Pharaoh, null, "", "", null, null, null, "TouchGround", false, -1, -1);
		yield return DialogManager.SayingSequence(new string[]{
            GameProgress.CharactersNames.Pharaoh, "cof cof cof","cof cof cof",
            GameProgress.CharactersNames.Pharaoh, "Nunca corri tanto!","Never walked for so long!",
            GameProgress.CharactersNames.Pharaoh, "Guarda... se livre desses sapos!", "Guard... take care of these frogs!",
            "Guard_0", "Sim senhor!","Yes Sir!"
        });

        // The guard's walk of left * 35 is not awaited. The stage ends after the 1.5 second wait,
        // whether or not the guard has arrived.
        MoveManager.Move (0, null, "", "Guard_0", new Vector3(), null, null, "", null, "", "", "", "", "", -1,
            "", "", "", "", new Vector3(), "", new Vector3(), 0, Vector3.left * 35, Space.World, null, false, false, false, 2f);
        yield return Waiting (1.5f);
    }
}
