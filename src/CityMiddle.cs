/*
 * Places four non-player characters around the "Middle" spot of the CityMiddle chunk, each with
 * two dialogue lines given in Portuguese and English. All four Spawn calls pass the same spot,
 * spotScenario and chunkParent, so only their offsets, facing and items set them apart.
 */
using UnityEngine;

public class CityMiddle : ScenarioChunk
{
    /// <summary>
    /// Makes four Spawn calls in a fixed order, one per character. Each call passes its data as
    /// named arguments and leaves the rest to Spawn's defaults.
    /// </summary>
    public override void GenerateCharacters()
    {
        // The one local is reused as the recipe and is reassigned before each call, so each Spawn
        // reads the value set just above it.
        string name = "Guard";

        // With an offset of Vector3.left * 5, this character sits at (-5, 0, 0) from the shared
        // anchor.
        CharacterManager.Spawn
        (
            recipe: name,
            offset: Vector3.left * 5,
            interaction_bra: "Queria estar em casa dormindo!",
            interaction_usa: "I wanted to be sleeping",
            interaction_bra1: "O quê? Eu não disse nada, estou de guarda!",
            interaction_usa1: "What? I didn't say anything, I am working!",
            spot: "Middle",
            spotScenario: "CityMiddle",
            chunkParent: "CityMiddle"
        );

        name = "HebrewManGreen";

        CharacterManager.Spawn
        (
            recipe: name,
            offset: Vector3.back * 4,
            interaction_bra: "Pressione o mapa para mostrar a visão de cima!",
            interaction_usa: "Press the map buton to show the world map!",
            interaction_bra1: "Poderá ver seus objetivos e locais",
            interaction_usa1: "You can see your objectives and near locations",
            spot: "Middle",
            spotScenario: "CityMiddle",
            chunkParent: "CityMiddle"
        );

        name = "EgyptianMan";

        // The offset adds two vectors, giving (-4, 0, -4), and add_item hands this character a
        // "CarriedBook".
        CharacterManager.Spawn
        (
            recipe: name,
            offset: Vector3.back * 4 + Vector3.left * 4,
            add_item: "CarriedBook",
            interaction_bra: "Esse livro esta em hebraico...É muito dificil de ler!",
            interaction_usa: "This book is in hebraic...hard to read",
            interaction_bra1: "Só existe consoantes e as palavras estão de trás pra frente!!",
            interaction_usa1: "Words are backwards and only consonants!!",
            spot: "Middle",
            spotScenario: "CityMiddle",
            chunkParent: "CityMiddle"
        );

        // The same recipe is spawned a second time, so there are two separate characters whose
        // offsets and lines tell them apart.
        name = "EgyptianMan";

        // With an offset of (5, 0, 4), look set to Vector3.back and randomLook false, this
        // character always faces -z. The other three pass no look, so their facing is left to
        // Spawn.
        CharacterManager.Spawn
        (
            recipe: name,
            offset: Vector3.right * 5 + Vector3.forward * 4,
            look: Vector3.back,
            randomLook: false,
            add_item: "CarriedBook",
            interaction_bra: "José fillho de Jacó foi um hebreu que viveu aqui no egito muitos anos atrás",
            interaction_usa: "Joseph son of Jacob was hebrew slave who lived here in Egypt many years before",
            interaction_bra1: "Ele foi abençoado com visões de sonhos e se tornou conselheiro do Faraó",
            interaction_usa1: "He was blessed with visions of dreams and became Pharaoh's counselor",
            spot: "Middle",
            spotScenario: "CityMiddle",
            chunkParent: "CityMiddle"
        );
    }
}
