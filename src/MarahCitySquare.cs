/*
 * Titles the Marah city square chunk in Portuguese and English, and spawns a Wanderer and a Donkey
 * at the same Wanderer spot, both facing left and parented to this chunk.
 */
using UnityEngine;

public class MarahCitySquare : ScenarioChunk
{

    /// <summary>
    /// Builds a new DataLocalized on every read, with the Portuguese text first and the English
    /// second.
    /// </summary>
    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Praça da Cidade de Marah", "Marah City Square");
        }
    }

    public override void GenerateCharacters()
    {
        CharacterManager.Spawn(recipe: "Wanderer", look: Vector3.left,
            spot: "Wanderer", spotScenario: "MarahCitySquare", chunkParent: "MarahCitySquare");

        // Only the donkey gets an offset, 3 units to the left.
        CharacterManager.Spawn(recipe: "Donkey", offset: Vector3.left * 3f, look: Vector3.left,
            spot: "Wanderer", spotScenario: "MarahCitySquare", chunkParent: "MarahCitySquare");
    }
}
