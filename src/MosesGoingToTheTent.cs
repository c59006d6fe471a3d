/*
 * A cutscene stage that starts in the MountSinaiEntrance chunk. Initializing places Moses facing
 * right and ten Hebrews facing left, well to the left of the origin. Staging then walks Moses left
 * in two moves, first with the camera following him and then with the camera panning on its own.
 * The Hebrews remark on a light in his tent, and the stage ends on a lighting effect. Staging
 * refers to the actors by the nicknames "Moses" and "Hebrew".
 */
using System.Collections;
using UnityEngine;

public class MosesGoingToTheTent : Stage
{
    public override string StartChunk => "MountSinaiEntrance";

    /// <summary>
    /// Title and About return the same text in both languages.
    /// </summary>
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
        // Moses is spawned at an absolute position of (-50, 0, 0) and held facing right because
        // randomLook is false.
        CharacterManager.Spawn
            (
        recipe: "Moses",
        look: Vector3.right,
        position: Vector3.left * 50,
        randomLook: false
            );

        // Spawns ten characters, each picking one of the two recipes, all facing left toward
        // Moses.
        CharacterManager.SpawnMultiple
            (
        randomRecipes: new string[2]
        {
            "HebrewMan",
            "HebrewWoman"
        },
        look: Vector3.left,
        offset: Vector3.left * 50,
        offsetIndexed: Vector3.right * 4,
        randomOffsetRangeMax: 8,
        spotScenario: "MosesTent",
        total: 10
            );

        CameraZoom.ZoomTo(0f, 0f);
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        // Starts auto-look between Moses and the Hebrews. It is stopped at the matching
        // StopAutoLook call before the camera lets go of Moses.
        MoveManager.StartAutoLook("Moses", string.Empty, "Hebrew");
        yield return Waiting(2f);
        CameraZoom.ZoomTo(1f, 8f);
        MoveManager.SetCharacterAttributes("Moses", null, 0f, 1f, 0.5f, 0f, false);
        CameraFollow.CamFollow(false, null, "Moses", null, 0f, false, false, false);
        CameraFollow.CamLook(false, false, -1f, 0f, Vector3.left, 2f, false);
        CameraManager.SetCamSettings(-1f, 0.2f, false, false, null, null);

        // This first walk is 10 units left in world space while the camera follows Moses. It is
        // awaited, so the camera does not detach until it ends.
        yield return MoveManager.Moving(nickname: "Moses", dir: Vector3.left * 10, dirSpace: Space.World);

        MoveManager.StopAutoLook(string.Empty, "Hebrew");
        // The camera stops following and pans 10 units left. Meanwhile the next move takes Moses a
        // further 20 units, 30 in all.
        CameraFollow.CamStopFollow();
        CameraMovement.CamMoveDir(Vector3.left * 10, -1f, 2f);

        // The call is awaited, so the Hebrew line only plays after the walk has ended.
        yield return MoveManager.MovingThem
            (
                nicknameThem: "Moses",
                dir: Vector3.left * 20,
                dirSpace: Space.World
            );
        yield return Waiting(2f);

        // Moses turns toward a point 5 units right of the MosesTent spot just before the Hebrew
        // line about his tent.
        MoveManager.Look(nickname: "Moses", spot: "MosesTent", offset: Vector3.right * 5);

        yield return DialogManager.Saying(
            nickname: "Hebrew",
            bra: "Olha! Uma luz na tenda do Moisés!",
            usa: "Look! A light in Moses's Tent!");

        CharacterManager.GestureStart(nickname: "Moses", gesture: "TouchGround");

        // The stage's last step is awaited, so Staging finishes only after the lighting call
        // returns.
        yield return SpotLightController.LightingEverything("Moses", Vector3.zero, 5f, 10f, 5f, 200f, 200f);
    }
}
