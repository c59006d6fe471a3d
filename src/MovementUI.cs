/*
 * Shows and hides the on-screen mobile controls by sliding them downward, and exposes an instance
 * that is looked up lazily from MoveManager.
 */
using UnityEngine;

public class MovementUI : MonoBehaviour {
    public MobileInputUI movementMobileInputUI;
    public NicknamesController nicknamesController;
    [HideInInspector]
    public bool showUIOnEndTalk = true;
    [HideInInspector]
    public bool hideUIOnStartTalk = true;
    private Vector3 originalPositionMobileUI;
    private static MovementUI _instance;
    public static MovementUI instance {
        get {
            if (_instance == null) {
                _instance = MoveManager.instance.movementUI;
            }
            return _instance;
        }
    }

    public bool IsShowingUI {
        // The shown state is read from whether the controls object is active.
        get { return movementMobileInputUI.gameObject.activeSelf; }
    }

    private void Start() {
        // Captured once so each show or hide starts from the same resting position, wherever the
        // last animation left the controls.
        originalPositionMobileUI = movementMobileInputUI.transform.position;
    }

    public void HideMobileUI(float time = 0.5f) {
        movementMobileInputUI.transform.position = originalPositionMobileUI;
        AnimUtils.AnimateOut(this, movementMobileInputUI.rectTransform, Direction.Down, time, false);
    }

    public void ShowMobileUI(bool force = false, float time = 0.5f) {
        movementMobileInputUI.transform.position = originalPositionMobileUI;
        AnimUtils.AnimateIn(this, movementMobileInputUI.rectTransform, Direction.Down, 0.3f, force);
    }
}
