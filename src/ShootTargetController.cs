/*
 * Runs a shoot-at-targets minigame. It sets the panel icon, help text and counter, slides the
 * panel in, then each frame turns a press into a terrain raycast from the camera and reports the
 * hit point by turning the character, throwing "Funda" or calling onclicked. Hits are counted only
 * through RaiseCounter, and the step ends when that count equals total (or in fast mode), after
 * which the panel is hidden.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShootTargetController : MonoBehaviour {

	public static ShootTargetController instance {
		get {
			return GameplayManager.Get<ShootTargetController>();
		}
	}

	public MovingRectTransform panel;
	public Image graphics;
	public Text counter;

	/// <summary>
	/// Reset to 0 at the start of each run; the win check compares it to total with ==, so total 0
	/// wins at once.
	/// </summary>
	private int targetsShot = 0;

	public static IEnumerator GameplayShootTarget(string labelbra = "", string labelusa = "", Func<bool> _hasWon = null, int total = 0, string iconId = "", string helpbra = "", string helpusa = "", string nickname = "", Character character = null, bool lookAtThePoint = false, Action<Vector3> onclicked = null, bool shootWithFunda = false) {
		
		if (nickname != string.Empty)
			character = CharacterManager.FindCharacter(nickname);
		
		if (iconId != string.Empty) {
			IconManager.GetIcon(iconId).Setup(instance.graphics);
		} else
			Debug.Log("___ No icon data!");
		
		if (helpbra != string.Empty && helpusa != string.Empty)
			HelpBook.SetHelpText(LocalizationManager.Get<string>(helpbra, helpusa));
		
		instance.gameObject.SetActive(true);
		
		instance.targetsShot = 0;
		
		yield return instance.panel.Showing(Direction.Down);
		
		yield return NarrativeManager.Narrative("Toque na tela para atirar no alvo.", "Touch the screen to shoot at the targets.");
		
		CameraUI.instance.ShowMobileUI(false);
		
		// Edge detector: a held mouse button fires one shot and must be released before the next,
		// while Space counts once per key press.
		bool clicked = false;
		
		yield return GameplayManager.ExecutingGameplay(
			string.Empty,
			string.Empty, string.Empty,
			null, () => {
			
			bool hasWon = instance.targetsShot == total || Singleton<PlaybackManager>.instance.fastMode;
			
			if (hasWon)
				Debug.Log("Shoot Target wins! targetsShot=" + instance.targetsShot + " total=" + total);
			
			return hasWon;
			
		},
			() => {
			if (Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Space)) {
				if (!clicked) {
					clicked = true;
					
					Ray ray = CameraManager.GetCam.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					int mask = LayerMask.GetMask("Terrain");
					// Only hits on the Terrain layer within 40 units count; the ray always goes
					// through the mouse position, even when Space triggered it.
					if (Physics.Raycast(ray, out hit, 40f, mask)) {
						Vector3 point = hit.point;
						
						if (lookAtThePoint)
							MoveManager.Look(character, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, point);
						
						if (shootWithFunda)
							ItemManager.SendItem(string.Empty, character, "Funda", "Throw", 
							                     "point", point,
							                     "collider", true);
						
						if (onclicked != null)
							onclicked(point);
						
					} else
						Debug.Log("Raycast nothing");
				}
			} else {
				clicked = false;
			}
			
			instance.counter.text = LocalizationManager.Get<string>(labelbra, labelusa) + " " + instance.targetsShot + "/" + total;
			
		});
		
		yield return instance.panel.Hiding(Direction.Down);
		
		instance.gameObject.SetActive(false);
		
	}

	public void RaiseCounter() {
		targetsShot++;
	}

}
