/*
 * Keeps only the first nickname label enabled, sets it to the controlled character's localized
 * nickname on enable, and each frame while the player is controlling moves it to that character's
 * screen position plus floatingNicknameOffset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NicknamesController : MonoBehaviour {

	public List<Text> nearNicknames;
	public Vector3 floatingNicknameOffset = new Vector3(0f,0,0);

	void Start () {
		for (int i = 0; i < nearNicknames.Count; i++) {
			nearNicknames [i].enabled = i == 0;
		}	
	}

	void Update () {
		if (MoveManager.IsControlling && nearNicknames.Count > 0) {
			nearNicknames [0].transform.position =
				RectTransformUtility.WorldToScreenPoint
				(CameraManager.GetCam, 
					MoveManager.instance.currentCharacter.transform.position + floatingNicknameOffset);
		}
	}
	void OnEnable() {
		if (nearNicknames.Count > 0) {
			nearNicknames [0].text = MoveManager.instance.currentCharacter.GetLocalizedNickname ();
		}
	}
}
