/*
 * Defines the scenario chunk for the eastern neighborhood: a title in Portuguese and English, and
 * a GenerateCharacters override that spawns two characters through CharacterManager.Spawn. Each
 * call passes a recipe name, Portuguese/English dialogue pairs, an anchor name with the chunk
 * name, a position offset and a facing direction, and leaves the remaining arguments empty, null
 * or default. The two calls share the recipe, offset and look locals, which are reassigned between
 * them.
 */
using System.Linq;
using UnityEngine;

public class HousesDesertSide : ScenarioChunk
{
    public HousesDesertSide() { }

    /// <summary>
    /// Each read builds a new DataLocalized, with the Portuguese text first and the English text
    /// second, the same order the dialogue pairs use below.
    /// </summary>
    public override DataLocalized GetTitle => new DataLocalized("Bairro Leste da Cidade Egípcia", "East Neighborhood of Egypt's City");

    public override void GenerateCharacters()
    {
        string recipe = "HebrewWomanWhite";
        // Eight units right gives the offset (8, 0, 0), passed with the "Corner" anchor, while
        // look turns this character toward Vector3.back.
        Vector3 offset = Vector3.right * 8f;
        Vector3 look = Vector3.back;
        {
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Eu estudo na Per Ankh Casa da Vida!", "I study in Per Ankh House of Life!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      "Lá curamos pessoas com malária e outras doenças causadas pelo rio",
      "There we heal people with malaria and other diseases from the river!",
      "Também ajudamos pessoas atacadas por jacarés e hipopótamos!",
      "We also help people attacked by alligators and hippos!", string.Empty, string.Empty, default(Vector3),
      null, string.Empty, "Corner", "HousesDesertSide", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "HousesDesertSide", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
        // recipe, offset and look are reused for the second character, so each must be reassigned
        // before the next spawn call.
        recipe = "HebrewWoman";
        // Three back plus three left gives (-3, 0, -3), passed with the "EastStreet" anchor, and
        // look flips to Vector3.forward so this character faces the opposite way from the first.
        offset = Vector3.back * 3f + Vector3.left * 3f;
        look = Vector3.forward;
        {
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Quer comprar um vaso de Faiança?",
      "I am selling Faience Vase!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      "Faiança é parecido com vidro, tem sílica e lima no meio!",
      "Faience is similar to glass made of silica and lime!", string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3),
      null, string.Empty, "EastStreet", "HousesDesertSide", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "HousesDesertSide", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
    }
}
