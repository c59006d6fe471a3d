/*
 * Stages a desert scene in which Joshua collapses from the heat and recovers once a cloud follows
 * him. Initializing spawns Moses, Aarao, Miriam and Joshua, plus a scaled-up Hebrew, around the
 * CloudStart spot in ValleyNorthEast. It then sets camera and sky and attaches the CloudRock cloud
 * to Moses. Staging chains coroutines with yield return, so each dialogue, move and action
 * finishes before the next begins. Joshua's tint, fainting, the new cloud and his recovery must
 * follow that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudsHelpingHebrews : Stage
{
    public CloudsHelpingHebrews() { }

    public override string StartChunk
    {
        get
        {
            return "ValleyNorthWest";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Nuvens do Deserto", "Clouds of Desert");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("Hebreus precisam enfrentar o dia quente do deserto", "Hebrews have to resist the heat daylight in the desert");
        }
    }

    public override IEnumerator Initializing()
    {

        // Spawn hebrews
        var hebreus = new string[4] { "Moses", "Aarao", "Miriam", "Joshua" };
        // Offsets pair with the hebreus array by index, X then Z relative to the spot: Moses sits
        // on CloudStart and Aarao sits at (-5, 3).
        var offsetsXZ = new Vector2[4] { new Vector2(0, 0), new Vector2(-5, 3), new Vector2(-2, -3), new Vector2(-6, -6) };

        CharacterManager.SpawnMultiple(
            recipe: string.Empty,
            recipes: hebreus,
            offset_arrayxz: offsetsXZ,
            spot: "CloudStart",
            spotScenario: "ValleyNorthEast",
            look: Vector3.left);

        // Spawn hebrews
        var hebreus2 = new string[1] { "Hebrew" };
        // The single zero entry gives this Hebrew no per-character shift, so only the general
        // offset of 8 along +X and the uniform scale of 8 place it.
        offsetsXZ = new Vector2[1] { new Vector2(0, 0) };
        CharacterManager.SpawnMultiple(
            recipe: string.Empty,
            recipes: hebreus2, 
            variation: "Greco_Roman",
            spot: "CloudStart",
            spotScenario: "ValleyNorthEast",
            look: Vector3.left,
            offset: Vector3.right * 8 ,
            scale: Vector3.one * 8,
            offset_arrayxz: offsetsXZ);

    CameraManager.SetCamSettings(fov: -1);

           WeatherManager.FadeSky("VerySunny");

        // CloudRock follows Moses with a zero offset and is added before the short wait that ends
        // Initializing.
        CloudsEffect.AddCloud("CloudRock", toNickname: "Moses",  spawnOffset: new Vector3());

        yield return Waiting(0.2f);


    }



    public override IEnumerator Staging()
    {
        // Arguments come in triples of speaker nickname, Portuguese line and English line.
        yield return DialogManager.SayingSequence(
            "Miriam", "Sol parece maior e mais quente a cada dia", "Sun seems bigger and warmer each day",
            "Hebrew_0", "Está muito quente!", "This desert is burning us!",
            "Moses", "Nosso senhor irá nos ajudar precisamos continuar", "Lord will help us we just need to continue our path",
            "Joshua", "Vocês ficam aqui eu vou na frente!", "You stay I am going check things first.");

        // Joshua's sickness below starts only once this move to CloudMiddle has completed.
        yield return MoveManager.GameplayMoving(spotScenario: "ValleyNorthEast", nickname: "Joshua", spot: "CloudMiddle");

        // Set Joshua sick
        CharacterManager.Customize("Joshua", "", materials: new string[] { "Skin", "ClothBase" }, color: "red", lerpColor: 0.4f);
        yield return DialogManager.SayingSequence(
            "Joshua", "Que sol forte!", "What strong sun light!",
            "Joshua", "Acho que vou desmaiar...", "I am not feeling well...");

        // Set Joshua down        
        CharacterManager.SetDeath("Joshua");
        yield return Waiting(1);
        // The cloud is named "Cloud", the same name Actioning later receives as targetCloud. It is
        // placed 50 units along +X.
        CloudsEffect.AddCloud("Cloud", null, "Joshua", Vector3.right*50, 1);
        // This pause of 4 separates the cloud's arrival from Joshua getting back up.
        yield return Waiting(4);

        // Raise Joshua up
        CharacterManager.SetDeath("Joshua", string.Empty, dead: false);
        // Going back to the original customization removes the red tint set before he fainted.
        CharacterManager.Customize("Joshua", color : "", useOriginal: true);

        yield return DialogManager.SayingSequence(
            "Joshua", "O que é essa nuvem?", "What is in this cloud?",
            "Joshua", "Bem melhor com essa nuvem me seguindo!", "Way better with this cloud following me!");
        
        // Parameters go as flat key/value string pairs. The lose texts carry the Portuguese and
        // English loss message, and the help texts repeat GetAbout.
        yield return CharacterManager.Actioning("action", "KeepingNearCloud", "nickname", "Joshua", "spot", "CloudEnd", "spotScenario", "ValleySouthEast", "targetCloud", "Cloud",
            "losebra", "Josué não aguentou o calor do Deserto de Sim!",
            "loseusa", "Joshua didnt bear the heat of Sim Deserto",
            "helpbra", "Hebreus precisam enfrentar o dia quente do deserto",
            "helpusa", "Hebrews have to resist the heat daylight in the desert");
 
        // Joshua's closing line plays only after the KeepingNearCloud action coroutine returns.
        yield return DialogManager.SayingSequence(
            "Joshua", "Essa nuvem é uma benção!", "This cloud is a blessing!");
    }


}
