/*
 * Orbits the scene camera around a target transform. Update adds the on-screen rotate control's
 * input to yRot and xRot, and LateUpdate eases the camera toward a point behind the target at the
 * zoom distance. Static entry points start coroutines that pick the target by nickname, character,
 * prop or world point, reset the angles, or ease them over time through LerpingRot. A world point
 * is followed by placing a temporary object there and making it the target. The shared instance is
 * read from CameraManager's cameraFollow field on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public float lerpRotation = 2.0f;
    public float lerpPosition = 2.0f;

    public Vector3 offset = new Vector3 (0f, 2f, 0f);
    public Vector3 localOffset = new Vector3 (0f, 0f, 0f);

    Transform _target;
	public Transform target {
		get {
            return _target;
		}
		set {
			_target = value;
		}
	}

	public float xSpeed = 80.0f;
	public float ySpeed = 80.0f;

	public float yMinLimit = 30f;
	public float yMaxLimit = 40f;

	public float yRotDefault = -300f;
	public float xRotDefault = 40f;
    public float xRotDefaultThirdPerson = 15f;

	public float yRot = 0f;
	public float xRot = 0f;


	private static CameraFollow _instance;

	public static CameraFollow instance{
		get{
			if( _instance == null ){
				_instance = Singleton<CameraManager>.instance.cameraFollow;
			}
			return _instance;
		}
	}



	void Update(){

		if( target != null ){
			// Rotation input only counts while the rotate control is visible. The limits named
			// yMinLimit and yMaxLimit bound the pitch xRot.
			if( CameraUI.instance.rotateMobileInputUI.gameObject.activeInHierarchy ){
				yRot += CameraUI.instance.rotateMobileInputUI.mobileInput.x * xSpeed * Time.deltaTime;
				xRot -= CameraUI.instance.rotateMobileInputUI.mobileInput.y * ySpeed * Time.deltaTime;
				xRot = CircleUtils.ClampAngle(xRot, yMinLimit, yMaxLimit);
			}
		}
	}

	/// <summary>
	/// Running in LateUpdate places the camera after Update has moved the target in the same frame.
	/// </summary>
	void LateUpdate(){
		if( target != null ){
			// The lerp factors scale with frame time: lerpPosition 2 at 60 fps gives about 0.033,
			// so each frame closes roughly 3% of the remaining gap.
			UpdateCameraRotPos(target.position, yRot, xRot, Time.deltaTime * lerpRotation, Time.deltaTime * lerpPosition);
		}
	}
	/// <summary>
	/// The camera goal is distance units behind the target along the view direction, plus the world
	/// offset, plus localOffset turned by the camera's current orientation. Example: angles 0,
	/// distance 8, offset (0,2,0) gives target + (0,2,-8). Calls without lerp factors pass 1 and
	/// snap. The target point is also stored in CameraSettings, where CamLooking reads it back for
	/// instant turns.
	/// </summary>
	void UpdateCameraRotPos(Vector3 pos, float rotacaoy, float rotacaox = 0f, float lerpRot = 1, float lerpPos = 1){
		Quaternion rotation = Quaternion.Euler(rotacaox, rotacaoy, CameraManager.GetCam.transform.rotation.z);
		var localDir = CameraManager.GetCam.transform.TransformDirection(localOffset);
		Vector3 position = rotation * Vector3.back * CameraZoom.instance.distance + pos + offset + localDir;

		CameraManager.GetCam.transform.rotation = Quaternion.Lerp(CameraManager.GetCam.transform.rotation, rotation, lerpRot);
		CameraManager.GetCam.transform.position = Vector3.Lerp(CameraManager.GetCam.transform.position, position, lerpPos);
        CameraSettings.instance.SetLastTargetPos(pos);
    }


    public static void CamStopFollow(){
		instance.target = null;
	}

    // FOLLOW POS (world point)

	public static void CamFollowPos( bool instant = false, string nickname = "", Character character = null, Vector3 point = new Vector3(), Vector3 offset = new Vector3(), bool defaultRot = false, string toProp = "", string toPropChunk = "", float duration = 0f ){
		instance.StartCoroutine(CamFollowingPos(nickname, character, point, offset, defaultRot, toProp, toPropChunk, duration, instant));
	}
	/// <summary>
	/// A nickname overrides character, a character's position overrides point, a prop overrides
	/// both, and offset is added last. If fastMode is on, duration is forced to 0. A non-instant
	/// call leaves a temporary target that is destroyed duration + 1 seconds later; after that the
	/// target compares equal to null, and the camera stops following.
	/// </summary>
	public static IEnumerator CamFollowingPos(string nickname = "", Character character = null, Vector3 point = new Vector3(), Vector3 offset = new Vector3(), bool defaultRot = false, string toProp = "", string toPropChunk = "", float duration = 1f, bool instant = false){
		if( Singleton<PlaybackManager>.instance.fastMode ){ instant = true; }

		if (instant) duration = 0;

		if(nickname != string.Empty){
			character = CharacterManager.FindCharacter(nickname);
		}

		if( character != null ){
			point = character.transform.position;
		}

		if( toProp != string.Empty && toPropChunk != string.Empty){
			point = ScenarioManager.GetPropPos(toPropChunk, toProp);
		}

		point += offset;

		if( defaultRot ){
			CamLook(true, true, duration: duration, instant: instant);
		}

		if( instant ){
			// The snap keeps the current angles and moves straight to the point.
			instance.UpdateCameraRotPos( point, instance.yRot, instance.xRot);
		} else {
			var tempTarget = new GameObject("TempCamFollowPos").transform;
			tempTarget.position = point;
			instance.target = tempTarget;
			MonoBehaviour.Destroy(tempTarget.gameObject, duration + 1);
		}

		// Callers that yield on this coroutine wait out the duration.
		yield return new WaitForSeconds(duration);
	}

    // FOLLOW
    public static void CamFollow(bool instant = false, Character character = null, string nickname = "", Transform target = null, float time = 0f, bool stopFollow = false, bool defaultRot = false, bool stopMovement = false){
        Singleton<CameraManager>.instance.StartCoroutine(CamFollowing(instant, character, nickname, target, string.Empty, string.Empty, new Vector3(), new Vector3(), time, defaultRot, stopFollow, stopMovement));
    }
    /// <summary>
    /// The same lookup order as CamFollowingPos applies. The follow target is replaced only if one
    /// was found. stopFollow runs after the target is set, so it wins and leaves the camera
    /// unfollowed.
    /// </summary>
    public static IEnumerator CamFollowing(bool instant = false, Character character = null, string nickname = "", Transform target = null, string toProp = "", string toPropChunk = "", Vector3 point = new Vector3(), Vector3 offset = new Vector3(), float duration = 0, bool defaultRot = false, bool stopFollow = false, bool stopMovement = false){
        if(Singleton<PlaybackManager>.instance.skipCamFollowing){ instant = true; }

        if(nickname != string.Empty){
            character = CharacterManager.FindCharacter(nickname);
        }

        if(character != null){
            target = character.transform;
        }

        if(toProp != string.Empty && toPropChunk != string.Empty){
            target = ScenarioManager.GetProp(toPropChunk, toProp).transform;
        }

        if(target != null){
            instance.target = target;
        }


        if (instant && target != null) {
            instance.UpdateCameraRotPos(target.position, instance.yRot, instance.xRot);
        }

        if (stopFollow) {
            CamStopFollow();
        }

        if (stopMovement){
            CameraMovement.Stop();
        }

        if (defaultRot){
            CamLook(true, true, instant: instant, duration: duration);
        }


        // An instant call finishes in the same frame without waiting.
        if(!instant)
            yield return new WaitForSeconds(duration);
    }



	//  looking!
	public static void CamLook(bool defaultRoty = false, bool defaultRotx = false, float xRot = -1f, float yRot = 0f, Vector3 look = new Vector3(), float duration = 2f, bool instant = false){
        Singleton<CameraManager>.instance.StartCoroutine(CamLooking("", defaultRoty, defaultRotx, xRot, yRot, look, string.Empty, string.Empty, duration, instant));
	}
	/// <summary>
	/// An xRot or yRot of -1 keeps the current angle. A non-zero look vector replaces yRot through
	/// GetAngleY, and the default flags override both. CamLook passes yRot 0, not -1, so through it
	/// the yaw is never kept by that rule.
	/// </summary>
	public static IEnumerator CamLooking(string toNickname = "", bool defaultRotY = false, bool defaultRotx = false, float xRot = -1f, float yRot = -1f, Vector3 look = new Vector3(), string toNearestPropChild = "", string toNearestPropChildScenario = "", float duration = 2f, bool instant = false, float finalDelay = 0){
        if(Singleton<PlaybackManager>.instance.fastMode){ instant = true; }

        if(instant){
            duration = 0;
        }

		if(toNickname != string.Empty){
			instance.target = CharacterManager.FindCharacter(toNickname).transform;
		}

        if(toNearestPropChild != string.Empty){
            // This needs a follow target, since the direction is measured from its position.
            look = ScenarioManager.GetNearestPropChild(toNearestPropChild, toNearestPropChildScenario, instance.target.position, false).position - instance.target.position;
        }

        if (look != Vector3.zero){
			yRot = look.GetAngleY();
		}

		if(xRot == -1){
			xRot = instance.xRot;
		}

		if (yRot == -1) {
			yRot = instance.yRot;
		}

        // Panoramic mode uses the fixed default yaw. Otherwise the yaw matches the target's
        // facing, falling back to the last target kept in CameraSettings.
        if(defaultRotY){
            if( Singleton<CameraManager>.instance.currentCamViewMode == CamViewMode.Panoramic ){
			    yRot = instance.yRotDefault;
            } else {
                Transform target = instance.target;
                if(target == null){
                    target = Singleton<CameraManager>.instance.cameraSettings.GetLastTarget;
                }
                if(target != null){
                    yRot = target.eulerAngles.y;
                }
            }
		}

		if( defaultRotx ){
			xRot = Singleton<CameraManager>.instance.currentCamViewMode == CamViewMode.Panoramic ? instance.xRotDefault : instance.xRotDefaultThirdPerson;
		}

		if(instance.target == null){
			Debug.Log("____ CameraFollow.Looking no target!");
        }

        if (duration > 0){
			yield return LerpingRot(duration, yRot, xRot);
		}

		// The exact final angles are written even after easing, since LerpingRot may stop early
		// when skipCamLooking is set.
		instance.yRot = yRot;
		instance.xRot = xRot;

        if (instant){
            // An instant turn snaps around the last recorded target point, because the follow
            // target may be null.
            instance.UpdateCameraRotPos(Singleton<CameraManager>.instance.cameraSettings.GetLastTargetPos, yRot, xRot);
        }

        if(finalDelay>0 && !Singleton<PlaybackManager>.instance.skipCamLooking){
            yield return new WaitForSeconds(finalDelay);
        }
	}
	/// <summary>
	/// LerpAngle takes the short way around and clamps the fraction. Example: from 350 to 10 over 2
	/// seconds it passes through 0 and covers only 20 degrees. One step runs per frame until the
	/// elapsed time passes the duration.
	/// </summary>
	static IEnumerator LerpingRot(float time, float yRot, float xRot){
		float initialyRot = instance.yRot;
		float initialxRot = instance.xRot;
		float current = 0;
		while(true){
			instance.yRot = Mathf.LerpAngle(initialyRot, yRot, current / time);
			instance.xRot = Mathf.LerpAngle(initialxRot, xRot, current / time);
            if (current > time || Singleton<PlaybackManager>.instance.skipCamLooking) break;


            current += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
	}

}
