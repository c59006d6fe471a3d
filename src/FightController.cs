/*
 * Runs a repeatable fight minigame as a coroutine. It resolves both fighters, points the camera at
 * the player's fighter, then loops a narrative prompt, a looping punch/kick animation and a
 * "Fight" action bar until a round ends without the failure callback running. Afterwards the
 * camera target, zoom and "Action" sound are restored, and the opponent optionally plays its death
 * animation.
 */
using System.Collections;
using UnityEngine;

public class FightController : MonoBehaviour {

	/// <summary>
	/// Static so that the stop call after the action bar can reach the animation coroutine started
	/// on the controller's own GameObject.
	/// </summary>
	public static IEnumerator coroutineAnimatingFight = null;

	/// <summary>
	/// A non-empty nickname overrides the matching Character argument; both fighters must be
	/// non-null once resolved.
	/// </summary>
	public static IEnumerator Fighting(string selfNickname = "", string opponentNickname = "", Character selfNpc = null, Character opponentNpc = null, bool killOpponent = true) {
		if (selfNickname != string.Empty)
			selfNpc = CharacterManager.FindCharacter(selfNickname);
		if (opponentNickname != string.Empty)
			opponentNpc = CharacterManager.FindCharacter(opponentNickname);

		GameplayManager.Get<FightController>().gameObject.SetActive(true);

		Transform originalTarget = CameraFollow.instance.target;
		CameraFollow.instance.target = selfNpc.transform;

		while (true) {
			// Revives the player's fighter at the start of every round, because a lost round calls
			// Die.
			selfNpc.UnDie();

			CameraZoom.ZoomTo(0f);

			if (!Singleton<PlaybackManager>.instance.fastMode)
				yield return new WaitForSeconds(1f);

			yield return NarrativeManager.Narrative("Aperte repetidamente rápido para lutar.", "Press fight button repeatdly.");

			SoundManager.PlayAudio("Action");

			coroutineAnimatingFight = AnimatingFight(selfNpc.animator, opponentNpc.animator);
			GameplayManager.Get<FightController>().StartCoroutine(coroutineAnimatingFight);

			// Starts true and is cleared only by the first callback given to the action bar, which
			// also kills the fighter; a round where it stays true leaves the loop.
			bool hasWon = true;
			yield return ActionBarController.GameplayActionBar(LocalizationManager.Get<string>("Perdeu na Luta", "Lost the fight"), "Fight", 0.25f, 0.08f, 0.5f, 1f, 0f, 10f, 200, null, null, string.Empty, string.Empty, string.Empty, false, () => {
				hasWon = false;
				selfNpc.Die();
				Singleton<SoundManager>.instance.backgroundMusic.FadeOutMusic();
			}, () => {
				selfNpc.UnDie();
				Singleton<SoundManager>.instance.backgroundMusic.FadeInMusic();
			});

			if (coroutineAnimatingFight != null)
				GameplayManager.Get<FightController>().StopCoroutine(coroutineAnimatingFight);

			Singleton<SoundManager>.instance.backgroundMusic.UndoChangeBackgroundMusic();

			if (!Singleton<PlaybackManager>.instance.fastMode)
				yield return new WaitForSeconds(1f);

			if (hasWon)
				break;
		}

		CameraZoom.ZoomTo(0.5f);
		CameraFollow.instance.target = originalTarget;

		SoundManager.StopAudio("Action");

		if (killOpponent)
			opponentNpc.animator.SetTrigger("Die");

		GameplayManager.Get<FightController>().gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays up to 100 one-second exchanges unless stopped. Even rounds show the opponent getting
	/// hit and then the player attacking half a second later; odd rounds show the reverse. Each
	/// attack is Punch or Kick with equal odds.
	/// </summary>
	static IEnumerator AnimatingFight(Animator self, Animator opponent) {
		for (int i = 0; i < 100; i++) {
			yield return new WaitForSeconds(0.5f);
			if (i % 2 == 0) {
				opponent.SetTrigger("GetHit");

				yield return new WaitForSeconds(0.5f);

				string attackAnimation = UnityEngine.Random.Range(0f, 1f) > 0.5f ? "Punch" : "Kick";
				self.SetTrigger(attackAnimation);
			} else {
				string attackAnimation = UnityEngine.Random.Range(0f, 1f) > 0.5f ? "Punch" : "Kick";
				opponent.SetTrigger(attackAnimation);

				yield return new WaitForSeconds(0.5f);

				self.SetTrigger("GetHit");
			}
		}
	}

}
