/*
 * Character action that makes a named frog hop back and forth forever. Each hop follows a
 * three-point arc, after which the frog waits and turns around.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class JumpingFrog : CharacterAction {
    public override IEnumerator Executing(CustomHash hash) {
        string nickname = hash.Get("nickname", string.Empty);
        Character frog = CharacterManager.FindCharacter(nickname,string.Empty);
        float forwardJumpDistance = hash.Get<float>("forwardJumpDistance", 5);
        float heightJump = hash.Get<float>("heightJump", 3);
        float speed = hash.Get<float>("speed", 40);
        while (true) {
            Vector3 direction = frog.transform.forward;
            Vector3 start = frog.transform.position;
            // Starting at (0,0,0) facing +z, with distance 5 and height 3, the path is (0,0,0),
            // (0,3,2.5), (0,0,5).
            var throwPath = new Vector3[] {
                start,
                start + (direction * forwardJumpDistance/2) + Vector3.up*heightJump,
                start+ (direction * forwardJumpDistance) };
            iTween.MoveTo(frog.gameObject, iTween.Hash("path", throwPath, "speed", speed, "easetype", iTween.EaseType.linear));
            yield return iTweenUtils.WaitingItween(frog, string.Empty);
            // Waits 1 to 2 seconds. The loop ends only once the frog has been destroyed.
            yield return new WaitForSeconds(Random.Range(1, 2f));
            if (frog == null) {
                yield break;
            }
            frog.transform.Rotate(Vector3.up * 180);
        }
	}
}
