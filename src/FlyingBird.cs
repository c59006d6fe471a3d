/*
 * Character action that makes the birds under the nearest matching prop fly off while a gameplay
 * action bar fills. Each launched bird gets an upward-and-forward MoveAdd tween and is destroyed
 * when that tween completes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class FlyingBird : CharacterAction {
    public override IEnumerator Executing(CustomHash hash) {

        float height = hash.Get("height", 20f);
        float forwardDistance = hash.Get("fowardDistance", 30f);
        float duration = hash.Get("duration", 4f);
        bool birds_async = hash.Get("birds_async", false);
        string nearestPropChild = hash.Get("nearestPropChild", string.Empty);
        string nearestPropChildScenario = hash.Get("nearestPropChildScenario", string.Empty);

        var birdContainer = ScenarioManager.GetNearestPropChild(nearestPropChild,nearestPropChildScenario, useCurrentMovePlayerPos: true);


        duration *= PlaybackManager.GetFastModeModifier;

        //start birds
        List<Transform> birdProps = birdContainer.GetChildren();

        yield return ActionBarController.GameplayActionBar(string.Empty,"Bird",
            0,0.08f,0f,1f,-1f,200f,200f,null,p =>{
                if(p<0.1f) return;
                // Progress maps to a bird index. With 10 birds, p 0.45 gives 4, and p 1 gives 10,
                // which is clamped to 9.
                int id = (int)(p * birdProps.Count);
                id = Mathf.Clamp(id, 0, birdProps.Count - 1);
                
                Transform bird = birdProps[id];

                // A bird that is already tweening is skipped, so later callbacks landing on the
                // same index do not restart its flight.
                if (iTweenUtils.HasITween(bird))
                   return ;
                
				// Moves the bird up by height plus fowardDistance along its own forward, after a
				// 0.5 s delay, turning to face along the path.
				Hashtable aniHash = iTween.Hash ("amount", Vector3.up * height + bird.transform.forward * forwardDistance, "time", duration, "delay", .5f, 
                    "easetype", iTween.EaseType.linear, "orienttopath", true);

                bird.GetComponent<Animator>().SetBool("flying", true);
                iTween.MoveAdd(bird.gameObject, aniHash);
                iTweenUtils.ExecuteOnCompleteTween(Singleton<Game>.instance, bird.gameObject, () => {
                    Object.Destroy(bird.gameObject);
                }
                );
            },string.Empty,string.Empty,string.Empty,false,null,null,default(Color),default(Color),false,1f,"Bird");
    }
}
