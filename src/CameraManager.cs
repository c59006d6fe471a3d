/*
 * Central camera hub: holds the camera and its helper components, and gives flattened directions
 * that turn joystick input into world moves. SetCamViewMode switches between third-person and
 * panoramic framing by writing offsets, pitch limits, lerp speeds and zoom ranges into
 * CameraFollow and CameraZoom. Delayed callbacks settle some values a moment later. OnEventRaised
 * reacts to game events by name: it recovers the settings saved in Awake before a stage, hides and
 * restores mobile UI around gameplay, world view, menus and talks, and retargets the camera for
 * movement and dialogs.
 */
using UnityEngine;
using UnityEngine.UI;



public class CameraManager : Singleton<CameraManager> {

    /// <summary>
    /// Each flag records whether the mobile UI was showing when a mode began, so the matching end
    /// event shows it again only in that case.
    /// </summary>
    bool wasShowingUIBeforeGameplay;
    bool wasShowingUIBeforeWorldview;
    bool wasShowingUIBeforeMenu;
    bool wasShowingUIBeforeTalk;

    Transform lastTargetDialog;
    /// <summary>
    /// These hold the follow lerp speeds from before a third-person dialog, and dialog end puts
    /// them back.
    /// </summary>
    float camRotLerpBeforeTalk;
    float camPosLerpBeforeTalk;

    public Camera myCamera;
    public CameraUI cameraUI;
    public CameraFollow cameraFollow = null;
    public CameraZoom cameraZoomer;
    public CameraSettings cameraSettings;
    public MarksController marksController;

    public static Camera GetCam {
        get {
            return instance.myCamera;
        }
    }

    /// <summary>
    /// Forward is flattened onto the ground plane so the camera's pitch does not change the move
    /// direction. If the camera looks straight down, the flattened vector normalizes to zero.
    /// </summary>
    public Vector3 forward {
        get {
            if (myCamera == null) {
                return Vector3.forward;
            }
            Vector3 forward = myCamera.transform.forward;
            forward.y = 0f;
            forward.Normalize();
            return forward;
        }
    }

    /// <summary>
    /// Right is not flattened here; CalculateMove flattens it.
    /// </summary>
    public Vector3 right {
        get {
            if (myCamera == null) {
                return Vector3.right;
            }
            return myCamera.transform.right;
        }
    }

    public Vector3 GetDistanceFromTarget {
        get { return myCamera.transform.position - cameraSettings.GetLastTargetPos; }
    }

    public CamViewMode currentCamViewMode = CamViewMode.ThirdPerson;
    public bool setCamViewPanoramicOnMoveEnd = true;

    public bool focusCameraOnDialogThirdPerson = true;
    public bool followDialog = true;

    /// <summary>
    /// The settings are saved once at startup so OnPreStage can restore them for each stage.
    /// </summary>
    public override void Awake() {
        base.Awake();
        cameraSettings.Save();
    }
    
    /// <summary>
    /// Arguments at -1, false or null leave their setting unchanged. set_zoom_disabled is applied
    /// after set_zoom_allowed, so passing both leaves zoom off.
    /// </summary>
    public static void SetCamSettings(float fov = -1f, float clipPlaneModifier = -1f, bool set_zoom_allowed = false, bool set_zoom_disabled = false, bool? setCamViewPanoramicOnMoveEnd = null, bool? focusCameraOnDialogThirdPerson = null) {
        if( fov != -1 ){
            GetCam.fieldOfView = fov;
        }

        if (clipPlaneModifier != -1f) {
            CameraZoom.instance.clipPlaneModifier = clipPlaneModifier;
        }

        if( set_zoom_allowed ){
            CameraZoom.instance.allowZoom = true;
        }

        if (set_zoom_disabled) {
            CameraZoom.instance.allowZoom = false;
        }

        if(setCamViewPanoramicOnMoveEnd != null){
            Singleton<CameraManager>.instance.setCamViewPanoramicOnMoveEnd = setCamViewPanoramicOnMoveEnd.Value;
        }

        if (focusCameraOnDialogThirdPerson != null) {
            Singleton<CameraManager>.instance.focusCameraOnDialogThirdPerson = focusCameraOnDialogThirdPerson.Value;
        }

    }

    /// <summary>
    /// The point lies along the view direction at the current zoom distance.
    /// </summary>
    public static Vector3 GetFocusPoint() {
        Vector3 forward = GetCam.transform.forward;
        Vector3 position = GetCam.transform.position;
        float distance = instance.cameraZoomer.distance;
        Vector3 pos = forward * distance + position;
        return pos;
    }

    // CALCULATING AND CAMERA MOVEMENT
    public static Vector3 CalculateMove(Vector2 input) {
        // Zero input gives no move.
        if(input == new Vector2()) return Vector3.zero;

        Vector3 move = Vector3.zero;
        // input.x moves along camera right and input.y along flat forward.
        Vector3 right = instance.right;
        Vector3 forward = instance.forward;
        forward.y = 0f;
        right.y = 0f;
        forward.Normalize();
        right.Normalize();
        // The input's size is kept, not normalized. Example: input (0,1) with the camera pitched
        // down 30 degrees still gives a unit move straight ahead on the ground.
        move += input.x * right;
        move += input.y * forward;
        move.y = 0f;

        return move;
    }

    public static Vector2 UncalculateMove(Vector3 move){
        // The result is a unit vector, or zero for a vertical or zero move. Example: a move
        // straight ahead with a level camera gives (0,1).
        Vector2 input = new Vector2();
        move.y = 0;
        move.Normalize();

        // Converts a world move back to camera-relative input; the camera's z axis stands in for
        // forward, so pitch affects the result.
        Vector3 inputTemp = GetCam.transform.InverseTransformDirection(move);
        input.x = inputTemp.x;
        input.y = inputTemp.z;
        input.Normalize();

        return input;
    }


    // CAMVIEW MODE
    public static void SetCamViewMode( CamViewMode camViewMode, bool instant = false ) {
        instance.currentCamViewMode = camViewMode;
        // An instant change turns every delay and duration below to zero; otherwise they run at
        // their listed seconds. The event is raised before any values change.
        int dur = instant ? 0 : 1;

        instance.RaiseEvent("event", "OnChangeCamViewMode", "camViewMode", camViewMode);

        // Third person: the camera catches up at speed 4 for a second, then 10. Pitch is held
        // between -10 and 50. The yaw matches the target's facing after 0.1 s, and distance 8 can
        // zoom between 5 and 12.
        if ( camViewMode == CamViewMode.ThirdPerson ) {
            CameraFollow.instance.offset = new Vector3(0, 0, 0);
            CameraFollow.instance.localOffset = new Vector3(0, 3, 0);
            CameraFollow.instance.lerpPosition = 4;
            CameraFollow.instance.lerpRotation = 4;
            instance.ExecuteIn(dur, () => {
                CameraFollow.instance.lerpPosition = 10;
                CameraFollow.instance.lerpRotation = 10;
            });
            CameraFollow.instance.yMinLimit = -10;
            CameraFollow.instance.yMaxLimit = 50;
            CameraFollow.instance.xRot = CameraFollow.instance.xRotDefaultThirdPerson;
            instance.ExecuteIn(0.1f * dur, () => {
                if (CameraFollow.instance.target != null) {
                    CameraFollow.instance.yRot = CameraFollow.instance.target.eulerAngles.y;
                }
            });

            CameraZoom.instance.distance = 8;
            CameraZoom.instance.maxDistance = 12;
            CameraZoom.instance.minDisntance = 5;
            CameraZoom.LerpFov(true, 0, 50, 0.5f * dur, 0);

            instance.ExecuteIn(0.1f * dur, () => {
                GetCam.nearClipPlane = 0.05f;
            });
        }

        // Panoramic: the camera sits 2 units above the target at the default angles, and pitch is
        // held between 20 and 60. Distance 40 can zoom between 20 and 40. Rotation eases from 4 to
        // 2 after 1.5 s, and clipPlaneModifier goes from 0.01 to 0.6 after 2 s.
        if (camViewMode == CamViewMode.Panoramic ) {
            CameraFollow.instance.offset = new Vector3(0, 2, 0);
            CameraFollow.instance.localOffset = new Vector3(0, 0, 0);
            CameraFollow.instance.lerpPosition = 2;
            CameraFollow.instance.lerpRotation = 4;
            instance.ExecuteIn(1.5f * dur, () => {
                CameraFollow.instance.lerpPosition = 2;
                CameraFollow.instance.lerpRotation = 2;
            });
            CameraFollow.instance.yMinLimit = 20;
            CameraFollow.instance.yMaxLimit = 60;
            CameraFollow.instance.xRot = CameraFollow.instance.xRotDefault;
            CameraFollow.instance.yRot = CameraFollow.instance.yRotDefault;
            CameraZoom.instance.distance = 40;
            CameraZoom.instance.maxDistance = 40;
            CameraZoom.instance.minDisntance = 20;
            CameraZoom.LerpFov(true, 0, 20, 0.5f * dur, 0.5f);
            CameraZoom.instance.clipPlaneModifier = 0.01f;
            instance.ExecuteIn(2f * dur, () => {
                CameraZoom.instance.clipPlaneModifier = 0.6f;
            });
        }
    }

    // Events!
    public override void OnEventRaised(CustomHash hash) {
        base.OnEventRaised(hash);

        // Each check below compares this one string, so one event runs at most one branch.
        string ev = hash.Get("event", string.Empty);

        if( ev == "OnPreStage" ) {
            cameraSettings.Recover();
            // The start mode is set instantly so a stage opens already framed.
            SetCamViewMode(Singleton<StageManager>.instance.currentStageInstance.startCamViewMode, true);
        }

        if( ev == "OnGameplayStart" ) {
            wasShowingUIBeforeGameplay = CameraUI.instance.IsShowingUI;
            CameraUI.instance.HideMobileUI(0.5f);
        }

        if ( ev == "OnGameplayEnd" && wasShowingUIBeforeGameplay ) {
            CameraUI.instance.ShowMobileUI();
        }

        if (ev == "OnWorldViewStart"){
            wasShowingUIBeforeWorldview = CameraUI.instance.IsShowingUI;
            if(wasShowingUIBeforeWorldview)
                CameraUI.instance.HideMobileUI(0.5f);
            // The camera object is turned off and zoom is blocked during world view; the end event
            // turns both back on whatever their earlier state was.
            myCamera.gameObject.SetActive(false);
            CameraZoom.instance.allowZoom = false;
        }
        if (ev == "OnWorldViewEnd"){
            if(wasShowingUIBeforeWorldview)
                CameraUI.instance.ShowMobileUI();
            myCamera.gameObject.SetActive(true);
            CameraZoom.instance.allowZoom = true;
        }
        if (ev == "OnShowMenu"){
            wasShowingUIBeforeMenu = CameraUI.instance.IsShowingUI;
            if(wasShowingUIBeforeMenu)
                CameraUI.instance.HideMobileUI(0.5f);
            myCamera.gameObject.SetActive(false);
            CameraZoom.instance.allowZoom = false;
        }
        if (ev == "OnHideMenu"){
            if(wasShowingUIBeforeMenu)
                CameraUI.instance.ShowMobileUI();
            myCamera.gameObject.SetActive(true);
            CameraZoom.instance.allowZoom = true;
        }


        if( ev == "OnMoveStart" ) {
            CameraUI.instance.ShowMobileUI(false);
            // The mode comes from the player's settings and eases in. Only a controlled character
            // becomes the target.
            SetCamViewMode(SettingsGame.GetCamViewMode());

            if (MoveManager.IsControlling) {
                CameraFollow.instance.target = MoveManager.instance.currentCharacter.transform;
            }
        }

        if (ev == "OnMoveEnd") {

            if (setCamViewPanoramicOnMoveEnd) {
                SetCamViewMode(CamViewMode.Panoramic);
            }

            // The mobile UI is hidden at every move end, whether or not the view changed.
            CameraUI.instance.HideMobileUI(0.5f);
        }

        if(ev == "OnStartTalk"){
            wasShowingUIBeforeTalk = cameraUI.IsShowingUI;
            if(wasShowingUIBeforeTalk)
                cameraUI.HideMobileUI(0.5f);
        }
        if(ev == "OnEndTalk"){
            if(wasShowingUIBeforeTalk)
                cameraUI.ShowMobileUI();
        }

        if (ev == "OnDialogStart"){
            // In panoramic mode the camera follows the speaker and, at dialog end, drops the
            // target and stays where it is.
            if(instance.currentCamViewMode == CamViewMode.ThirdPerson){
                FocusCameraOnSpeakerThirdPerson();
            } else {
                CameraFollow.instance.target = DialogManager.instance.currentSpeaker;
            }
        }

        if (ev == "OnDialogEnd"){
            if(instance.currentCamViewMode == CamViewMode.ThirdPerson){
                // The speeds were saved before any early return in
                // FocusCameraOnSpeakerThirdPerson, so this restore always has values from the same
                // dialog.
                CameraFollow.instance.lerpRotation = camRotLerpBeforeTalk;
                CameraFollow.instance.lerpPosition = camPosLerpBeforeTalk;                
            } else {
                CameraFollow.instance.target = null;
            }
        }

    }

    /// <summary>
    /// Focusing is skipped when it is turned off or the speaker is the character being controlled.
    /// Otherwise the camera speeds up to 15, and 0.6 s later it follows MoveManager's last current
    /// character, or the speaker if there is none. The yaw is 20 degrees past the target's facing,
    /// at the default third-person pitch. The speed of 15 lasts until dialog end.
    /// </summary>
    void FocusCameraOnSpeakerThirdPerson(){
        camRotLerpBeforeTalk = CameraFollow.instance.lerpRotation;
        camPosLerpBeforeTalk = CameraFollow.instance.lerpPosition;

        if(!focusCameraOnDialogThirdPerson)
            return;

        if(MoveManager.IsControlling && DialogManager.instance.currentSpeaker == MoveManager.instance.currentCharacter.transform){
            return;
        }

        CameraFollow.instance.lerpRotation = 15;
        CameraFollow.instance.lerpPosition = 15;

        this.ExecuteIn(0.6f, () => {
            Character lastCurrenctCharacter = MoveManager.instance.GetLastCurrentCharacter;
            Transform target = null;

            if (lastCurrenctCharacter == null) {
                target = Singleton<DialogManager>.instance.currentSpeaker;
            } else {
                target = lastCurrenctCharacter.transform;
            }

            if(target == null){
                Debug.Log("FocusCameraOnSpeakerThirdPerson failed");
                return;
            }

            CameraFollow.instance.target = target;
            CameraFollow.instance.yRot = target.eulerAngles.y + 20;
            CameraFollow.instance.xRot = CameraFollow.instance.xRotDefaultThirdPerson;
        });



    }


}
