/*
 * Stages the scene where Moses returns to the Hebrews with the commandments. Initializing spawns
 * Moses and a crowd of Hebrews in the MountSinaiEntrance chunk, puts a flare and a point light on
 * Moses and fades the sky. Staging then runs the dialogue, camera and movement. Staging addresses
 * characters by the names the spawn calls give them (Moses, Hebrew_0, Hebrew_4), so it relies on
 * Initializing having run first. Every DataLocalized and dialogue entry gives the Portuguese text
 * first and the English text second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HebrewsReceive10Laws : Stage
{
    public HebrewsReceive10Laws() { }
    
    /// <summary>
    /// Both spawn calls in Initializing also name MountSinaiEntrance, so this value and those
    /// arguments should be changed together.
    /// </summary>
    public override string StartChunk
    {
        get
        {
            return "MountSinaiEntrance";
        }
    }
    
    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Os hebreus aprendem os 10 Novos Mandamentos", "Hebrews learn the 10 New Commandments");
        }
    }
    
    /// <summary>
    /// Returns the same text pair as GetTitle, and a new DataLocalized is built on every read.
    /// </summary>
    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("Os hebreus aprendem os 10 Novos Mandamentos", "Hebrews learn the 10 New Commandments");
        }
    }
    
    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(null, "", "Moses", "", "", "", "", null, "", null, "TenLawsRock", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            default(Vector3), null, "", "GoldenCalf", "MountSinaiEntrance", "", "", "", default(Vector3),
            "", "", "", -1, false, "", "", "", "", false,
            Vector3.left * 50f, default(Vector2), 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            new Vector3(), "", null, "", true, Vector3.right * 30f, 1f, false, false);
        // The flare is attached to Moses by name, which is why it comes after the Spawn that
        // creates him. The Vector3.up * 3f offset raises it 3 units above his origin.
        SpotLightController.AddFlare("MosesHeadFlare2", "Moses", new Vector3(), null, Vector3.up * 3f, 0.1f);
        // Uses the same target and the same 3-unit upward offset as the flare, so the point light
        // and the flare sit together.
        SpotLightController.AddLight("MosesHeadLight2", "", "", null, new Vector3(), new Vector3(), true, "Moses", 100f, Vector3.up * 3f, LightType.Point, 6f, 10f, "", LightRenderMode.Auto);
        string[] randomRecipesWith = new string[]
        {
            "HebrewMan",
            "HebrewWoman"
        };
        // Two recipes are passed, one picked at random per spawn; the crowd is addressed later by
        // indexed names such as "Hebrew_0" and "Hebrew_4", so renaming them can break the lookups.
        CharacterManager.SpawnMultiple("", "", null, "", "", false, null, "", randomRecipesWith, "", 0f, "", null, null, "", "", "",
            "GoldenCalf", "MountSinaiEntrance", "", Vector3.left * 10f, null, null, new Vector3(), 8f, 0f, false, true,
            null, new Vector3(), null, new Vector3(), "", null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            true, true, true, 1f, false, 10, 1, -1, new Vector3());
        WeatherManager.FadeSky("SoftNight", 0f);
        // A brief pause so the coroutine yields once before setup ends.
        yield return Waiting(0.2f);
    }

    /// <summary>
    /// Yielded calls finish before the next step starts. Calls that are not yielded, such as
    /// CamFollow and Look, start and the script moves straight on.
    /// </summary>
    public override IEnumerator Staging()
    {
        // The speaker is the generic "Hebrew" name, not one of the indexed crowd names used below.
        yield return DialogManager.Saying("Hebrew", "Chamei todos aqui pois ninguém sabe pra onde ele foi", "Called everyone here cause nobody can find Moses", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");
        // The camera switches to Moses before the Moving call, so it follows his walk in.
        CameraFollow.CamFollow(false, null, "Moses", null, 0f, false, false, false);
        // The 2f argument is the stopping distance; the yield makes the dialogue wait until he
        // arrives.
        yield return MoveManager.Moving(0f, null, false, "", "", "Moses", default(Vector3), null, null, "", null,
            "", "", "", "", "", "", "", "", "", default(Vector3), "", "", "", "", -1, default(Vector3), 0f,
            Vector3.right * 30f, Space.World, null, null, false, false, false, 2f, false, "", null, new Vector3(), false, false);
        yield return MoveManager.Looking(null, "", "Hebrew_0", null, "", null, "", null, "", new Vector3(), null, null, "Moses", null, false, -1, "", "", "", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0f, 0.5f, false);
        // Pairs the same two characters as the Looking call above, but it is not yielded, so the
        // dialogue below starts without waiting for it.
        MoveManager.Look(null, "Hebrew_0", null, "", "", null, null, "", new Vector3(), null, false, null, "Moses", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0.5f, false);
        // Entries come in groups of three (speaker, Portuguese, English), so this array holds two
        // lines: Hebrew_0 and then Moses.
        yield return DialogManager.SayingSequence(new string[]{
            "Hebrew_0",
            "Olhem Moisés voltou!",
            "Look! Moses is back!",
            "Moses",
            "Meu Povo!",
            "My People!"
        });
        // Passes "Hebrew" in a different argument slot than the Hebrew_0 call above. The yield
        // holds Moses's next line until this turn completes.
        yield return MoveManager.Looking(null, "", "", null, "Hebrew", null, "", null, "", new Vector3(), null, null, "Moses", null, false, -1, "", "", "", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0f, 0.5f, false);
        yield return DialogManager.Saying("Moses", "Comtemplem os 10 Mandamentos!", "Here is the 10 Commandments!", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");
        // The gesture call is not yielded, so the Waiting(3f) below is what gives it time to play
        // before the next lines.
        CharacterManager.GestureStart("", null, "", "Moses", null, null, null, "TouchGround", false, -1f, -1f, 0f);
        yield return Waiting(3f);
        // Three groups of speaker, Portuguese and English: one line from Hebrew_4, then two from
        // Moses, which end the stage.
        yield return DialogManager.SayingSequence(new string[]{
            "Hebrew_4",
            "Um milagre! Glória!",
            "A Miracle! Glory!",
            "Moses",
            "Seguirimos os mandamentos para sermos um povo mais unido",
            "We are going to follow the commandments to be more unified people",
            "Moses",
            "Paz a todos!",
            "Peace to everyone!"
        });
    }
}
