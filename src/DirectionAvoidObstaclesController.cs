/*
 * Runs a sideways-dodging obstacle minigame by pairing the on-screen direction buttons with the
 * general AvoidObstaclesController gameplay. Left and right presses move the character in fixed
 * steps and keep a signed step count, path, which the per-frame callback uses to disable a button
 * once the step limit is reached. The callbacks passed to AvoidObstaclesGameplay handle losing,
 * per-frame updates, restarts, nearby objects and entering objects, mostly by toggling the
 * buttons, playing or stopping audio and forwarding to the caller's own callbacks. The direction
 * buttons are hidden once that coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectionAvoidObstaclesController : MonoBehaviour {
	public static IEnumerator AvoidObstaclesGameplay(Character character = null,
    string nickname = "", List<Transform> targets = null, List<Character> charactersTargets = null, 
	string nicknames = "", Vector3[] points = null, string spotArray = "", string spotArrayScenario = "",
	Vector3 point = new Vector3(), Transform dest = null, string spot = "", string chunk = "", 
	string toNickname = "", string toChunkPosition = "", bool moveCharacter = true,
	bool dieOnTouch = true, Vector3 offset = new Vector3(), 
	string losebra = "", string loseusa = "", string help = "", 
	float size = 1f, Vector3 sizev = new Vector3(), 
	System.Action onlose = null, System.Action onupdate = null, System.Action onrestart = null,
	string onrestart_setcharactersPosNicknameThem = "", string onrestart_setcharactersPosSpotArray = "",
	System.Func<bool> haswin = null, bool useNearMethodWin = true, bool useFarMethodWin = false,
	System.Action<GameObject, GameObject> onnear = null, System.Action<GameObject, GameObject> onenter = null,
	string onenteraudio = "", string onlosestopaudio = "", string onrestartaudio = "", 
	bool movelerpnearestto = false,
	int maxPath = 7, float moveDistance = 3f, float moveTime = .2f) {
                // A non-empty nickname replaces the character argument with the one
                // CharacterManager finds.
                if (nickname != string.Empty) character = CharacterManager.FindCharacter(nickname);

        // Signed count of steps taken: the right callback adds one and the left callback subtracts
        // one.
        int path = 0;

                var direction = GameplayManager.Get<DirectionController>();

                direction.Show(right => {
                    // Presses are ignored while the character is still tweening, so each step
                    // finishes before the next one and path stays in line with the steps taken.
                    if (iTweenUtils.HasITween(character)) return;

                    path++;
                    // The right callback moves the character along world -X by moveDistance; the
                    // left one moves it along +X.
                    iTween.MoveAdd(character.gameObject, Vector3.left * moveDistance, moveTime);

                }, left => {
                    if (iTweenUtils.HasITween(character)) return;

                    path--;
                    iTween.MoveAdd(character.gameObject, Vector3.right * moveDistance, moveTime);
                });

                yield return AvoidObstaclesController.AvoidObstaclesGameplay(null, nickname,
                 null, null, string.Empty, null, spotArray, string.Empty,  new Vector3(), null,
                 string.Empty, string.Empty, toNickname, string.Empty, false, false, offset, 
                 losebra, loseusa, string.Empty, string.Empty, string.Empty, 1f, sizev, () => {
                    
                    if (onlosestopaudio != string.Empty)
                        SoundManager.StopAudio(onlosestopaudio);

                    // After a loss both buttons are disabled until the restart callback enables
                    // them again.
                    direction.rightButton.interactable = false;
                    direction.leftButton.interactable = false;

                    if (onlose != null)
                        onlose();
                  },
                 () => {
                    // Limits sideways travel: with maxPath 7 and moveDistance 3 the character can
                    // take at most 7 steps, 21 units, either way from where it started.
                    direction.rightButton.interactable = path < maxPath;
                    direction.leftButton.interactable = path > -maxPath;

                    // Each frame the character also drifts along world -X at 4 units per second.
                    character.transform.Translate(Vector3.left * Time.deltaTime * 4f, Space.World);

                    if (onupdate != null)
                        onupdate();

                 },
                () => {

                    if (onrestartaudio != string.Empty)
                        SoundManager.PlayAudio(onrestartaudio, null, .5f);

                    direction.rightButton.interactable = true;
                    direction.leftButton.interactable = true;

                    if (onrestart != null)
                        onrestart();

                    // Characters are repositioned on restart only when both the nickname list and
                    // the spot array are given.
                    if (onrestart_setcharactersPosNicknameThem != string.Empty &&
                        onrestart_setcharactersPosSpotArray != string.Empty)

                        MoveManager.SetCharactersPosRot(onrestart_setcharactersPosNicknameThem,
                        spotArray: onrestart_setcharactersPosSpotArray);
                 }, null, false, false, 8f, true, (g, o) =>
                 {
                    // When enabled, the named character is pulled toward the nearby object each
                    // frame with a lerp factor of 6 times deltaTime.
                    if (movelerpnearestto)
                    {
                        MoveManager.SetCharacterPosRot(nickname: nickname,
                        lerp: Time.deltaTime * 6f, pos: o.transform.position);
                    }

                    if (onnear != null)
                        onnear(g, o);
                 }, (g, o) =>
                 {
                    if (onenteraudio != string.Empty)
                        SoundManager.PlayAudio(onenteraudio, null, .5f);

                    if (onenter != null)
                        onenter(g, o);
                 });

                // Also clears the stored callbacks, so no button presses reach this gameplay after
                // it ends.
                direction.Hide();
	}
}
