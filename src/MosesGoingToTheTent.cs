using System.Collections;
using UnityEngine;

/// <summary>
/// Moses walks from the mountain entrance toward his tent while the Hebrews follow. The stage ends
/// as light spreads from him.
/// </summary>
public class MosesGoingToTheTent : Stage
{
    public override string StartChunk => "MountSinaiEntrance";

    public override DataLocalized GetTitle => new DataLocalized(
        "Moisés voltando para sua tenda.",
        "Moses coming back to his tent."
        );

    public override DataLocalized GetAbout => new DataLocalized(
        "Moisés voltando para sua tenda.",
        "Moses coming back to his tent."
        );

    public override IEnumerator Initializing()
    {
        // Moses and the crowd both spawn at x = -50 in world units. Every later move is measured
        // from that point.
        CharacterManager.Spawn
            (
        name: "Moses",
        lookingDir: Vector3.right,
        autoLook: "MosesTent",
        position: Vector3.left * 50,
        randomLook: false,
        stageCharacter: true
            );

        // Ten Hebrews are drawn from the two names and spread along +x from the same start point
        // as Moses.
        CharacterManager.SpawnMultiple
            (
        names: new string[2]
        {
            "HebrewMan",
            "HebrewWoman"
        },
        lookingDir: Vector3.left,
        position: Vector3.left * 50,
        spreadDir: Vector3.right * 4,
        spreadDistance: 8,
        scenario: "MosesTent",
        scaleVariation: 0.2f,
        quantity: 10
            );

        CameraZoom.ZoomTo(0f, 0f);
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        MoveManager.StartAutoLook("Moses", string.Empty, "Hebrew");
        yield return Waiting(2f);
        CameraZoom.ZoomTo(1f, 8f);
        MoveManager.SetCharacterAttributes("Moses", null, 0f, 1f, 0.5f, 0f, false);
        CameraFollow.CamFollow(false, null, "Moses", null, 0f, false, false, false);
        CameraFollow.CamLook(false, false, -1f, 0f, Vector3.left, 2f, false);
        CameraManager.SetCamSettings(-1f, 0.2f, false, false, null, null);

        yield return MoveManager.Moving(name: "Moses", localPosition: Vector3.left * 10, time: 6, autoLook: "MosesTent", space: Space.World);

        // This ends the auto-look started at the top of Staging, before the camera is freed and
        // the group walk begins.
        MoveManager.StopAutoLook(string.Empty, "Hebrew");
        CameraFollow.CamStopFollow();
        CameraMovement.CamMoveDir(Vector3.left * 10, -1f, 2f);

        // With toXPosAfter set, the call is awaited, so the Hebrew line only plays after the whole
        // group has arrived.
        yield return MoveManager.MovingThem
            (
                name: "Moses",
                spacing: 5,
                localPosition: Vector3.left * 20,
                time: 15,
                autoLook: "MosesTent",
                space: Space.World,
                toXPosAfter: 5
            );
        yield return Waiting(2f);

        MoveManager.Look(name: "Moses", lookAt: "MosesTent", offset: Vector3.right * 5);

        yield return DialogManager.Saying(
            who: "Hebrew",
            TextBR: "Olha! Uma luz na tenda do Moisés!",
            TextEN: "Look! A light in Moses's Tent!");

        // Moses still has TouchGround on when this stage ends. The tent stage starts the same
        // gesture again.
        CharacterManager.GestureStart(name: "Moses", gesture: "TouchGround");

        yield return SpotLightController.LightingEverything("Moses", Vector3.zero, 5f, 10f, 5f, 200f, 200f);
    }
}
