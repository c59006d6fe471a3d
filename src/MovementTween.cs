/*
 * Moves and turns a character with iTween tweens, driving its Movement animator and navmesh
 * obstacle while a move runs. Moving is the core step, MovingDir and MovingPath build on it, and
 * the Look methods turn only around the y axis. Each finished turn and each enable pushes the new
 * forward direction onto a history that GetLastLookHistory reads back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementTween : MonoBehaviour {
    static string itweenMoveName = "Moving";
    static string itweenLookName = "Looking";

    private Movement _moveController;
    private Stack<Vector3> lookHistory = new Stack<Vector3>();

    /// <summary>
    /// Steps counts back from the newest entry, so 0 is the current facing and 1 the one before it.
    /// Stack.ToArray returns newest first, so steps is used directly as the index into that array,
    /// and asking past the oldest entry gives Vector3.forward.
    /// </summary>
    public Vector3 GetLastLookHistory(int steps = 0) {
        var index = steps;
        if (index >= lookHistory.Count) {
            Debug.Log("GetLastLookHistory failed index<0 too many steps=" + steps + " history=" + lookHistory.Count);
            return Vector3.forward;
        }
        var ret = lookHistory.ToArray()[index];

        return ret;
    }

    public bool IsMoving {
        // True only when the first iTween component found on this object is the move tween, not a
        // look tween.
        get { return GetComponent<iTween>() != null && GetComponent<iTween>()._name == itweenMoveName; }
    }

    public Movement moveController {
        get {
            if (_moveController == null) {
                _moveController = this.GetOrAddComponent<Movement>();
            }
            return _moveController;
        }
    }

    private void OnEnable() {
        // The starting facing is recorded on every enable, so the history is never empty after the
        // first enable.
        lookHistory.Push(transform.forward);
    }

    public IEnumerator Moving(Vector3 point, bool isRunning = false, float stoppingDistance = 0, System.Action<Character> oncomplete = null, bool instant = false) {
        moveController.UpdateMovementAnimator(true, isRunning);
        // The obstacle's current state is saved so it can be restored after the move rather than
        // forced on.
        var navMeshObstacleMem = moveController.movementNavmesh.navMeshObstacle.enabled;
        moveController.movementNavmesh.navMeshObstacle.enabled = false;
        // Keeps the current height, so only the x and z of the target matter.
        var dest = new Vector3(point.x, transform.position.y, point.z);
        var moveHash = iTween.Hash("name", itweenMoveName, "position", dest, "easetype", iTween.EaseType.linear, "orienttopath", true);
        if (instant) {
            moveHash.Add("time", 0.05f);
        } else {
            // With speed the duration depends on distance; running doubles it, so a moveSpeed of 3
            // becomes 6.
            moveHash.Add("speed", moveController.moveSpeed * (isRunning ? 2 : 1));
        }

        var moveTween = iTween.MoveTo(gameObject, moveHash);

        // Polls every 0.1 s and stops once the tween is gone or the character is within
        // stoppingDistance of the flattened destination.
        while (true) {
            moveController.UpdateMovementAnimator(true, isRunning);
            yield return new WaitForSeconds(0.1f);

            if (moveTween == null || moveController.IsNear(dest, stoppingDistance)) {
                break;
            }
        }

        if (moveTween != null) {
            // Removing the tween stops the motion when the loop ended early by reaching
            // stoppingDistance.
            Destroy(moveTween);
        }

        if (moveController == null)
            yield break;

        moveController.movementNavmesh.navMeshObstacle.enabled = navMeshObstacleMem;
        moveController.UpdateMovementAnimator(false, false);
        if (oncomplete != null)
            oncomplete(moveController.npc);
    }

    public IEnumerator MovingDir(Vector3 dir, Space space = Space.World, bool isRunning = false, float stoppingDistance = 0, System.Action<Character> oncomplete = null, bool instant = false) {
        if (space == Space.Self)
            dir = transform.TransformDirection(dir);
        yield return Moving(transform.position + dir, isRunning, stoppingDistance, oncomplete, instant);
    }

    public IEnumerator MovingPath(Vector3[] path, bool isRunning = false, float stoppingDistance = 0, System.Action<Character> oncomplete = null, System.Action<Character, int> onprogress = null, string onprogresspath_coroutine_async = "", bool instant = false) {
        for (var i = 0; i < path.Length; i++) {
            // oncomplete is withheld from each leg and called only once, after the last waypoint.
            yield return Moving(path[i], isRunning, stoppingDistance, null, instant);

            if (onprogress != null)
                onprogress(moveController.npc, i);
            // A non-empty name runs that StageManager coroutine after each waypoint before moving
            // on.
            if (onprogresspath_coroutine_async != string.Empty)
                yield return StageManager.Executing(onprogresspath_coroutine_async);
        }
        if (oncomplete != null)
            oncomplete(moveController.npc);
    }

    public void LookDir(Vector3 dir, Space space = Space.World, float time = 0.5f) {
        StartCoroutine(LookingDir(dir, space, time));
    }

    public IEnumerator LookingDir(Vector3 dir, Space space = Space.World, float time = 0.5f) {
        if (space == Space.Self)
            dir = transform.TransformDirection(dir);
        yield return Looking(transform.position + dir, time);
    }

    public void Look(Vector3 point, float time = 0.5f) {
        StartCoroutine(Looking(point, time));
    }

    public IEnumerator Looking(Vector3 point, float time = 0.5f) {
        var tween = iTween.LookTo(gameObject, iTween.Hash("name", itweenLookName, "looktarget", point, "time", time, "axis", "y"));
        // Waits until the look tween is destroyed, then records the new facing.
        yield return new WaitWhile(() => tween != null);
        lookHistory.Push(transform.forward);
    }
}
