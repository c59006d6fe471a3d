/*
 * Builds the shepherding stage in the "MountSinaiLow" chunk. Initializing deactivates a "Block"
 * prop and puts Moses and a group of "Sheep" on the chunk's "Path". Staging walks Moses in, then
 * hands control to a gameplay task in which he finds the sheep, and ends with dialogue and a walk
 * off. The private Shepherding coroutine raises Moses's hand, plays sounds and a line, then starts
 * a group move. Its name matches the "Shepherding" string passed to the task call.
 */
using UnityEngine;
using System.Collections;

public class ClimbingTheMountSinai : Stage
{
    public ClimbingTheMountSinai ()
    {		
    }

    public override string StartChunk
    {
        get
        {
            // Every chunk argument used in this stage (prop, spawns, task and group move) names
            // this same chunk.
            return "MountSinaiLow";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Subindo o Monte Sinai","Climbing the Mount Sinai");        
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            // Text is passed as the Portuguese string first and the English string second.
            return new DataLocalized("Ande através do caminho para pastorar as ovelhas", 
                "Moses have a special conversation in the mount");
        }
    }

    /// <summary>
    /// The "Block" prop is deactivated before anything spawns, and then Moses and the sheep are
    /// placed on "Path".
    /// </summary>
    public override IEnumerator Initializing ()
	{
		{// Desativa caminho
			string 	_chunk			= "MountSinaiLow";
			string 	_prop			= "Block";
			string 	_position		= string.Empty;
			string 	_rotation		= string.Empty;
			string 	_scale			= string.Empty;
			// false is the active state that gets applied to the "Block" prop.
			bool 	_active			= false;
			bool 	_activeInHierarchy = true;

            // The empty position, rotation and scale strings are passed through unchanged with the
            // locals above.
            ScenarioManager.SetPropActive(_chunk, _prop, null, _position, _rotation, _scale, _active, null, _activeInHierarchy, new Vector3());
		}
        // Moses spawns tied to "Path" in "MountSinaiLow" with an offset of Vector3.right * 15.
        CharacterManager.Spawn(null, string.Empty, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3 (), null, string.Empty, string.Empty, string.Empty, string.Empty, "Path", "MountSinaiLow", new Vector3 (), string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.right * 15, Vector2.zero, 0, 0, 0, null, Vector3.back, false, true, true, 1, true, new Vector3 (), string.Empty, null, string.Empty, true, new Vector3 (), 1f, false, false);
        {//Cria as ovelhas
            // Spawns several "Sheep" on the same "Path" and chunk that the task below searches.
            CharacterManager.SpawnMultiple(string.Empty, "Sheep", null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f, string.Empty, null, null, string.Empty, "Path", "MountSinaiLow", string.Empty, string.Empty, string.Empty, new Vector3(), null, null, new Vector3(), 5f, 0f, false, true, null, new Vector3(), null, new Vector3(), string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true, true, true, 1f, false, 0, 1, -1, new Vector3());
        }
        // Yielded, so Initializing finishes only after this short pause.
        yield return Waiting (0.2f);
    }

    public override IEnumerator Staging()
    {
        // Yielded, so the opening dialogue starts only after Moses has moved along Vector3.left *
        // 10.
        yield return MoveManager.Moving(0.0f, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0, Vector3.left * 10, Space.World, null, null, false, false, false, 2, false, string.Empty, null, new Vector3(), false, false);
        // Flat triples of speaker, Portuguese line and English line; 6 entries give two lines.
        yield return DialogManager.SayingSequence(new string[] { "Moses", "Acho que as ovelhas já comeram bastante!", "I think they already stayed too much", "Moses", "Hora de recorlhê-las!", "Time to find them!" });
        {// Moisés acha todas as ovelhas
            string _character = "Moses";

            // Yielded, so Staging stays here until the task coroutine completes. It links "Moses"
            // to "Sheep" objects along "Path", passes a Portuguese/English label and description,
            // and names "Shepherding", the same name as the private coroutine below.
            yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects (_character, null, Vector3.zero, string.Empty, string.Empty, null, null, null, null, string.Empty, string.Empty, "Path", "MountSinaiLow", string.Empty, string.Empty, null, string.Empty, string.Empty, "Ovelhas", "Sheeps", 8, "Sheep", true, true, true, true, null, "Shepherding", null, string.Empty, 10, null, string.Empty, string.Empty, string.Empty, string.Empty, false, true, true, "Ache todas as ovelhas que estão comendo através do caminho.", "Find all sheeps that are eating through the path.", false, true);						
		}
        // 9 entries in groups of three give three lines for Moses.
        yield return DialogManager.SayingSequence(new string[] { "Moses", "Pronto todas as ovelhas estão juntas!", "All sheeps are together!", "Moses", "Ufa! Subi todo o monte pra achar elas...", "Uhm.. I walked all over the mount...", "Moses", "Vou descansar um pouco", "I am gong rest up a little" });
        {
            {
                string _character = "Moses";

                // Not yielded; the Waiting(2) that follows keeps Staging running while this move
                // along Vector3.left * 30 plays.
                MoveManager.Move(0.0f, null, string.Empty, _character, new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, new Vector3(), 0f, Vector3.left * 30f, Space.World, null, false, true, true, 2f, false, null, new Vector3(), false, false);
            }
            yield return Waiting (2);
        }
    }

    #region shepherding
    /// <summary>
    /// Hand-raise and sound feedback for each sheep found. The gesture starts before the waits and
    /// stops only after the dialogue, so the hand stays raised through "One more sheep!".
    /// </summary>
    IEnumerator Shepherding ()
    {	
        {// Olhar pra Moisés
            yield return MoveManager.Looking(null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty, new Vector3(), null, null, string.Empty, null, true, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), new Vector3(), null, false, Space.World, 0, 0.5f, false);
        }
        {//  Levanta o braço
            CharacterManager.GestureStart("Moses", null, string.Empty, string.Empty, null, null, null, "RaiseHand", false, -1f, -1f, 0f);
        }
        yield return Waiting (0.5f);
        // Placed between two half waits, so both sounds play while the hand is up and before the
        // line is spoken.
        SoundManager.PlayAudios (new string[]{"Confirm","Sheep"});     
        yield return Waiting (0.5f);
        yield return DialogManager.Saying("Moses", "Mais uma ovelha!", "One more sheep!", string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, string.Empty, false, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        {//  Abaixa o braço
            // The stopped gesture must be named "RaiseHand" to match the one GestureStart began.
            CharacterManager.GestureStop("Moses", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "RaiseHand");
        }
        {//  Segue moisés boundary
            // Not yielded, so Shepherding returns as soon as this group move, keyed to "Moses" on
            // "Path" in "MountSinaiLow", has started.
            MoveManager.MoveThem(0,string.Empty, "Moses",  10, null, string.Empty, null, new Vector3(), 
                null, new Vector3(), null,null,string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, 
                string.Empty, "Path", "MountSinaiLow", new Vector3(), "Moses", new Vector3(), Space.World, 3f, false, true, 3f, false, true, null, new Vector3(), false);               
        }
    }
    #endregion
}
