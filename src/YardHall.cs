/*
 * Titles the street chunk leading to the Egypt yard and spawns three Egyptian villagers at the
 * YardHall scenario's ToCityMiddle, Middle and ToEgyptYard spots. On Start, it sets up
 * transparency for the yard gate.
 */
using UnityEngine;

public class YardHall : ScenarioChunk
{
    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Rua para Jardim Egípicio", "Street to Egypt Yard");
        }
    }

    public override void GenerateCharacters()
    {
        // Only this villager gets an offset, 3 left and 3 back from its spot.
        CharacterManager.Spawn(
           recipe: "EgyptianWoman", interaction_bra: "Decoramos as cheias do rio Nilo e ficou fácil plantar o que quisermos!", interaction_usa: "Nilo river is predictable so it is easy to produce crops!", 
           offset: Vector3.left * 3f + Vector3.back * 3f,
           spot: "ToCityMiddle", spotScenario: "YardHall",
           chunkParent: "YardHall" );

        // This is the only spawn with add_item, so this man carries a CarriedBook, matching his
        // line about books to find and read.
        CharacterManager.Spawn(
            recipe: "EgyptianMan",
            add_item:"CarriedBook", interaction_bra: "Existe Itens e Livros espalhados para ler", interaction_usa: "There Items and books to find and read along the way",
            spot: "Middle", spotScenario: "YardHall",
            chunkParent:  "YardHall"
           
            );

        // Spawned at ToEgyptYard, the spot whose name matches the path this man tells the player
        // to follow.
        CharacterManager.Spawn(
            recipe: "EgyptianMan",
            interaction_bra: "Siga esse caminho e irá parar no rio Nilo!", interaction_usa: "Follow this path and it will lead to Nilo River",
            spot: "ToEgyptYard", spotScenario: "YardHall",
            chunkParent: "YardHall"
            );

    }


    public override void Start()
    {
        // The base Start runs first, so ScenarioChunk's own start-up is done before the
        // transparency setup below.
        base.Start();
        ScenarioManager.SetupTransparency("YardGate", "YardHall", 30f);
    }
}
