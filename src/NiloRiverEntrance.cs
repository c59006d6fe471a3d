/*
 * Defines the entrance chunk with a Portuguese/English title and spawns a single "EgyptianMan" at
 * the "Cemetery" anchor with zero offset and zero look, who speaks two dialogue pairs about the
 * cemetery and the pyramids.
 */
using UnityEngine;

public class NiloRiverEntrance : ScenarioChunk
{
    public NiloRiverEntrance() { }

    public override DataLocalized GetTitle => new DataLocalized("Entrada do Egito", "Egypt's Entrance");

    public override void GenerateCharacters()
    {
        // With only one call, the recipe and vectors are written inline rather than held in locals
        // as the other chunks do.
        CharacterManager.Spawn(null, string.Empty, "EgyptianMan", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty,
      string.Empty, null, null, null, null, null, null, "Aqui é um cemetério", "Here is a cemetery", string.Empty, string.Empty,
      "Sabia que as pirâmides são as tumbas de grandes Faraós?", "Pyramids are the tumbs of ancient Pharaohs.", string.Empty, string.Empty, string.Empty,
      string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), null, string.Empty, "Cemetery",
      "NiloRiverEntrance", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, new Vector3(), default(Vector2), 0f, 0f, 0f, null, new Vector3(),
      false, true, true, 1f, true, new Vector3(), "NiloRiverEntrance", null, string.Empty, false, new Vector3(), 1f, false, false);
    }
}
