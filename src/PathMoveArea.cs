/*
 * Trigger zone along a movement path that reports to MoveManager's destination area when any
 * collider stays inside it.
 */
using UnityEngine;

public class PathMoveArea : MonoBehaviour
{
    private SphereCollider _sphereCollider;
    private bool entered;

    public SphereCollider sphereCollider {
        get {
            if(_sphereCollider == null) {
                _sphereCollider = GetComponent<SphereCollider>();
            }

            return _sphereCollider;
        }
    }


    private void OnTriggerStay(Collider other) {
        // Reports once per stay; the flag is cleared on exit, so entering again reports again.
        if (entered)
            return;
        entered = true;
        MoveManager.instance.moveDestinationArea.OnReachPointDestArea(this);
    }

    private void OnTriggerExit(Collider other) {
        entered = false;
    }

    public void FadeAndDestroy(float time = 1) {
        // A positive time delays destruction by that many seconds.
        if (time > 0) {
            this.ExecuteIn(time, () => {
                Destroy(gameObject);
            });

        } else {
            Destroy(gameObject);
        }
    }
}
