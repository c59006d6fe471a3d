/*
 * Static helpers that place, move and turn the main camera, either at once or through iTween
 * tweens run as coroutines on the CameraManager singleton. Targets can be raw vectors, named spots
 * or spot arrays from ScenarioManager, or a character position from MoveManager. The coroutine
 * versions wait until the camera's tween finishes so scripted sequences can yield on them, and
 * CamMoving detaches CameraFollow's target while it moves so following does not fight the tween.
 * PlaybackManager flags turn tweened movements into instant ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraMovement : MonoBehaviour
{
    /// <summary>
    /// Placement is immediate, with no tween. A spot with a chunk is read from that chunk, a spot
    /// alone is searched for by name, and a spot-array pair, when both names are set, overrides
    /// either one with element index.
    /// </summary>
    public static void SetPosRot(string spot = "", string chunk = "", bool useRotSpot = true, string spotArray = "", string chunkArray = "", int index = 0, Vector3 pos = default, Vector3 rot = default)
    {

        if (spot != string.Empty)
        {
            if (chunk != string.Empty)
            {
                pos = ScenarioManager.GetSpotPos(chunk, spot);
                if (useRotSpot)
                {

                    rot = ScenarioManager.GetSpotRot(chunk, spot);
                }
            }
            else
            {
                pos = ScenarioManager.FindSpotPos(spot);
                if (useRotSpot)
                {
                    rot = ScenarioManager.FindSpotRot(spot);
                }
            }


        }

        if (spotArray != string.Empty && chunkArray != string.Empty)
        {
            pos = ScenarioManager.GetSpotsArrayPos(chunkArray, spotArray, index);
            if (useRotSpot)
            {
                rot = ScenarioManager.GetSpotsArrayRot(chunkArray, spotArray, index);
            }
        }

        // A zero vector counts as unset, so a position or rotation of exactly (0,0,0) is never
        // written.
        if (pos != default)
        {
            CameraManager.GetCam.transform.position = pos;
        }

        if (rot != default)
        {
            CameraManager.GetCam.transform.eulerAngles = rot;
        }
    }


    /// <summary>
    /// Yields until iTweenUtils no longer reports a tween on the camera under an empty name.
    /// </summary>
    public static IEnumerator WaitingCameraMove()
    {
        yield return new WaitWhile(() => iTweenUtils.HasITween(CameraManager.GetCam, string.Empty));
    }

    /// <summary>
    /// Its spotParent and chunk are passed on as MovingPath's spotArray and spotArrayScenario, in
    /// that order.
    /// </summary>
    public static void MovePath(Vector3[] positionArray=null, Vector3[] rotationArray=null,string spotParent="",string chunk="", bool useSpotForRot = true, float cameraRotationSpeed = 10f, float cameraSpeed = 40f, bool fixedY = false, Vector3 offset = default)
    {
        Singleton<CameraManager>.instance.StartCoroutine(MovingPath(positionArray, rotationArray, spotParent, chunk, useSpotForRot, cameraRotationSpeed, cameraSpeed, fixedY, offset));
    }
   
    /// <summary>
    /// Visits the points in order; at each one it starts a turn and a move together, then waits for
    /// the camera's tweens before going on. A loaded spot array replaces points and, with
    /// useSpotForRot, rotations as well.
    /// </summary>
    public static IEnumerator MovingPath(Vector3[] points=null, Vector3[] rotations = null, string spotArray="", string spotArrayScenario="", bool useSpotForRot = true, float cameraRotationSpeed = 10f, float cameraSpeed = 40f, bool fixedY = false, Vector3 offset = default, bool offset_useCamDistance = false)
    {
        if (spotArray != string.Empty)
        {
            points = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray);
            if (useSpotForRot)
            {
                rotations = ScenarioManager.GetSpotsArrayRot(spotArrayScenario, spotArray);
            }
        }

        // With offset_useCamDistance the camera's current distance from its target replaces the
        // given offset for every point.
        if (offset_useCamDistance)
        {
          offset =  Singleton<CameraManager>.instance.GetDistanceFromTarget;
        }

        for (int i = 0; i < points.Length; i++)
        {
            Vector3 nextPos = points[i];
            Vector3 nextRot = new Vector3();
            if (rotations != null)
            {
                nextRot = rotations[i];
            }

            nextPos += offset;

            // fixedY keeps the camera at the height it has when this point is reached.
            if (fixedY)
            {
                nextPos.y = CameraManager.GetCam.transform.position.y;
            }

            // A speed of 0 turns off turning here, or moving below, for the whole path; a zero
            // rotation or position skips just that point's part.
            if (cameraRotationSpeed != 0)
            {
                if (nextRot != new Vector3())
                {
                    // skipCamMovement sends time 0, an instant tween; otherwise -1 lets the speed
                    // decide.
                    RotateWithAngles(euler: nextRot, speed: cameraRotationSpeed, time: Singleton<PlaybackManager>.instance.skipCamMovement ? 0 : -1);
                }
            }

            if (cameraSpeed != 0)
            {
                if (nextPos != new Vector3())
                {
                    Move(point: nextPos, speed: cameraSpeed, time: Singleton<PlaybackManager>.instance.skipCamMovement ? 0 : -1);
                }
            }

            yield return WaitingCameraMove();

        }
    }

    /// <summary>
    /// Removes every iTween on the camera GameObject, moves and turns alike.
    /// </summary>
    public static void Stop()
    {
        iTweenUtils.RemoveTweens(CameraManager.GetCam.gameObject);
    }

    public static void Move(Vector3 point = default, string spot = "", string spotScenario = "", string toCharacter="", Vector3 offset = default, float speed = -1f, float time = -1)
    {
        Singleton<CameraManager>.instance.StartCoroutine(CamMoving(point, spot, spotScenario, toCharacter, offset, speed: speed, time: time));
    }

    /// <summary>
    /// Target priority: a character nickname first, then a spot with its scenario overriding it,
    /// then the offset added to whichever won.
    /// </summary>
    public static IEnumerator CamMoving(Vector3 point = default, string spot = "", string spotScenario = "", string toNickname="", Vector3 offset = default, bool offset_useCamDistance = false, float speed = -1f, float time = -1, iTween.EaseType ease = iTween.EaseType.linear)
    {
        if (toNickname != string.Empty)
        {
            point = MoveManager.GetCharacterPos(toNickname);
        }

        if (spot != string.Empty && spotScenario != string.Empty)
        {
            var spotName = spot;
            point = ScenarioManager.GetSpotPos(spot: spotName, chunk: spotScenario);
        }

        if (offset_useCamDistance)
        {
            offset = Singleton<CameraManager>.instance.GetDistanceFromTarget;
        }

        point += offset;

        // The follow target is cleared during the tween and put back after it finishes.
        var originalTarget = CameraFollow.instance.target;
        CameraFollow.instance.target = null;

        var itwenCam = iTween.Hash("position", point, "easetype", ease, "movetopath", true);
        if (Singleton<PlaybackManager>.instance.skipCamMovement)
        {
            time = 0;
        }
        
        // Time or speed: speed -1 with time 2 tweens over 2 s; speed 40 with time -1 moves at 40;
        // both -1 gives time 0, an instant move; time 0 from skipCamMovement wins over any speed.
        // If a speed and a nonzero time are both given, the speed is used.
        if (speed == -1||time == 0)
        {
            itwenCam.Add("time", time == -1 ? 0 : time);
        }
        else
        {
            itwenCam.Add("speed", speed);
        }

        iTween.MoveTo(CameraManager.GetCam.gameObject, itwenCam);

        yield return iTweenUtils.WaitingItween(CameraManager.GetCam, string.Empty);
        CameraFollow.instance.target = originalTarget;
    }

    /// <summary>
    /// The target is the camera position at call time plus dir; the move starts without anything
    /// waiting on it.
    /// </summary>
    public static void CamMoveDir(Vector3 dir, float speed = -1f, float time = -1) {
        var point = CameraManager.GetCam.transform.position + dir;

        Singleton<CameraManager>.instance.StartCoroutine(CamMoving(point, "", "", "", default, false, speed, time));
    }

    public static IEnumerator CamMovingDir(Vector3 dir, float speed = -1f, float time = -1) {
        var point = CameraManager.GetCam.transform.position + dir;

        yield return CamMoving(point, "", "", "", default, false, speed, time);
    }

    /// <summary>
    /// Moves to a point, then back to the position held before the first move. Here a spot is used
    /// even with an empty spotScenario, and camPos overrides nickname and spot so only the offset
    /// shifts the target. The return uses timeBack, speedBack and easeBack under the same time or
    /// speed rules as CamMoving.
    /// </summary>
    public static IEnumerator CamMovingAndBack(Vector3 point = default, bool camPos = false, string toNickname = "", string spot = "", string spotScenario = "", Vector3 offset = default, float time = -1f, float speed = -1f, float timeBack = -1f, float speedBack = -1f, iTween.EaseType ease = iTween.EaseType.linear, iTween.EaseType easeBack = iTween.EaseType.linear)
    {
        if (toNickname != string.Empty)
        {
            point = MoveManager.GetCharacterPos(toNickname);
        }

        if (spot != string.Empty)
        {
            point = ScenarioManager.GetSpotPos(spotScenario, spot);
        }

        if (camPos) {
            point = CameraManager.GetCam.transform.position;
        }

        point += offset;

        var originalCam = CameraManager.GetCam.transform.position;

        yield return CamMoving(point, speed: speed, time: time, ease: ease);

        yield return CamMoving(originalCam, time: timeBack, speed: speedBack, ease: easeBack);
    }

    public static void RotateWithAngles(Vector3 euler = default, Vector3 addEuler = default, string spot = "", string spotScenario = "", float speed = -1, float time = -1, bool isLocal = false)
    {
        Singleton<CameraManager>.instance.StartCoroutine(RotatingWithAngles(euler: euler, addEuler: addEuler, spot: spot,spotScenario: spotScenario, speed: speed, time: time, isLocal: isLocal));
    }



    /// <summary>
    /// A spot's rotation replaces euler; a non-zero addEuler then replaces that with the current
    /// angles plus addEuler, so current (0,90,0) plus (0,30,0) turns to (0,120,0).
    /// </summary>
    public static IEnumerator RotatingWithAngles(Vector3 euler = default, Vector3 addEuler = default, string spot = "", string spotScenario ="", float speed = -1, float time = -1, bool isLocal = false)
    {
        if (spot != string.Empty && spotScenario != string.Empty)
        {
            euler = ScenarioManager.GetSpotRot(chunk: spotScenario, spot: spot);
        }

        if (addEuler != default)
        {
            euler = addEuler + CameraManager.GetCam.transform.eulerAngles;
        }
        

        // Named "Rotation" so the wait below tracks only this tween, not a move running beside it.
        var rotateHash = iTween.Hash("name", "Rotation", "rotation", euler, "easetype", iTween.EaseType.linear,"islocal", isLocal);

        // This checks fastMode, not the skipCamMovement flag the move methods use.
        if (Singleton <PlaybackManager>.instance.fastMode)
        {
            time = 0;
        }



        if (speed == -1||time == 0)
        {
            // A time of -1 becomes 0, which means an instant turn.
            rotateHash.Add("time", time == -1 ? 0 : time);
        }
        else
        {
            rotateHash.Add("speed", speed);
        }

        

        iTween.RotateTo(CameraManager.GetCam.gameObject, rotateHash);
        yield return iTweenUtils.WaitingItween(CameraManager.GetCam, "Rotation");
    }
}
