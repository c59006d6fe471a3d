/*
 * Defines the Hebrew Village scenario chunk: a localized title and a GenerateCharacters override
 * that places the chunk's cast through CharacterManager. GenerateCharacters makes ten single Spawn
 * calls, one per villager, plus one SpawnMultiple call for the horse and sheep, all in source
 * order in one method. Each villager's block sets a recipe name, an offset and a look direction in
 * shared locals, then passes them with dialogue text and a long run of fixed positional arguments.
 * Between villager calls only the recipe, the dialogue slots, one location string, the offset and
 * the look change; every other argument repeats verbatim.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Subclasses ScenarioChunk and overrides GetTitle and GenerateCharacters; the class declares no
/// fields, so all placement data lives in local variables inside GenerateCharacters.
/// </summary>
public class HebrewVillage : ScenarioChunk {

    /// <summary>
    /// The constructor does nothing, because the class has no state to set up before
    /// GenerateCharacters runs.
    /// </summary>
    public HebrewVillage() {

    }

    public override DataLocalized GetTitle {
        // Builds a new DataLocalized on every read, Portuguese first and English second, the same
        // order the Spawn calls below use for their dialogue pairs.
        get { return new DataLocalized("Vila dos Hebreus", "Hebrew Village"); }
    }

    /// <summary>
    /// Spawns every villager and the herd in one pass. Each Spawn call takes its text as
    /// Portuguese/English pairs, and a pair left as string.Empty adds no line. offset and look are
    /// reused from call to call, so each block must set both values it passes, or it inherits the
    /// previous villager's value.
    /// </summary>
    public override void GenerateCharacters()
    {

        // First villager.
        string recipe = "HebrewWomanYellow";
        // Worked value: back * 5 is (0, 0, -5) and left * 3 is (-3, 0, 0), so this villager's
        // offset is (-3, 0, -5).
        Vector3 offset = Vector3.back * 5 + Vector3.left * 3;
        // look goes into the call a few arguments after offset, in the same row; right is (1, 0,
        // 0).
        Vector3 look = Vector3.right;

        {

            // Arguments are positional, so the dialogue sits in fixed slots: seven
            // Portuguese/English pairs, fourteen strings, begin right after the six nulls. Adding
            // or dropping one string shifts every later argument into the wrong parameter, so keep
            // each call's count intact when editing text.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Sabia que Páscoa vem de Pessach em hebraico A Passagem!",
                "Easter holiday came from Pessach meaning The Passage",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "ToExitMiddle", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        // The locals declared above are reassigned here, not redeclared; the braces around each
        // call only group it and do not reset recipe, offset or look.
        recipe = "HebrewBoyBlack";
        // Worked value: (-6, 0, 0).
        offset = Vector3.left * 6;
        look = Vector3.forward;

        {

            // Only the first dialogue pair is filled. Apart from recipe, offset and look, this
            // call differs from the first only in its location string, "Middle" instead of
            // "ToExitMiddle".
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Diz a profecia que o escolhido ajudará o povo hebreu em uma famosa passagem!",
                "The prophecy says that the choosen one will save hebrew people",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "Middle", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        // Two recipe names passed to SpawnMultiple as one array; the single recipe local plays no
        // part in this call.
        string[] randomRecipes = new string[] { "Horse" , "Sheep"};

        // Each animal stands 20 units further back than the one before it.
        Vector3 offsetIndexed = Vector3.back * 20;


        // One call spawns the herd. offsetIndexed sits in the slot after the two location strings
        // and their trailing arguments, followed by 2f. Every argument is positional, as with
        // Spawn, so the literal numbers near the end must keep their order. This call passes
        // neither offset nor look, so both still hold HebrewBoyBlack's values until the next block
        // overwrites them.
        CharacterManager.SpawnMultiple(
            string.Empty, string.Empty, null, string.Empty, string.Empty, false, randomRecipes, string.Empty, null, string.Empty, 0f, string.Empty, null, null,
            string.Empty, string.Empty, string.Empty, "ToExitMiddle", "HebrewVillage", string.Empty, Vector3.zero, null, null,
            offsetIndexed, 2f, 0f, false, true, null, Vector3.zero, null, Vector3.zero, "HebrewVillage", null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 6, 1, -1, Vector3.zero
        );

        {
            // These assignments sit inside the braces but change the method-level locals, so the
            // new values carry into later blocks until they are reassigned.
            recipe = "HebrewBoyRed";
            // An offset of (0, 0, 5).
            offset = Vector3.forward * 5;
            look = Vector3.right;

            // Fills the first three dialogue pairs back to back and leaves the other four empty.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Sou da tribo Reuben!",
                "I am from the tribe Reuben!",
                "Reuben foi o primeiro filho de Jacó com Lea.",
                "Reuben was the first son of Jacob with Leah.",
                "Reuben tinha quatro filhos quando chegou ao Egito",
                "Reuben arrived at Egypt with his four sons 400 hundred years ago!",
                string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "NorthWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        recipe = "HebrewManPurple";
        // An offset of (0, 0, -8), the furthest of the single villagers along -z.
        offset = Vector3.back * 8;
        // forward is (0, 0, 1), so this villager faces the direction opposite to its (0, 0, -8)
        // offset.
        look = Vector3.forward;

        {

            // Only the first pair is filled; the location "NorthWest" is shared with HebrewBoyRed.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Sou desendente de Isaacar, nossa tribo tem vários estudiosos.",
                "My descendent was Isaachar, our tribe has many scholars.",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "NorthWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        recipe = "HebrewWomanRed";
        // Worked value: (0, 0, 5), the same as HebrewBoyRed; the two calls differ in location
        // string ("MiddleWest" versus "NorthWest") and in look.
        offset = Vector3.forward * 5;
        look = Vector3.forward;

        {

            // Pairs two to four stay empty while pairs five to seven are filled, so dialogue slots
            // need not be contiguous; each text keeps its place only by its position in the call.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Conhece Napthtali? Foi o fundador da nossa tribo",
                "You know Nathtali? He was the under of out tribe",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                "Ele foi sexto filho de Jacó, filho de Bihah.",
                "He was the sixth son of Jacob, son of Bihah.",
                "Temos muitos guerreiros em nossa tribo",
                "We have many warriors in our tribe.",
                "Sabia que mãe de Napthtali já foi uma serva?",
                "Do you know the mother of Napthtali was a handmaid? .",
                Vector3.zero, null, string.Empty, "MiddleWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        // The same offset as HebrewBoyRed, (0, 0, 5), from another spot.
        recipe = "HebrewBoyWhite";
        offset = Vector3.forward * 5;
        // Set again although the previous block left the same value, so this villager still faces
        // forward if the block above is edited or moved.
        look = Vector3.forward;

        {

            // The first two pairs are filled; "SouthWest" is shared with HebrewBoyYellow below.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Estou esperando meus pais pra irmos na Tumba de Zebulun.",
                "I am waiting my father so we can visit the tomb of Zebulun.",
                "Zebulun foi o fundador da nossa tribo.",
                "Zebulun was the founder of our tribe.",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "SouthWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        recipe = "HebrewBoyYellow";
        // Worked value: (5, 0, 0), the only villager offset along +x.
        offset = Vector3.right * 5;
        look = Vector3.forward;

        {

            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Meu nome é Simeon como o nome do nosso fundador da tribo!",
                "My name is Simeon as it was the founder of our tribe!",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "SouthWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        // This recipe is spawned twice in a row; each call gets its own offset, look and text.
        recipe = "HebrewManGrey";
        // Worked value: (-7, 0, 0) + (0, 0, 2) = (-7, 0, 2).
        offset = Vector3.left * 7 + Vector3.forward * 2;
        look = Vector3.right;

        {

            // Pairs one and five are filled, the rest empty.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Todas as 12 tribos formam o povo de Israel.",
                "All  12 tribes form one people called israel.",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                "Israel foi o nome dado a Jacó depois de sua disputa com um anjo!",
                "Israel was the given name to Jacob after he wrestled with the angel!",
                string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "SouthEast", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        recipe = "HebrewManGrey";
        // Worked value: (-4, 0, 0) + (0, 0, -2) = (-4, 0, -2).
        offset = Vector3.left * 4 + Vector3.back * 2;
        // left is (-1, 0, 0), the opposite of the previous HebrewManGrey's right-facing look.
        look = Vector3.left;

        {

            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Jacó nosso ancestral teve uma visão da terra de Canaã",
                "Jacob had a vision about the Canaan lands.",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                "Talvez um dia sairemos desse deserto e se livraremos do domínio dos egípcios.",
                "Maybe one we can exit this desert and free ourselves from the egyptians.",
                string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "SouthEast", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                offset, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }

        // This villager takes no offset.
        recipe = "HebrewManRed";
        // offset is not reassigned and still holds (-4, 0, -2) from the block above. The call
        // below passes Vector3.zero literally in the offset slot, so that value goes unused;
        // passing offset there instead would place this villager at (-4, 0, -2).
        look = Vector3.left;

        {

            // The location "SouthEast" is shared by this villager and both HebrewManGrey
            // villagers; the first two dialogue pairs are filled.
            CharacterManager.Spawn(
                null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty,
                null, null, null, null, null, null,
                "Aqui mora os habitantes da tribo de Benjamim nosso fundador",
                "Here lives the habitans of Benjamim's tribe our founder",
                "Benjamim, recebeu esse nome após sua mãe Raquel morrer no parto.",
                "Benjamim, received this name after his mother Raquel died after she gave birth.",
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "SouthEast", "HebrewVillage", string.Empty, string.Empty, string.Empty, Vector3.zero,
                string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
                Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, look, false, true, true, 1f, true,
                Vector3.zero, "HebrewVillage", null, string.Empty, false, Vector3.zero, 1f, false, false
            );
        }
    }

}
