/*
 * Defines a stage that starts in the MarahCitySquare chunk and gives its title and description as
 * a Portuguese text followed by an English one. Initializing spawns five characters around the
 * Well and then pauses briefly. Staging runs the scene as one coroutine, and each yielded call
 * finishes before the next step begins. The scene plays as dialogue, Moses walking to a tree, an
 * action bar, taking the branch, walking back to face the Well, a speech, throwing the branch,
 * recoloring the water props, and closing dialogue and narration.
 */
using UnityEngine;

/// <summary>
///     Stage: Bitter Waters 
/// </summary>
public class BitterWaters : Stage
{
	/// <summary>
	/// Every spawn, move, look, prop and recolor call in this stage passes this same chunk name, so
	/// renaming it means changing each of those calls as well.
	/// </summary>
	public override string StartChunk => "MarahCitySquare";

	public override DataLocalized GetTitle => new DataLocalized(
		"Águas Amargas de Mara",
		"Bitter Waters from Marah"
	);

	public override DataLocalized GetAbout => new DataLocalized(
		"O povo reclama da água mas O Senhor tem a solução.",
		"People complain about water but Lort help them."
	);

	/// <summary>
	/// Spawns all five characters in one call anchored by the Well; the Vector2 array holds one
	/// entry for each of the five names, so adding a character means adding an offset too.
	/// </summary>
	public override System.Collections.IEnumerator Initializing()
	{
		// Characters
		CharacterManager.SpawnMultiple(
			string.Empty, string.Empty,
			new string[] {
				"Moses",
                "Aarao",
                "Miriam",
                "Joshua",
                "HebrewManYellow"
            },
			string.Empty, string.Empty, false, null, string.Empty, null, string.Empty,
			0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Well", "MarahCitySquare", string.Empty,
			Vector3.left * 20f, null,
            new Vector2[] {
                new Vector2( 1, 0),
                new Vector2( 1, 8),
                new Vector2( 0, 6),
                new Vector2( 2, -6),
                new Vector2( 1, 8)
            },
			Vector3.zero, 0f, 0f, false, false, null, Vector3.right,
			null, Vector3.zero, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true,
			true, true, 1f, false, 0, 1, 0, Vector3.zero
		);
		// This 0.2 wait is the only yield in Initializing, so the spawn above happens in the
		// coroutine's first step.
		yield return Waiting(0.2f);
	}

	public override System.Collections.IEnumerator Staging()
	{
        // Arguments come in groups of three: a speaker, a Portuguese line, then its English line.
        yield return DialogManager.SayingSequence(
            "Miriam", "Água está aqui", "Water is here",
            "Hebrew", "Mas a água está com uma cor estranha", "Strange the color of this water, is it poisoned?",     
            "Hebrew", "Caminhamos dias pra beber essa água ruim?!", "Walking days in the desert to drink this bitter water?");      
        // The camera is set to follow Moses before his first walk, and no later call in this stage
        // changes it.
        CameraFollow.CamFollow(nickname: "Moses");
		// The move to TreeNearWell is awaited, so the gesture and the action bar start only once
		// it ends.
		yield return MoveManager.Moving(
            0f, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, string.Empty,
            null, "TreeNearWell", "MarahCitySquare", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.zero, 0f, Vector3.zero, Space.World,
            null, null, false, true, false, 2f, false, string.Empty, null, Vector3.zero,
            false, false);

        // TouchGround stays on through the narration, the action bar, the branch sound and a
        // one-second wait, and it is stopped only after all of them.
        CharacterManager.GestureStart("Moses", gesture: "TouchGround");
        yield return NarrativeManager.Narrative("Pressione várias vezes para retirar o galho da árvore","Press several times to remove the branch");
        // The bar drains 0.1 a second on its own and each press adds 0.08; it is won when full.
        yield return ActionBarController.GameplayActionBar(
	        iconId: string.Empty,
	        loseText: string.Empty,
	        opponentForce: 0.1f,
	        selfForce: 0.08f,
	        winValue: 1f,
	        initialValue: -1,
	        foregroundColor: Color.gray
        );
        SoundManager.PlayAudio("BranchBreak", null);
        yield return Waiting(1f);
        CharacterManager.GestureStop("Moses", gesture: "TouchGround");
        // The prop is taken under the name Branch, which is the name Throwing uses later.
        ItemManager.TakePropByHand("Moses", prop: "Branch", chunk: "MarahCitySquare");

        // After a one-second pause Moses walks back toward the Well; this move passes an offset of
        // Vector3.left * 12 + Vector3.forward * 3, which is (-12, 0, 3), where the walk to the
        // tree passed Vector3.zero.
        yield return Waiting(1f);
        //Moves back
        yield return MoveManager.Moving(
            0f, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, string.Empty,
            null, "Well", "MarahCitySquare", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.left * 12f + Vector3.forward * 3f, 0f, Vector3.zero, Space.World,
            null, null, false, true, false, 2f, false, string.Empty, null, Vector3.zero,
            false, false);
        // The Look call is not yielded, so Moses's speech to the Well starts right away.
        MoveManager.Look(
            null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, Vector3.zero, null,
            false, null, string.Empty, "Well", "MarahCitySquare", string.Empty, Vector3.zero, Vector3.zero, null, false,
            Space.World, 0.5f, false);
        yield return DialogManager.SayingSequence(
        	"Moses", "se ouvires a voz do Senhor seu Deus", "If you listen carefully to the Lord",
	        "Moses", "guardares o seus estatutos e fizer o que é reto", "and do what is right in his eyes", 
	        "Moses", "nenhuma enfermidade vira sobre ti", "Lord will not bring on you any of the diseases",
	       	"Moses", "porque o Senhor que te sara", "Because He is who heals you" 
        );
        CharacterManager.GestureStart("Moses", gesture: string.Empty);
        // Throwing is awaited, so the water recolor below starts only after Moses has thrown the
        // Branch he took from the tree.
        yield return ItemManager.Throwing("Moses", characterItemName: "Branch");

        // Changes the _HorizonColor material property on both Well/Water and Lagoon toward the
        // named color lightcyan. The call is not yielded, so the one-second wait below is what
        // holds back the closing dialogue.
        ScenarioManager.LerpPropMaterialColor(
	        prop: string.Empty,
	        props: new string[]{ "Well/Water","Lagoon"},
	        chunk: "MarahCitySquare",
	        colorProp: "_HorizonColor",
	        start: new Color(),
	        end: new Color(),
	        endColor: "lightcyan"
        );
        //cor da agua -> azu
        yield return Waiting(1f);
        yield return DialogManager.SayingSequence(
            "Hebrew", "A água ficou pura!", "The water is pure!",
            "Aarao", "Podemos beber ela agora!", "We can drink now!",
            "Miriam", "Um milagre do senhor!", "A miracle!");
        // This narration is the last step of Staging, so the stage's coroutine ends with it.
        yield return NarrativeManager.Narrative("Assim repondo as forças os hebreus continuaram", "Now the hebrews will continue their journey through the Desert");
	}
}
