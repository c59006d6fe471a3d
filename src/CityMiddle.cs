using UnityEngine;

/// <summary>
/// This chunk fills the city middle with NPCs who give controls tips and story background.
/// </summary>
public class CityMiddle : ScenarioChunk
{
    public override void GenerateCharacters()
    {
        // One variable is reused for every spawn. Each Spawn call reads its value at that moment.
        string name = "Guard";

        // The guard takes an answer pair where the others take a second saying pair.
        CharacterManager.Spawn
        (
            name: name,
            position: Vector3.left * 5,
            sayingBR: "Queria estar em casa dormindo!",
            sayingEN: "I wanted to be sleeping",
            answerBR: "O quê? Eu não disse nada, estou de guarda!",
            answerEN: "What? I didn't say anything, I am working!",
            spawnPoint: "Middle",
            scenario: "CityMiddle",
            parentChunk: "CityMiddle"
        );

        name = "HebrewManGreen";

        CharacterManager.Spawn
        (
            name: name,
            position: Vector3.back * 4,
            sayingBR: "Pressione o mapa para mostrar a visão de cima!",
            sayingEN: "Press the map buton to show the world map!",
            saying2BR: "Poderá ver seus objetivos e locais",
            saying2EN: "You can see your objectives and near locations",
            spawnPoint: "Middle",
            scenario: "CityMiddle",
            parentChunk: "CityMiddle"
        );

        name = "EgyptianMan";

        CharacterManager.Spawn
        (
            name: name,
            position: Vector3.back * 4 + Vector3.left * 4,
            animation: "CarriedBook",
            sayingBR: "Esse livro esta em hebraico...É muito dificil de ler!",
            sayingEN: "This book is in hebraic...hard to read",
            saying2BR: "Só existe consoantes e as palavras estão de trás pra frente!!",
            saying2EN: "Words are backwards and only consonants!!",
            spawnPoint: "Middle",
            scenario: "CityMiddle",
            parentChunk: "CityMiddle"
        );

        // EgyptianMan is spawned twice. The two sit at (-4, 0, -4) and (5, 0, 4), so they do not
        // overlap.
        name = "EgyptianMan";

        // With randomLook off, this one always faces back along -z.
        CharacterManager.Spawn
        (
            name: name,
            position: Vector3.right * 5 + Vector3.forward * 4,
            lookingDir: Vector3.back,
            randomLook: false,
            animation: "CarriedBook",
            sayingBR: "José fillho de Jacó foi um hebreu que viveu aqui no egito muitos anos atrás",
            sayingEN: "Joseph son of Jacob was hebrew slave who lived here in Egypt many years before",
            saying2BR: "Ele foi abençoado com visões de sonhos e se tornou conselheiro do Faraó",
            saying2EN: "He was blessed with visions of dreams and became Pharaoh's counselor",
            spawnPoint: "Middle",
            scenario: "CityMiddle",
            parentChunk: "CityMiddle"
        );
    }
}
