using System.Collections;
using UnityEngine;
/// <summary>
/// Scripted stage: two siblings on the beach, the baby's crying draws guards, and Aarao delays them
/// with a button-mashing push. The dialog arrays are read in threes: speaker name, Portuguese line,
/// English line. A line must always have all three entries, or every later speaker shifts.
/// </summary>
public class MosesGetSaved : Stage
{
    public MosesGetSaved() { }

    /// <summary>
    /// Must match the chunk name passed to every Spawn and SpawnMultiple call below, or the
    /// characters are placed in a different chunk than the one the stage starts in.
    /// </summary>
    public override string StartChunk => "HebrewBeach";

    public override DataLocalized GetTitle => new DataLocalized("Um bebê é Salvo", "The baby is saved");

    public override DataLocalized GetAbout => new DataLocalized("Um bebê é salvo pelos seus irmãos Aarão e Miriam", "Aarao and Miriam saved his little brother");

    /// <summary>
    /// Both siblings are spawned here, before Staging runs, because Staging addresses them by name
    /// as soon as it starts.
    /// </summary>
    public override IEnumerator Initializing()
    {
        // This name is the key that Staging, the Look calls and the dialog speakers use, so
        // renaming it means changing every "Miriam" string in this file.
        var Miriam = "Miriam";
        // This value goes into the same argument slot that receives distanceRotation in the second
        // Spawn call. The two calls pair the vectors in opposite order, so check the Spawn
        // signature before swapping either one.
        var distancePosition = Vector3.forward * 18;
        var distanceRotation = Vector3.forward;

        // Spawn takes only positional arguments. Miriam is the only character given "CarriedBaby",
        // so she is the one holding the baby. The ordering of these arguments is the contract, and
        // inserting or removing one shifts every later value.
        CharacterManager.Spawn(null, string.Empty, Miriam, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, "CarriedBaby", string.Empty,
            null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Beach", "HebrewBeach", string.Empty, string.Empty, string.Empty, Vector3.zero,
            string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            distancePosition, Vector2.zero, 0f, 0f, 0f, null, distanceRotation, false, true, true, 1f, true, Vector3.zero,
            string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        var Aarao = "Aarao";
        // Unlike Miriam's spawn, this call puts the rotation vector in the earlier slot and the
        // position vector in the later one. It also sets the flag before distanceSpawnPosition to
        // true, so Aarao starts 20 units back.
        distanceRotation = Vector3.forward * 45;
        distancePosition = Vector3.back;
        var distanceSpawnPosition = Vector3.back * 20;

        CharacterManager.Spawn(null, string.Empty, Aarao, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
            null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Beach", "HebrewBeach", string.Empty, string.Empty, string.Empty, Vector3.zero,
            string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            distanceRotation, Vector2.zero, 0f, 0f, 0f, null, distancePosition, false, true, true, 1f, true, Vector3.zero,
            string.Empty, null, string.Empty, true, distanceSpawnPosition, 1f, false, false);

        // A short wait so that both spawns can settle before the stage continues.
        yield return Waiting(0.1f);
    }

    /// <summary>
    /// This runs as a single coroutine. Each yielded Moving, GameplayMoving, Looking, dialog and
    /// push waits for the previous one to finish. Look and MoveThem are not yielded, so they run
    /// alongside whatever comes next.
    /// </summary>
    public override IEnumerator Staging()
    {
        var distanceDistance = Vector3.back * 20;
        var velocity = 0f;
        var free = false;
        var KeepDistanceTarget = string.Empty;
        var keepDistanceEnd = string.Empty;
        // Despite the variable name, this Moving call drives "Aarao", walking him 20 units back in
        // world space.
        var miriam = "Aarao";
        var rotation = Vector3.zero;
        var restrictUp = string.Empty;
        var restrictDown = string.Empty;
        var restrictLeft = string.Empty;
        var restrictRight = string.Empty;
        var restrictUpLeft = string.Empty;
        var restrictUpRight = string.Empty;
        var restrictDownLeft = string.Empty;
        var restrictDownRight = string.Empty;
        var onScreenFreeze = string.Empty;
        var offScreenFreeze = string.Empty;
        var positionSmart = Vector3.zero;
        var playAudioInIt = string.Empty;
        var awaitAudioInIt = string.Empty;
        var removeAudioFromAwake = string.Empty;
        var removeAudioFromEnd = string.Empty;
        var lerpPositionDamper = -1;
        var lerpRotation = Vector3.zero;
        var lerpVelocity = 0f;
        var direction = distanceDistance;
        var spaceDirection = Space.World;
        var integerUpdate = false; 
        var supportStay = false;
        var backToFollow = false;
        var lookAtVelocity = 2f;
        var lookAtToDirection = false;
        var playAudioOnEndInDirection = string.Empty;

        yield return MoveManager.Moving(velocity, null, free, KeepDistanceTarget, keepDistanceEnd, miriam, rotation, null, null, restrictUp, null, restrictDown, restrictLeft, restrictRight, restrictUpLeft,
            restrictUpRight, restrictDownLeft, restrictDownRight, onScreenFreeze, offScreenFreeze, positionSmart, playAudioInIt, awaitAudioInIt, removeAudioFromAwake, removeAudioFromEnd, lerpPositionDamper, lerpRotation,
            lerpVelocity, direction, spaceDirection, null, null, integerUpdate, supportStay, backToFollow, lookAtVelocity, lookAtToDirection, playAudioOnEndInDirection, null, Vector3.zero, false, false);

        var keepDistanceTarget = "Aarao";
        var lookKeepDistanceEnd = string.Empty;
        var keepDistanceDestination = string.Empty;
        var keepDistanceWatch = string.Empty;
        var keepDistanceWatchRotation = Vector3.zero;
        var forceKeepDistance = false;
        var lookAtTarget = "Miriam";
        var lookAtLook = string.Empty;
        var lookAtTargetEnd = string.Empty;
        var lookAtTargetPosition = string.Empty;
        var lookAtTargetRotation = Vector3.zero;
        var lookAtPosition = Vector3.zero;

        // Not yielded, so Aarao keeps facing Miriam while the dialog below plays. The last
        // argument is true here and false in the guard Look call further down.
        MoveManager.Look(null, keepDistanceTarget, null, lookKeepDistanceEnd, keepDistanceDestination, null, null, keepDistanceWatch, keepDistanceWatchRotation, null, forceKeepDistance, null, lookAtTarget, lookAtLook,
            lookAtTargetEnd, lookAtTargetPosition, lookAtTargetRotation, lookAtPosition, null, false, Space.World, 0.5f, true);

        // The crying starts before the dialog that reacts to it. It is stopped after Miriam agrees
        // to keep the baby quiet, then played again when the guard hears it.
        SoundManager.PlayAudio("BabyCrying", null, 0.5f, -1f);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Miriam", "Aarão! Lá vem os soldados! Querem matar meu menino!", "Aarao! The soldiers are coming!",
            "Miriam", "Me ajuda Arão! Vou me esconder!", "Help me Aarao! I am going to hide!"
        });

        // The same vector is reused at half the earlier distance, so Miriam moves only 10 units
        // back to hide.
        distanceDistance = Vector3.back * 10;
        var velocity3 = 0f;
        var free3 = false;
        var KeepDistanceTarget3 = string.Empty;
        var keepDistanceEnd3 = string.Empty;
        var miriam3 = "Miriam";
        var rotation3 = Vector3.zero;
        var restrictUp3 = string.Empty;
        var restrictDown3 = string.Empty;
        var restrictLeft3 = string.Empty;
        var restrictRight3 = string.Empty;
        var restrictUpLeft3 = string.Empty;
        var restrictUpRight3 = string.Empty;
        var restrictDownLeft3 = string.Empty;
        var restrictDownRight3 = string.Empty;
        var onScreenFreeze3 = string.Empty;
        var offScreenFreeze3 = string.Empty;
        var positionSmart3 = Vector3.zero;
        var playAudioInIt3 = string.Empty;
        var awaitAudioInIt3 = string.Empty;
        var removeAudioFromAwake3 = string.Empty;
        var removeAudioFromEnd3 = string.Empty;
        var lerpPositionDamper3 = -1;
        var lerpRotation3 = Vector3.zero;
        var velocity4 = 0f;
        var direction3 = distanceDistance;
        var spaceDirection3 = Space.World;
        var free4 = false;
        var integerUpdate3 = false;
        var supportStay3 = false;
        var lookAtVelocity3 = 2f;
        var lookAtToDirection3 = false;
        var playAudioOnEndInDirection3 = string.Empty;

        yield return MoveManager.Moving(velocity3, null, free3, KeepDistanceTarget3, keepDistanceEnd3, miriam3, rotation3, null, null, restrictUp3, null, restrictDown3, restrictLeft3, restrictRight3,
            restrictUpLeft3, restrictUpRight3, restrictDownLeft3, restrictDownRight3, onScreenFreeze3, offScreenFreeze3, positionSmart3, playAudioInIt3, awaitAudioInIt3, removeAudioFromAwake3, removeAudioFromEnd3,
            lerpPositionDamper3, lerpRotation3, velocity4, direction3, spaceDirection3, null, null, integerUpdate3, supportStay3, free4, lookAtVelocity3, lookAtToDirection3, playAudioOnEndInDirection3, null,
            Vector3.zero, false, false);

        var guardName = "Guard";
        var distance = Vector3.forward * 60;
        // Guards patrol between x = +1.3 and x = -1.3 around their spawn point, 60 units forward.
        var path = new Vector2[] { new Vector2(1.3f, 0), new Vector2(-1.3f, 0) };
        var backWatch = Vector3.back;
        var position = Vector3.zero;
        var pathDirection = Vector3.zero;
        var direction1 = Vector3.zero;

        // The later steps address a guard as "Guard_0", so that name has to match one of the
        // characters this call creates.
        CharacterManager.SpawnMultiple(string.Empty, guardName, null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f, string.Empty, null, null,
            string.Empty, string.Empty, string.Empty, "Beach", "HebrewBeach", string.Empty, distance, null, path, position, 0f, 0f, false, false, null, backWatch, null, pathDirection,
            string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 0, 1, -1, direction1);

        var moveThemForward = 0f;
        var target = "Guard";
        var customDistance = string.Empty;
        var stopWhenDistance = 5f;
        var poolsPoint = string.Empty;
        var moveThemDirection = Vector3.zero;
        var lookAtZeroDirection = Vector3.zero;
        var walking = string.Empty;
        var walkingBySoundTime = string.Empty;
        var posSmart = string.Empty;
        var gameplayGround = string.Empty;
        var gameplayTrauma = string.Empty;
        var gameplayPlayRandomly = string.Empty;
        var gameplayMultiplyByDistance = -1;
        var gameplayAudioOnStart = string.Empty;
        var gameplayAudioOnEnd = string.Empty;
        var gameplayShakeTime = string.Empty;
        var gameplaySlashTime = string.Empty;
        var lookAtDefaultDirection = Vector3.zero;
        var gameplayDamperMove = string.Empty;
        var moveThemBackDirection = Vector3.back * 15;
        var moveThemSpace = Space.World;
        var gameplayDefaultOnDistance = 0f;
        var gameplayPosition = false;
        var gameplayStopWhenDistance = false;
        var gameplayCancelControl = 1f;
        var gameplayMove = false;
        var gameplayCameraFollow = false;
        var moveThemTowardsRotation = Vector3.zero;

        // Not yielded, so the guards advance during the following dialog. A stop distance of 5
        // keeps them from walking all the way onto the siblings.
        MoveManager.MoveThem(moveThemForward, target, customDistance, stopWhenDistance, null, poolsPoint, null, moveThemDirection, null, lookAtZeroDirection, null, null, walking, walkingBySoundTime,
            posSmart, gameplayGround, gameplayTrauma, gameplayPlayRandomly, gameplayMultiplyByDistance, gameplayAudioOnStart, gameplayAudioOnEnd, gameplayShakeTime, gameplaySlashTime, lookAtDefaultDirection,
            gameplayDamperMove, moveThemBackDirection, moveThemSpace, gameplayDefaultOnDistance, gameplayPosition, gameplayStopWhenDistance, gameplayCancelControl, gameplayMove, gameplayCameraFollow, null,
            moveThemTowardsRotation, false);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Aarao", "Não deixe o bebê chorar!", "Do not let the baby cry!",
            "Aarao", "Se não perceberão", "Otherwise they will come to take the baby!",
            "Miriam", "Certo", "Right"
        });

        // Stopped here, once the baby is quiet, so the guards' question later follows the second
        // PlayAudio rather than a sound that never stopped.
        SoundManager.StopAudio("BabyCrying");

        var position3 = 0f;
        var equalTargetPosition = "Aarao";
        var target3 = "Guard_0";
        var timeToReach = string.Empty;
        var direction4 = string.Empty;
        var useEnd = string.Empty;
        var end = string.Empty;
        var playInEquals = string.Empty;
        var position5 = Vector3.zero;
        var position6 = Vector3.zero;
        var back = string.Empty;
        var onEnd = string.Empty;
        var keepDistanceAfterEnd = string.Empty;
        // The player must bring Aarao within 4 units of "Guard_0" for this step to finish. Dashing
        // is disabled, and the two strings are the on-screen instruction in each language.
        var coverageArea = 4f;
        var permission = "Vá atrasar os soldados para que a Miriam se esconda!";
        var disabledText = "Go delay the soldiers so Miriam can save the baby.";
        var enforceTarget3 = true;
        var forceKeepDistanceAfter = string.Empty;
        var canDash = false;

        // Blocks until the player reaches the guard. Nothing after this runs until the player
        // does.
        yield return MoveManager.GameplayMoving(position3, null, equalTargetPosition, null, target3, timeToReach, direction4, useEnd, end, playInEquals, null, position5, position6, null,
            null, null, back, onEnd, null, keepDistanceAfterEnd, null, null, coverageArea, permission, disabledText,
            enforceTarget3, forceKeepDistanceAfter, canDash);
        
        var distanceDirection = Vector3.left * 1.5f;
        var velocity7 = 0f;
        var free7 = false;
        var KeepDistanceTarget4 = string.Empty;
        var keepDistanceEnd5 = string.Empty;
        // Despite the variable name, this moves "Aarao". The restriction points at "Guard_0", and
        // the 1.5-unit left offset places him beside the guard rather than on top of him.
        var miriam7 = "Aarao";
        var rotation7 = Vector3.zero;
        var restrictUp7 = "Guard_0";
        var restrictDown7 = string.Empty;
        var restrictLeft7 = string.Empty;
        var restrictRight7 = string.Empty;
        var restrictUpLeft7 = string.Empty;
        var restrictUpRight7 = string.Empty;
        var restrictDownLeft7 = string.Empty;
        var restrictDownRight7 = string.Empty;
        var onScreenFreeze7 = string.Empty;
        var offScreenFreeze7 = string.Empty;
        var positionSmart7 = Vector3.zero;
        var playAudioInIt7 = string.Empty;
        var awaitAudioInIt7 = string.Empty;
        var removeAudioFromAwake7 = string.Empty;
        var removeAudioFromEnd7 = string.Empty;
        var lerpPositionDamper7 = -1;
        var lerpRotation7 = distanceDirection;
        var velocity9 = 0f;
        var direction6 = Vector3.zero;
        var spaceDirection7 = Space.World;
        var free9 = false;
        var integerUpdate7 = false;
        var supportStay7 = false;
        var lookAtVelocity7 = 1.5f;
        var lookAtToDirection7 = false;
        var playAudioOnEndInDirection7 = string.Empty;

        yield return MoveManager.Moving(velocity7, null, free7, KeepDistanceTarget4, keepDistanceEnd5, miriam7, rotation7, null, null, restrictUp7, null, restrictDown7, restrictLeft7, restrictRight7,
            restrictUpLeft7, restrictUpRight7, restrictDownLeft7, restrictDownRight7, onScreenFreeze7, offScreenFreeze7, positionSmart7, playAudioInIt7, awaitAudioInIt7, removeAudioFromAwake7, removeAudioFromEnd7,
            lerpPositionDamper7, lerpRotation7, velocity9, direction6, spaceDirection7, null, null, integerUpdate7, supportStay7, free9, lookAtVelocity7, lookAtToDirection7, playAudioOnEndInDirection7, null,
            Vector3.zero, false, false);

        var guardKeepDistanceTarget = "Aarao";
        var guardKeepDistanceEnd = string.Empty;
        var guardKeepDistanceDestination = string.Empty;
        var guardKeepDistanceWatch = string.Empty;
        var guardKeepDistanceWatchRotation = Vector3.zero;
        var guardForceKeepDistance = false;
        var guardTarget = "Guard_0";  
        var guardLook = string.Empty;  
        var guardEnd = string.Empty;  
        var guardPosition = string.Empty;
        var guardRotation = Vector3.zero;
        var guardLookEnd = Vector3.zero;

        // "Guard_0" turns to face Aarao for the interrogation. Like the first Look, this is not
        // yielded.
        MoveManager.Look(null, guardKeepDistanceTarget, null, guardKeepDistanceEnd, guardKeepDistanceDestination, null, null, guardKeepDistanceWatch, guardKeepDistanceWatchRotation, null,
            guardForceKeepDistance, null, guardTarget, guardLook, guardEnd, guardPosition, guardRotation, guardLookEnd, null, false, Space.World, 0.5f, false);

        var sendAwayAway = Vector3.forward;

        string looking1Name = string.Empty;
        string looking1Dir = "Aarao";
        string looking1Pos = string.Empty;
        string looking1End = string.Empty;
        string looking1Rot = string.Empty;
        var looking1PosSmart = Vector3.zero;
        string looking1KeepDistanceWatch = string.Empty;
        var looking1KeepDistanceWatchRotation = false;
        var looking1PosSmartReset = -1;
        string looking1WatchEnds = string.Empty;
        string looking1WatchEndAudio = string.Empty;
        string looking1OnStart = string.Empty;
        string looking1OnEnd = string.Empty;
        string looking1Audio = string.Empty;
        string looking1AudioEnd = string.Empty;
        var looking1GoingTo = Vector3.zero;
        var looking1GoingToEnd = Space.World;
        var looking1Timer = 0f;
        var looking1Velocity = 0.5f;
        var looking1UpdateTargetPositionOnEnd = false;

        // This turns toward "Aarao" and is yielded, so the interrogation dialog waits until the
        // turn completes.
        yield return MoveManager.Looking(null, looking1Name, looking1Dir, null, looking1Pos, null, looking1End, null, looking1Rot, looking1PosSmart, null, null, looking1KeepDistanceWatch, null,
            looking1KeepDistanceWatchRotation, looking1PosSmartReset, looking1WatchEnds, looking1WatchEndAudio, looking1OnStart, looking1OnEnd, looking1Audio, looking1AudioEnd,
            looking1GoingTo, sendAwayAway, null, false, looking1GoingToEnd, looking1Timer, looking1Velocity, looking1UpdateTargetPositionOnEnd);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Guard_0", "Você Hebreu!", "You Hebrew!",
            "Guard_0", "Tem algum bebê na tua casa?", "Is there any baby in your house?",
            "Aarao", "Não!", "No!",
            "Aarao", "Na Na Na minha casa não!", "No! T-T-T-There is none!",
            "Aarao", "Aqui só tem eu e minha irma Miriã, filhos de Joquebede.", "I live only with my sister Miriam and our mother Joquebede."
        });

        // The crying restarts mid-conversation. The two-second wait lets it be heard before the
        // guard asks about the noise.
        SoundManager.PlayAudio("BabyCrying", null, 0.5f, -1f);
        yield return Waiting(2);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Guard_0", "O que é esse barulho?", "What is this noise?",
            "Aarao", "Barulho? Não ouvi nada!", "Noise? I didn't heard anything!"
        });

        // The instruction stays for 5 seconds before the push begins, so the player has read it
        // when input starts to count.
        yield return NarrativeManager.Narrative("Aperte rápido para segurar os soldados!", "Press fast repeatedly to hold the soldiers", string.Empty, 1f, 5f);

        string communityName = "Aarao";
        string communityPushing = "Guard";
        // Aarao holds the group named "Guard" for up to 40 seconds against a force of 10 pushing
        // world-back. The group name matches guardName from SpawnMultiple, not a single guard.
        var timeStuck = 40f;
        var forceDirection = 10f;
        var pushDirection = Vector3.back;
        var hasToBeUnstable = true;
        
        yield return PushController.GameplayPushing(communityName, null, null, null, string.Empty, communityPushing, null, null, null, timeStuck, forceDirection, pushDirection, null, 
            hasToBeUnstable, false, false, true);

        // The crying is stopped only after the push ends. It is started twice in this stage and
        // stopped twice, so any new early exit before this line leaves it playing.
        SoundManager.StopAudio("BabyCrying");
    }
}
