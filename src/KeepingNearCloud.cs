/*
 * Character action that runs the KeepingNearGameplay action with three callbacks. onupdate tints
 * the character's Skin and ClothBase from their original colors toward red as the character moves
 * away from the cloud. onlose sets the character dead. onrestart puts the cloud back on the
 * character and revives it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class KeepingNearCloud : CharacterAction {
    public override IEnumerator Executing(CustomHash hash) {

        string nickname = hash.Get("nickname",string.Empty);
        string spot = hash.Get("spot",string.Empty);
        string spotScenario = hash.Get("spotScenario",string.Empty);

        Vector3 destPoint = hash.Get<Vector3>("destPoint", new Vector3());


        string targetCloud = hash.Get("targetCloud",string.Empty);
        float distanceToLose = hash.Get<float>("distanceToLose", 14);
        string losebra  = hash.Get("losebra",string.Empty);
        string loseusa  = hash.Get("loseusa",string.Empty);
        string helpusa  = hash.Get("helpusa",string.Empty);
        string helpbra  = hash.Get("helpbra",string.Empty);


        // Original colors are captured once before play, so the tint always blends from them.
        Color originalColorSkin = CharacterManager.GetColor(nickname,null,"Skin",null,"_Color");
        Color originalColorCloth = CharacterManager.GetColor(nickname, null, "ClothBase", null, "_Color");
        

        System.Action onupdate = () => {
            float distance = Vector3.Distance(MoveManager.GetCharacterPos(nickname, new Vector3(), Space.Self), CloudsEffect.GetCloud("Cloud").position);
            // With distanceToLose 14, a distance of 4.2 or less gives t 0, a distance of 14 gives
            // 0.7, and 18.2 or more gives 1.
            float t = Mathf.Clamp01(distance / distanceToLose-0.3f);
            CharacterManager.Customize(nickname, string.Empty, string.Empty, string.Empty, null, null, string.Empty, new string[] { "Skin", "ClothBase" }, default(Color),
                        false, new Color[] { originalColorSkin, originalColorCloth }, "red", t);
        };
        System.Action onlose = () => {
            CharacterManager.SetDeath(nickname,string.Empty,null,string.Empty,null,true);
        };
        System.Action onrestart = () => {
            CloudsEffect.SetCloud("Cloud", toNickname: nickname);
            CharacterManager.SetDeath(nickname, string.Empty, null, string.Empty, null, false);
        };

        // All inputs and the three callbacks are forwarded by key, and this coroutine waits on the
        // result.
        yield return CharacterManager.Actioning(new object[] { "action", "KeepingNearGameplay", "nickname", nickname,
            "spot", spot, "spotScenario",spotScenario, "targetCloud", targetCloud,"losebra", losebra,"loseusa", loseusa,
            "helpbra", helpbra,"helpusa", helpusa,"onupdate",onupdate,"onlose",onlose,"onrestart",onrestart, "destPoint", destPoint, "distanceToLose", distanceToLose});
    }
}
