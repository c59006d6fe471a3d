/*
 * Defines a stage set in a camp at the MountSinaiEntrance chunk, with fixed values for its start
 * chunk, title and description, each text given as a Portuguese-English pair in DataLocalized.
 * Initializing activates two props and spawns Miriam, Moses, four sheep and eight other camp
 * people, some with lines of their own, then waits half a second. Staging plays the scene one
 * yielded step at a time: a camera pan with narrative, a line from Miriam, a player-controlled
 * walk to Moses's tent, a scripted approach, a conversation, and Moses walking away. Staging finds
 * its actors by the ids used in the Initializing spawns, so the two methods share those names.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No fields are declared, and every chunk, prop, character id, position and timing is written
/// inline in the calls below. Renaming any asset or spot therefore means editing these literals
/// wherever they occur.
/// </summary>
public class HebrewNeedRules : Stage
{
    /// <summary>
    /// The constructor sets nothing. All of the stage's content is in the overridden members.
    /// </summary>
    public HebrewNeedRules() {}

    //---------------------------------------------------------
    // When you want to override a variable or a function, remember to cache the original value or behavior before overriding it!

    // ChunkStart: It will load from this chunck by default
    public override string StartChunk { get { return "MountSinaiEntrance"; } }

    // Title: It will show it when loading this stage
    public override DataLocalized GetTitle
    {
        get 
        { 
            // A new DataLocalized is built on each read of the property. Portuguese text comes
            // first and English second, the same order used for every text pair in this file.
            return new DataLocalized ("Hebreus precisam se organizar", "Hebrews need rules"); 
        }
    }

    // About: It will show it when it will lets player to choose stage
    public override DataLocalized GetAbout
    {
		get 
        { 
            // Same shape as the title: Portuguese first, then English, recreated on each access.
            return new DataLocalized (
                "Hebreus crescem em número e assim como um povo precisam se organizar.", 
			    "Hebrews grow as people and then need organize themselves"); 
        }
    }

    //---------------------------------------------------------
    //StageScenario

    public override IEnumerator Initializing()
    {
        // Chunk swapping
        ScenarioManager.SetPropActive  ("MountSinaiEntrance", "HebrewCamp", null, string.Empty, string.Empty, string.Empty, false, null, true, new Vector3());
        // Has the same call shape as the line above, with different names and true instead of
        // false in the seventh argument. Both calls run before the spawns, several of which name
        // MountSinaiEntrance, HebrewCamp paths or MosesTent.
        ScenarioManager.SetPropActive  ("MosesTent", "MosesTent", null, string.Empty, string.Empty, string.Empty, true, null, true, new Vector3());

        // Characters
        string characterId ="Miriam";
        // Each Spawn call takes a long fixed list of positional arguments, and only a few of them
        // carry values. If a value moves to a neighbouring slot of the same type, it still
        // compiles but goes to a different parameter, so keep every argument in its place.
        // Miriam's call is the only one here that passes MiriamTent and MountSinaiEntrance after
        // the first Vector3.zero. It is also the only one with true followed by Vector3.right * 80
        // + Vector3.forward * 30 near the end, where every other call has false and Vector3.zero.
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "MiriamTent", "MountSinaiEntrance", string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            Vector3.forward * 4f, Vector2.zero, 0f, 0f, 0f, null, Vector3.forward, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, true, Vector3.right * 80f + Vector3.forward * 30f, 1f, false, false);

        // characterId is reused for every spawn and read at the moment of each call, so only the
        // assignment just above a call affects it.
        characterId = "Moses";
        // Moses is the only one here whose MosesTent name sits two slots after the place Miriam's
        // MiriamTent takes. He spawns with Vector3.left * 8 and Vector3.left in the later
        // direction slot. Staging addresses him by the id Moses for the looks, the talk and the
        // final walk.
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, "MosesTent", string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            Vector3.left * 8f, Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "Sheep";
        // The four Sheep calls are identical except for the position vector: (-22, 0, 5), (-6, 0,
        // -8), (30, 0, 2) and (35, 0, -3). They are the only spawns with Vector3.zero followed by
        // true in the direction slots. All four name HebrewCamp/Middle together with
        // MountSinaiEntrance.
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(-22f, 0f, 5f), Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "Sheep";
        // Second sheep, at (-6, 0, -8). characterId is assigned Sheep again although it already
        // holds that value.
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(-6f, 0f, -8f), Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "Sheep";
        // Third sheep, at (30, 0, 2).
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(30f, 0f, 2f), Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "Sheep";
        // Fourth sheep, at (35, 0, -3).
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(35f, 0f, -3f), Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWomanGrey";
        // Spoken text takes fourteen string slots after the second argument row, filled as
        // Portuguese-English pairs. This call uses two pairs and ten empty strings, so 4 + 10 =
        // 14. Adding a pair means removing two empty strings to keep the argument count, with
        // Portuguese before English as in every filled pair here. The id stays in the third
        // argument, as in the calls above.
        CharacterManager.Spawn(
            null, string.Empty, characterId, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Longo caminho para a terra prometida", "Long way to the promised land", 
            "Mas estou feliz que estamos viajando e conhecendo tanto lugar bonito!", "But I am happy we are travelling and getting to know wonderful places!", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(45f, 0f, 3f), Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWoman";
        // From here on, the id goes in the second argument and the third is left empty, the
        // reverse of the spawns above. These are two different parameters of Spawn. One text pair
        // plus twelve empty strings still makes fourteen text slots. The Middle spawns from here
        // line up along x at 45, 52, 58 and 62.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Acampamos por alguns dias para descançar e assim seguir com a peregrinação.", "We camp for some days so we can continue the pilgrimage!", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(52f, 0f, -2f), Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWoman";
        // Same layout as the previous call. Only the text, the position (58, 0, 2) and
        // Vector3.back in the direction slot change.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Ao longo do caminho aprendemos muitas coisas!", "Along the way we got to learn a lot about this region!", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(58f, 0f, 2f), Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWoman";
        // CarriedBasket is the first value of the second argument row, and this is the only spawn
        // that fills that row. Otherwise it matches the two calls above, placed at (62, 0, -5).
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            "CarriedBasket", string.Empty, null, null, null, null, null, null,
            "Ouviu os boatos? Está tendo muitas brigas ultimamente!", "Heard of rumors? There a many fights recently.", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Middle", "MountSinaiEntrance", string.Empty, string.Empty, false,
            new Vector3(62f, 0f, -5f), Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewMan";
        // The HebrewMan spawns and the two HebrewWoman spawns after them each name their own
        // HebrewCamp path (Dan2, Benjamim2, Isaachar1, Zebulun2) instead of Middle. Their position
        // vectors are 3 to 5 units long, against Middle coordinates of up to 62.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Pessoas trocam certo pelo errado todos dias!", "People confuse trusth of lie all the time!", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Dan2", "MountSinaiEntrance", string.Empty, string.Empty, false,
            Vector3.forward * 5f, Vector2.zero, 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewMan";
        // Two text pairs and ten empty strings fill the fourteen text slots. This man uses the
        // Benjamim2 path and Vector3.right * 4 as his position, facing Vector3.left.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Perdi a conta dos dias que estamos caminhando", "Lost the counting days we are walking", 
            "Devemos estar bem perto.", "We should be near it.", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Benjamim2", "MountSinaiEntrance", string.Empty, string.Empty, false,
            Vector3.right * 4f, Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWoman";
        // The text pairs here wrap across source lines, but there are still two pairs, each
        // Portuguese then English, plus ten empty strings. Placed on Isaachar1 at Vector3.left *
        // 3.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Moisés tem uma calma enorme! Ele sempre consegue resolver as disputas", 
            "Moses is calm! He always solve the conflicts between us", "Ele diz ter aprendido a ser calmo passando anos pastorando em Midiã.", 
            "He said to lear to be calm after years of shepherd in Midian.", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Isaachar1", "MountSinaiEntrance", string.Empty, string.Empty, false,
            Vector3.left * 3f, Vector2.zero, 0f, 0f, 0f, null, Vector3.forward, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        characterId = "HebrewWoman";
        // Last spawn: two pairs plus ten empty strings, on Zebulun2 at Vector3.back * 4 with
        // Vector3.back as its direction.
        CharacterManager.Spawn(
            null, characterId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            "Estamos entre várias familias agora", 
            "We are many familias now", "Está mais complicado de dividir o trabalho e comida entre nós", 
            "It is getting complex to organize work and food.", 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, "HebrewCamp/Zebulun2", "MountSinaiEntrance", string.Empty, string.Empty, false,
            Vector3.back * 4f, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // Wait
        yield return Waiting(0.5f);

    }

    /// <summary>
    /// Each yield return below finishes before the next step starts, so the order here is the order
    /// the player sees. The only steps not yielded are the camera pan and Moses's final Move call.
    /// The method relies on the ids Miriam and Moses and the spot MosesTent set up in Initializing,
    /// so those spawns and props must stay in step with these calls.
    /// </summary>
    public override IEnumerator Staging ()
    {
        // Add Stage scenario below

        // Show narrative
        CameraMovement.CamMoveDir(Vector3.left * 80f, -1f, 6f);
        // CamMoveDir above is not yielded, so the pan toward Vector3.left * 80 starts and runs
        // while this narrative text is shown.
        yield return NarrativeManager.Narrative(
           "O povo hebreu crescia e se multiplicava",
           "The hebrew people grow and multiply themselves",
           string.Empty, 1f, 5f);
        // Because the pan was started without yield, this is the point where the scene yields on
        // the camera before any dialog begins. Without it, Miriam could start speaking while the
        // camera is still moving.
        yield return CameraMovement.WaitingCameraMove();

        //Miriam dialog
        yield return DialogManager.Saying(
            "Miriam", 
            "Preciso avisar Moisés sobre as notícias!.", "I need to wanr Moses about the news in the camp.",
            string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, string.Empty, false, true,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        // Spots for Miriam's walk, in the order passed: the middle street tent first, then
        // Moses's tent. Both names are resolved within the MountSinaiEntrance chunk named in the
        // next call.
        string[] spots = new string[]{ "MiddleStreetTent", "MosesTent" };
        // Hands control to the player and prompts them, in both languages, to walk Miriam along
        // the spots above. Because it is yielded, the scene does not continue until this movement
        // step returns.
        yield return MoveManager.GameplayMoving (
           // Move
            0f, 
            null, "Miriam", 
            null, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, null, new Vector3 (), new Vector3 (), 
            null, null, null, 
            string.Empty, string.Empty, spots, "MountSinaiEntrance", null, 
            null, 8f, "Mova para tenda de Moisés seu irmão", "Move to Moses's Tent your brother", 
            true, string.Empty, false
        );

        // A 2 unit offset along -Z from Moses, the target of the next call. Changing it moves
        // where Miriam stops relative to him, not the path walked before it.
        Vector3 offset = Vector3.back * 2f;

        // Scripted follow-up after the player's walk. It walks Miriam to Moses plus offset, so
        // the two stand close before they talk.
        yield return MoveManager.Moving(
            // Move
            0f, 
            null, false, string.Empty, 
            string.Empty, "Miriam", default(Vector3), null, 
            null, "Moses", null, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, 
            offset, 0, 
            new Vector3(), Space.World, null, null, false, false, false, 3f, false, string.Empty, null, new Vector3 (), false, false
        );

        // Turns Miriam toward the character Moses after she has walked up to him. The trailing
        // true differs from Moses's later look, which ends in false.
        yield return MoveManager.Looking(
            null, string.Empty, "Miriam", null, string.Empty, null, string.Empty, null, string.Empty, default(Vector3), null, null, "Moses", 
            null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), default(Vector3), 
            null, false, Space.World, 0f, 0.5f, true);

        // Dialog moses

        yield return DialogManager.SayingSequence(new string[]
            {
                "Moses", "Miriam! Como está?", "Miriam! How are you?",
                "Miriam", "Tudo ótimo, que bom que está, precisava falar contigo!", "All fine, glad that you are here, we need to talk!",
                "Miriam", "Josué me avisou que está tendo muitas brigas recentemente", "Joshua wanrned me about many fights over sheeps recently",
                "Miriam", "Precisamos fazer algo!", "We need to do something about it!",
                "Moses", "Verdade, irei meditar e ouvir as orientações de nosso senhor.", "Truth, I will meditate and listen to Lord's words.",
                "Moses", "Avise o povo que irei ao Monte", "Tell the people I am gonig to the Mount",
                "Miriam", "Certo, Aarão e Josué ajudarão a acalmar o povo.", "Right, Aron and Joshua will help too."
            }
        );

        // Moses gets no target name here, only Vector3.left in the direction slot. That is the
        // same direction as the Vector3.left * 20 walk that follows, so he faces the way he is
        // about to go.
        yield return MoveManager.Looking(
            null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty, default(Vector3), null, null, string.Empty,
            null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), Vector3.left, 
            null, false, Space.World, 0f, 0.5f, false);

        // This Move call is not yielded, unlike the moves above, so Staging goes straight on from
        // it to the wait below. Moses's walk uses the offset Vector3.left * 20 in Space.World,
        // with 2f in the slot where Miriam's scripted move had 3f.
        MoveManager.Move(
            // Walk
            0f, 
            null, string.Empty, "Moses", default(Vector3),  
            null, null, string.Empty, 
            null, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), 
            string.Empty, default(Vector3), 0f, Vector3.left * 20f, Space.World, 
            null, false, false, false, 2f, false, null, new Vector3(),
            false, false
        );
        // This two-second wait is the last step, so Staging returns when it ends, whether or not
        // Moses's walk started above has finished by then.
        yield return Waiting(2f);

        // Add Stage scenario above
    }

}
