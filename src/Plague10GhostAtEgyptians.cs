using UnityEngine;
using System.Collections;

/// <summary>
/// Night chapter: the ghost is spawned in the dark at "NearWell", the camera follows it to the
/// houses, and GhostMovingToHouse runs there by name.
/// </summary>
public class Plague10GhostAtEgyptians : Stage
{
    // Inform where the story is starting in the world if Child class is a chunk provider.
    public override string StartChunk { get { return "MarketHall"; } }

    // Inform the storie title that appears in the menu.
    public override DataLocalized GetTitle { get { return new DataLocalized("O fantasma chega ao egipcios", "The Ghost arrives at egyptians"); } }

    // Inform a short resume of what the player will do in the storie.
    public override DataLocalized GetAbout
    {
        get
        {
            // Matches the title text exactly.
            return new DataLocalized("O fantasma chega ao egipcios", "The Ghost arrives at egyptians");
        }
    }

    // OPTIONAL: Called before the staging to define who characters will appear in the story how is going to the be the scenario background.
    public override IEnumerator Initializing()
    {
        // Spawn the character of the story and set up the sky.
        CharacterManager.Spawn(null, string.Empty, string.Empty, "Ghost", string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default, null, string.Empty, "NearWell", "MarketHall", string.Empty, string.Empty, string.Empty, default,
            string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            Vector3.back * 10f, default, 0f, 0f, 0f, null, default, false, true, true, 0.7f, true,
            default, string.Empty, null, string.Empty, true, default, 1f, false, false);
        // A duration of 0 sets the night sky at once, so the scene never shows a fade from day.
        WeatherManager.FadeSky("DarkNight", 0f);
        // Short pause so the spawn and sky are in place before Staging runs.
        yield return Waiting(0.3f);
    }

    // MANDATORY: Called after the initialization and what the player gonna feature.
    public override IEnumerator Staging()
    {
        // Music starts before the camera switch, so it is already playing on the first ghost shot.
        SoundManager.PlayBackground("DarkTheme");
        
        // Control player camera to follow a character and not the player.
        CameraFollow.CamFollow(false, null, "Ghost");

        // One second on the ghost before it moves.
        yield return Waiting(1f);

        // Moving character using MoveManager.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Ghost", default, null, null, 
            string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, default, string.Empty, string.Empty, "HouseEntrances",
            "HousesDesertSide", -1, default, 0f, default, Space.World, default, default, false, false, false, 2f, false,
            "GhostMovingToHouse");
        // Three seconds after the move, before the chapter ends.
        yield return Waiting(3f);
    }

    // Custom method to a part of the story.
    IEnumerator GhostMovingToHouse()
    {
        // Control the direction the body of the character will face.
        yield return MoveManager.Looking(null, string.Empty, "Ghost", null, string.Empty, null, string.Empty, null, string.Empty,
            default, null, null, string.Empty, null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, default, Vector3.right, default, false, default, 0f, 0.5f);
        // One second after turning, before sliding right.
        yield return Waiting(1f);

        // Moves 12 units along +x in world space over about 2 seconds.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Ghost", default, null, null, 
            string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, default, string.Empty, string.Empty, string.Empty, string.Empty,
            -1, default, 0f, Vector3.right * 12f, Space.World, default, null, false, false, false, 2f);

        yield return Waiting(0.5f);

        // The cry is framed by two half-second waits, so it plays only while the ghost is still at
        // the house.
        SoundManager.PlayAudio("BabyScream");

        yield return Waiting(0.5f);

        // Returns 14 units along -x, 2 more than the way in, so the ghost ends 2 units left of
        // where this method started.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Ghost", default, null, null, 
            string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, default, string.Empty, string.Empty, string.Empty, string.Empty,
            -1, default, 0f, Vector3.left * 14f, Space.World, default, null, false, false, false, 2f);
    }
}
