/*
 * Shows and hides the on-screen camera rotation control, sliding it in and out from below, and
 * takes its sensitivity from the game settings at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraUI : MonoBehaviour {

	public MobileInputUI rotateMobileInputUI;

	private static CameraUI _instance;
	private Vector3 originalPosMobile;

    public bool allowRotateMobileInput = true;


	/// <summary>
	/// True while the control's GameObject is active.
	/// </summary>
	public bool IsShowingUI { get { return rotateMobileInputUI.gameObject.activeSelf; } }

	public static CameraUI instance {

		get {
			if (_instance == null) {

                _instance = Singleton<CameraManager>.instance.cameraUI;
			}

			return _instance;
		}

	}

	// Use this for initialization
	void Start () {
		originalPosMobile = rotateMobileInputUI.transform.position;
		rotateMobileInputUI.mouseForceX = SettingsGame.GetControlCam();
		rotateMobileInputUI.mouseForceY = SettingsGame.GetControlCam();
	}

    /// <summary>
    /// When rotation input is not allowed, this only hides a visible control and returns. Otherwise
    /// it first puts the control back at its starting position so every slide starts from the same
    /// place.
    /// </summary>
    public void ShowMobileUI(bool force=false) {

        if (!allowRotateMobileInput) { if (IsShowingUI) { HideMobileUI(); } return; }

		rotateMobileInputUI.transform.position = originalPosMobile;
		AnimUtils.AnimateIn (this,rotateMobileInputUI.rectTransform, Direction.Down,0.3f,force);
	}

	public void HideMobileUI(float time = 0.5f) {
		rotateMobileInputUI.transform.position = originalPosMobile;
        AnimUtils.AnimateOut (this,rotateMobileInputUI.rectTransform, Direction.Down,time);
	}
}
