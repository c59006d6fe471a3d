using UnityEngine;

public class MarahCitySquare : ScenarioChunk
{

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Praça da Cidade de Marah", "Marah City Square");
        }
    }

    public override void GenerateCharacters()
    {
        // The wanderer and the donkey share the "Wanderer" unit and the same left-facing look, so
        // the donkey spawns beside the wanderer rather than at its own point.
        CharacterManager.Spawn(defaultState: "Wanderer", followLookAt: Vector3.left, lookAtTarget: false,
            unitChild: "Wanderer", unitParent: "MarahCitySquare", currentScenario: "MarahCitySquare");

        // Only the donkey gets charExcludeMove, 3 units to the left.
        CharacterManager.Spawn(defaultState: "Donkey", charExcludeMove: Vector3.left * 3f, followLookAt: Vector3.left, lookAtTarget: false,
            unitChild: "Wanderer", unitParent: "MarahCitySquare", currentScenario: "MarahCitySquare");
    }
}
