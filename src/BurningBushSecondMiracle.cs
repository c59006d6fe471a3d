/*
 * Builds and plays the burning-bush stage: Initializing places the bush, its fire and sound, and
 * Moses in the "MountSinaiTop" chunk, then Staging runs the scene as one coroutine. Each step that
 * is yielded waits for its coroutine to finish before the next one starts. Calls that are not
 * yielded start and return at once, so they overlap with whatever comes next. Characters and items
 * are passed between managers by name strings such as "Moses", "Sarsa", "Snake" and "Staff", so a
 * name must match the one used when it was created or spawned. The player steps in at two points:
 * walking back to the bush and choosing an action.
 */
using UnityEngine;
using System.Collections;

public class BurningBushSecondMiracle : Stage
{
    public BurningBushSecondMiracle ()
    {		
    }

    /// <summary>
    /// Matches the chunk that "Sarsa" is created in during Initializing, so the stage opens where
    /// the bush stands.
    /// </summary>
    public override string StartChunk
    {
        get
        {
            return "MountSinaiTop";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            // DataLocalized takes the Portuguese text first and the English text second.
            return new DataLocalized("O Segundo Milagre", "The Second Miracle");        
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("Moisés tem uma conversa especial", "Moses have a special conversation in the mount");
        }
    }

    /// <summary>
    /// "Sarsa" is created before the fire effect and the Moses spawn because both of those calls
    /// name "Sarsa" as an argument.
    /// </summary>
    public override IEnumerator Initializing ()
	{
        CharacterManager.CreateCharacter("Sarsa", "Sarsa", "Sarsa", "MountSinaiTop", string.Empty, new Vector3(), new Vector3(), new Vector3());
        EffectManager.SpawnEffect("FireLarge", string.Empty, new Vector3(), new Vector3(), string.Empty, string.Empty, "Sarsa", string.Empty, string.Empty, null, -1f, string.Empty, 0f);
        // The fire sound starts here, together with the fire effect.
        SoundManager.PlayAudio("Fire", null, 0.5f, -1f);
        CharacterManager.Spawn(null, string.Empty, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3 (), null, "Sarsa", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3 (),string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,  Vector3.right*40, Vector2.zero, 0, 0, 0, null, Vector3.back, false, true, true, 1, true, new Vector3 (), string.Empty, null,string.Empty, true, Vector3.right * 10f, 1f, false, false);
        // Yielded, so Initializing ends only after this short pause.
        yield return Waiting (0.2f);
	}

    public override IEnumerator Staging() 
    {
        // Yielded, so the dialogue below starts only once this move of Moses along Vector3.right *
        // 10 is done.
        yield return MoveManager.Moving(0.0f, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0, Vector3.right * 10, Space.World, null, null, true, false, false, 2, false, string.Empty, null, new Vector3(), false, false);
        // The array is read as flat groups of three: speaker, Portuguese line, English line. Its
        // length must stay a multiple of three; these 6 entries give two lines for Moses.
        yield return DialogManager.SayingSequence(new string[] { "Moses", "O que aconteceu..", "What happened...", "Moses", "Minha mão não está mais leprosa...", "My hand is normal again..." });
        yield return MoveManager.Looking(null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty, new Vector3(), null, null, string.Empty, null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), Vector3.left, null, false, Space.World, 0, 0.5f, false);
        yield return DialogManager.SayingSequence(new string[] { "Moses", "Não vou ser mais covarde...", "I wont be afraid anymore...", "Moses", "Não vou mais fugir", "I wont run away again" });
        // This moves Moses back along Vector3.left * 5 before the player gets control.
        yield return MoveManager.Moving(0.0f, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0, Vector3.left * 5, Space.World, null, null, false, false, false, 2, false, string.Empty, null, new Vector3(), false, false);    
        // Gameplay pauses the script here: the player walks Moses to "Sarsa", with the goal text
        // given in Portuguese and then English, and the stage resumes only when this coroutine
        // completes.
        yield return MoveManager.GameplayMoving(0.0f, null, "Moses", null, "Sarsa", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, new Vector3(), new Vector3(), null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 12.0f, "Volte a sarsa ardente", "Comeback to the burning bush", true, string.Empty, false);        
        // A single line uses separate speaker, Portuguese and English arguments instead of a
        // grouped array.
        yield return DialogManager.Saying("Sarsa", "Agora Eis o segundo sinal Moisés", "Now the second sign Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, string.Empty, false, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        {
            // Portuguese and English option texts line up by index; both arrays must keep the same
            // length and order.
            string[] optionsBra = new string[]{"Olhar própria mão", "Olhar para trás", "Jogar o cajado"};
            string[] optionsUsa = new string[]{"Look hands", "Look backwards", "Throw Rod"};

            // Yielded, so Moses does not turn around until the choice coroutine has finished.
            yield return ChoiceController.GameplayChoice("Choose what to do next", "Escolha a próxima ação", 2, optionsBra, optionsUsa, null, 0.3f);
        }
        yield return MoveManager.Looking(null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty, new Vector3(), null, null, string.Empty, null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), Vector3.back, null, false, Space.World, 0, 0.5f, false);

        // Moses throws the "Staff".
        yield return ItemManager.Throwing("Moses", true, null, string.Empty, string.Empty, null, null, null, "Staff", new Vector3(), 0f, 3f, -1f, 5f, 1f, -1f, false, false, null);
        // Runs only after Throwing has finished, so the staff is hidden before the "Snake" spawn
        // below, whose arguments name "Staff" and "Moses".
        ItemManager.HideItem("Moses", "Staff");

        // Spawns the "Snake" character, passing "green" and the "Staff" and "Moses" names.
        CharacterManager.Spawn(null, string.Empty, string.Empty, "Snake", string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, "green", null, null, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3 (), null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3 (), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, "Staff", "Moses", false, new Vector3 (), Vector2.zero, 0, 0, 0, null, new Vector3 (), false, true, true, 1, false, new Vector3 (), string.Empty, null, string.Empty, false, new Vector3 (), 1f, false, false);

        // Not yielded; the magnifier focuses on "Snake" with an offset of Vector3.down * 3 while
        // the yielded wait below holds the stage.
        MagnifierManager.MagnifierShow(7.0f, "Snake", string.Empty, null, null, Vector3.down * 3, -1f);
        yield return Waiting(5);
        // Runs after Waiting(5), so the magnifier stays up for the length of that wait before it
        // is hidden.
        MagnifierManager.MagnifierHide(0.3f, true);

        // Not yielded, so Moses starts turning toward "Sarsa" while the dialogue below begins.
        MoveManager.Look(null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, new Vector3(), null, false, null, "Sarsa", string.Empty, string.Empty, string.Empty, new Vector3(), new Vector3(), null, false, Space.World, 0.5f, false);

        // 15 entries in groups of three give five lines: two for Moses, then three for Sarsa.
        yield return DialogManager.SayingSequence(new string[] { "Moses", "Ah o cajado virou uma cobra!", "Ah the staff became a snake!", "Moses", "Então é verdade, és o senhor de nosso povo.", "Then it is true, you are the God of our people", "Sarsa", "Voce dirá a Faraó: o Eu sou me enviou a vos!", "Tell the Pharaoh that I sent you!", "Sarsa", "Para que deixe o meu povo ir para me servir!", "For my people go!", "Sarsa", "Vá Moisés e sempre estarei ao seu lado", "Go now Moses, I will always be with you" });
        CameraFollow.CamFollow(false, null, "Moses", null, 0f, false, false, false);
        // The target is "Snake" with an offset of Vector3.back * 3 + Vector3.right * 3, i.e. (3,
        // 0, -3) relative to the snake.
        yield return MoveManager.Moving(0.0f, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, "Snake", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.back * 3 + Vector3.right * 3, 0, new Vector3(), Space.World, null, null, false, false, false, 2, false, string.Empty, null, new Vector3(), false, false);
        // Runs after Moses has reached the snake and before the staff is shown at the snake's
        // position.
        CharacterManager.SetActiveCharacter(string.Empty, "Snake", string.Empty, null, null, false);
        // Shows the staff at "Snake" so that Recovering can then hand it back to Moses.
        ItemManager.ShowItemAt("Moses", "Staff", new Vector3(), "Snake");
        yield return ItemManager.Recovering("Moses", null, null, string.Empty, null, "Staff", null, new Vector3(), new Vector3(), 1f, false, true);
        yield return Waiting(1);
        // Not yielded; the final Waiting(2) gives this move toward Vector3.right * 40 time to play
        // before Staging returns.
        MoveManager.Move(0.0f, null, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, new Vector3(), 0, Vector3.right * 40, Space.World, null, false, false, false, 2, false, null, new Vector3(), false, false);
        yield return Waiting (2);
    }
}
