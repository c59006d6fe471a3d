using UnityEngine;

/// <summary>
/// Scene section for the street leading to the yard; the three spawns below all attach under the
/// "YardHall" parent.
/// </summary>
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
        // Only this villager gets charExcludeMove, an offset of 3 left and 3 back from its unit.
        CharacterManager.Spawn(
           defaultState: "EgyptianWoman", dialoghint: "Decoramos as cheias do rio Nilo e ficou fácil plantar o que quisermos!", dialog: "Nilo river is predictable so it is easy to produce crops!", 
           charExcludeMove: Vector3.left * 3f + Vector3.back * 3f,
           unitChild: "ToCityMiddle", unitParent: "YardHall",
           currentScenario: "YardHall" );

        CharacterManager.Spawn(
            defaultState: "EgyptianMan",
            sendItem:"CarriedBook", dialoghint: "Existe Itens e Livros espalhados para ler", dialog: "There Items and books to find and read along the way",
            unitChild: "Middle", unitParent: "YardHall",
            currentScenario:  "YardHall"
           
            );

        CharacterManager.Spawn(
            defaultState: "EgyptianMan",
            dialoghint: "Siga esse caminho e irá parar no rio Nilo!", dialog: "Follow this path and it will lead to Nilo River",
            unitChild: "ToEgyptYard", unitParent: "YardHall",
            currentScenario: "YardHall"
            );

    }


    public override void Start()
    {
        base.Start();
        // The transparency is set up after base.Start() has run, so it applies to a scene that has
        // already been initialised by the base class; 30f is passed as is.
        ScenarioManager.SetupTransparency("YardGate", "YardHall", 30f);
    }
}
