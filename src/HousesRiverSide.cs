/*
 * Defines the scenario chunk for the western neighborhood, with a Portuguese/English title, and
 * spawns two characters in GenerateCharacters, each with one CharacterManager.Spawn call. The
 * first, an "EgyptianWoman" at the "Corner" anchor, faces back, and the second, an "EgyptianMan"
 * at "EastStreet", faces forward. Both calls share the recipe, offset and look locals, which are
 * reassigned between them.
 */
using UnityEngine;

public class HousesRiverSide : ScenarioChunk
{
    public HousesRiverSide() { }

    public override DataLocalized GetTitle => new DataLocalized("Bairro Oeste da Cidade Egípcia", "West Neighborhood of Egypt's City");

    public override void GenerateCharacters()
    {
        string recipe = "EgyptianWoman";
        // Three back plus three left yields the offset (-3, 0, -3), and the second character is
        // given this same value again.
        Vector3 offset = Vector3.back * 3f + Vector3.left * 3f;
        Vector3 look = Vector3.back;
        {
            // Dialogue is passed as Portuguese/English pairs: a greeting pair followed by a pair
            // about the materials used in the artwork.
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Oi estava fazendo minha arte", "Hi I was doing my artwork", "Eu uso barro e tinturas do carvão, bronze e calcário!", "I use clay, charcoal, bronze and limestone!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      string.Empty, string.Empty, default(Vector3), null, string.Empty, "Corner", "HousesRiverSide", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "HousesRiverSide", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
        // The second spawn reads the same locals, so each is set before its call, though only
        // recipe and look take new values here.
        recipe = "EgyptianMan";
        offset = Vector3.back * 3f + Vector3.left * 3f;
        look = Vector3.forward;
        {
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Quer comprar um vaso de Faiança?",
      "I am selling Faience Vase!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      "Faiança é parecido com vidro, tem sílica e lima no meio!",
      "Faience is similar to glass made of silica and lime!", string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3),
      null, string.Empty, "EastStreet", "HousesRiverSide", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "HousesRiverSide", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
    }
}
