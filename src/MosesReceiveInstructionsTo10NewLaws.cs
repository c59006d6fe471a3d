/*
 * Stages the scene where the Lord gives Moses instructions in his tent. Initializing shows the
 * MosesTent prop, spawns Moses near the Brasero, starts a large fire effect and a looping-style
 * fire sound, creates the Lord character, sets the camera and zoom, and starts Moses's TouchGround
 * gesture. Staging plays the conversation while that gesture runs, stops it, turns Moses and sends
 * him walking left. The gesture started in Initializing is stopped only in Staging, so the two
 * rely on running in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MosesReceiveInstructionsTo10NewLaws : Stage
{
    public MosesReceiveInstructionsTo10NewLaws() { }
    
    /// <summary>
    /// Matches the chunk name passed to the prop, spawn, effect and character calls in
    /// Initializing.
    /// </summary>
    public override string StartChunk
    {
        get
        {
            return "MosesTent";
        }
    }
    
    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Senhor orienta Moisés", "The Lord guide Moses");
        }
    }
    
    public override DataLocalized GetAbout
    {
        get
        {
            // Unlike the other stage, the about text differs from the title.
            return new DataLocalized("Moisés recebe instruções para os novos mandamentos", "Moses receives instructions");
        }
    }
    
    public override IEnumerator Initializing()
    {
        //EXPOSITORY
        ScenarioManager.SetPropActive("MosesTent", "MosesTent", null, "", "", "", true, null, true, new Vector3());
        //CHARACTER
        CharacterManager.Spawn(null, "", "Moses", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            default(Vector3), null, "", "Brasero", "MosesTent", "", "", "", default(Vector3),
            "", "", "", -1, false, "", "", "", "", false,
            Vector3.left * 3f, default(Vector2), 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            new Vector3(), "", null, "", true, new Vector3(), 1f, false, false);
        //EFFECT
        EffectManager.SpawnEffect("FireLarge", "", new Vector3(), new Vector3(), "Brasero", "MosesTent", "", "", "", null, -1f, "", 0f);
        //OTHER
        CharacterManager.CreateCharacter("Lord", "Senhor", "Brasero", "MosesTent", "", new Vector3(), new Vector3(), new Vector3());
        // Volume is 0.5. The fire sound goes with the FireLarge effect spawned at the Brasero.
        SoundManager.PlayAudio("Fire", null, 0.5f, -1f);
        CameraManager.SetCamSettings(-1f, 0.8f, false, true, default(bool?), default(bool?));
        // Zoom is set after the camera settings and before the first pause.
        CameraZoom.SetZoom(0.2f);
        // Started here and left running. The matching GestureStop is the first step after the
        // dialogue in Staging.
        CharacterManager.GestureStart("Moses", null, "", "", null, null, null, "TouchGround", false, -1f, -1f, 0f);
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        // 27 strings read as nine speaker, Portuguese and English triples, alternating between
        // Moses and Lord.
        yield return DialogManager.SayingSequence(new string[]{
            "Moses",
            "Senhor! ",
            "Lord! ",
            "Lord",
            "Volte ao Monte Sinai",
            "Go Back to Mount Sinai! ",
            "Lord",
            "Irei lhe passar novas leis",
            "I will send you the new commandments ",
            "Lord",
            "Mas ninguém irá contigo",
            "But nobody will go with you ",
            "Moses",
            "Subirei o monte sozinho?",
            "Alone? ",
            "Lord",
            "Minha presença irá contigo e terá descanso.",
            "My presence will go with you and you will have rest.",
            "Moses",
            "Rogo-te que me mostres a tua glória!",
            "Show me your glory lord!",
            "Lord",
            "Leve duas pedras e no topo do monte lhe darei as leis.",
            "Take 2 tablets of roock and then I will send you the new laws.",
            "Moses",
            "Sim Senhor!",
            "Yes my Lord!"
        });
        // Ends the TouchGround gesture begun in Initializing. The one-second wait lets it settle
        // before Moses turns.
        CharacterManager.GestureStop("Moses", null, "", "", null, "", null, null, false, "TouchGround");
        yield return Waiting(1f);

        // Yielded so the turn finishes before the walk starts.
        yield return MoveManager.Looking(null, "", "Moses", null, "", null, "", null, "", default(Vector3), null, null, "", null, false, -1, "", "", "", "", "", "", default(Vector3), Vector3.left, null, false, Space.World, 0f, 0.5f, false);
        // Not yielded, unlike the Moving call in the other stage, so the script does not wait for
        // Moses to arrive.
        MoveManager.Move(0f, null, "", "Moses", default(Vector3), null, null, "", null, "", "", "", "", "", -1, "", "", "", "",
            default(Vector3), "", default(Vector3), 0f, Vector3.left * 20f, Space.World, null, false, false, false, 2f, false, null, new Vector3(), false, false);
        // This wait alone decides how long the walk is shown. Staging ends after 2 seconds whether
        // or not the move has finished.
        yield return Waiting(2f);
    }
}
