using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PharaohPalace : ScenarioChunk {
    /// <summary>
    /// The title is built from a Portuguese and English pair, in the same order as the dialog
    /// lines.
    /// </summary>
    public override DataLocalized GetTitle { get { return new DataLocalized ("Palácio do Faraó", "Pharaoh's Palace"); } }

    public
    override
    void GenerateCharacters()
    {
        // The Pharaoh is placed at the local point named "Pharaoh" and faces Vector3.back, the
        // same direction the guards are turned to later.
        CharacterManager.Spawn(spawnFacing: Vector3.back,
                               searchLocalName: "Pharaoh",
                               characterType: "Pharaoh",
                               location: "PharaohPalace" );

        // Each dialog array holds pairs of strings: Portuguese first, then English. Arrays with
        // more lines, as for the wizards, keep the same alternating order, so every entry must
        // stay in pairs.
        CharacterManager.SpawnMultiple(numTimes: 1,
                                       characterType: "Guard",
                                       position: Vector3.left,
                                       groupName: "Guards",
                                       location: "PharaohPalace",
                                       dialogRight: new string[]{ "Somos os guardas do Palácio", "We are guards of Pharaoh Palace" },
                                       dialogLeft: new string[]{ "Depois iremos coletar alguns impostos hehehe", "After this we will collect some taxes hehehe" },
                                       dialogMiddle: new string[]{ "Poucos tem a oportunidade de falar com Faraó", "Few have the opportunity to talk with the Pharaoh" } );

        CharacterManager.SpawnMultiple(numTimes: 1,
                                       characterType: "Wizard",
                                       position: Vector3.right,
                                       groupName: "Wizards",
                                       location: "PharaohPalace",
                                       dialogRight: new string[]{ "Somos feiticeiros do Faraó", "We are the wizards" },
                                       dialogLeft: new string[]{ "Você conhece os deuses egipícios?", "Do you know the Egypt's Gods?" },
                                       dialogMiddle: new string[]{ "Existe mais de 2 mil deuses no egito!", "There over 2 thousand of them!",
                                                                   "O próprio faraó é uma divindade e a ponte entre nós e nossos Deuses.", 
                                                                   "The Pharaoh itself is a godness and the bridge from us to the Gods." } );

        // The townspeople are anchored to "RightHall" or "LeftHall", and their position vectors
        // are given together with that anchor. Example: Vector3.back * 12 + Vector3.right * 2 is
        // (2, 0, -12).
        CharacterManager.Spawn(position: Vector3.forward * 5f,
                               spawnFacing: Vector3.left, 
                               characterType: "EgyptianMan",
                               dialogRight: new string[]{ "Já aprendi 50 hieróglifos!", "I am learning almost 50 hieragraphs!" },
                               dialogMiddle: new string[]{ "Então consiguirei ler e escrever, poucos tems esse previlégio!", "So I can learn to write and read, only few have this previlege!", 
                                                           "Existe milhares de hieróglifos para aprender, isso pode demorar um pocuo...", "There are thousand of hieragraphs to learn, it may take a while..." },
                               location: "PharaohPalace",
                               searchLocalName: "RightHall" );

        CharacterManager.Spawn(position: Vector3.back * 12 + Vector3.right * 2,
                               spawnFacing: Vector3.left, 
                               characterType: "EgyptianWoman",
                               dialogMiddle: new string[]{ "Mulheres tem muitos direitos iguais aos homens aqui", "Women have many equal rights to men in Egypt",
                                                           "Em outros lugares isso é bem diferente!", "In other places this is diferent!" },
                               searchLocalName: "RightHall",
                               location: "PharaohPalace" );

        CharacterManager.Spawn(spawnFacing: Vector3.right, 
                               characterType: "EgyptianWoman",
                               dialogRight: new string[]{ "Percebeu minha maquiagem hoje?", "Have you noticed my new make up today?" },
                               dialogMiddle: new string[]{ "Todos no egito usam maquiagem incluindo homens!", "Everyone in egypt use make up including men!",
                                                           "Alguns acreditam que cura doenças, mas eu uso porque gosto mesmo!", "Some believe that it cures, but I only use because I like it!" },
                               searchLocalName: "LeftHall",
                               location: "PharaohPalace" );

        CharacterManager.Spawn(position: Vector3.left * 4f + Vector3.back * 8,
                               spawnFacing: Vector3.right,
                               characterType: "EgyptianMan",
                               dialogMiddle: new string[]{ "Que dia fresco!", "What a fresh day!", "Bom que jovens não precisam usar roupas no egito!", "Good that young dont need to use clothes in egypt!",
                                                           "O Egito costuma ser muito quente!", "Egypt use to be very hot!" },
                               searchLocalName: "LeftHall",
                               location: "PharaohPalace" );

        CharacterManager.Spawn(position: Vector3.right * 2f + Vector3.back * 20,
                               spawnFacing: Vector3.left, 
                               characterType: "EgyptianMan",
                               dialogLeft: new string[]{ "Eu amo pão.", "I love bread." },
                               dialogMiddle: new string[]{ "Vai um pão?", "Served with some bread?" },
                               location: "PharaohPalace",
                               searchLocalName: "RightHall" );
    }
    
    public
    override
    void GenerateItems()
    {
        // The base items are generated before the palace coins, so whatever every chunk places is
        // added first.
        base.GenerateItems ();
        // The RightHall and LeftHall calls use the same count, offset and spacing, so both halls
        // get matching rows of five copper coins.
        ItemManager.GenerateMultipleItems (quantity: 5,
                                           itemTypeName: "CoinCopper",
                                           position: Vector3.back * 4,
                                           searchInLocal: "RightHall",
                                           location: "PharaohPalace",
                                           groupPosition: Vector3.back * 3,
                                           makeItVisible: true,
                                           shouldPersistInSave: true,
                                           makeItSurvive: true );

        ItemManager.GenerateMultipleItems (quantity: 5,
                                           itemTypeName: "CoinCopper",
                                           position: Vector3.back * 4,
                                           searchInLocal: "LeftHall",
                                           location: "PharaohPalace",
                                           groupPosition: Vector3.back * 3,
                                           makeItVisible: true,
                                           shouldPersistInSave: true,
                                           makeItSurvive: true );

        ItemManager.GenerateMultipleItems (quantity: 0,
                                           itemTypeName: "CoinGold",
                                           searchInLocal: new string[] {
                                               "CornerNorthWest",
                                               "CornerSouthWest",
                                               "CornerNorthEast",
                                               "CornerSouthEast",
                                           },
                                           location: "PharaohPalace",
                                           makeItVisible: true,
                                           shouldPersistInSave: true,
                                           makeItSurvive: true );

        ItemManager.GenerateMultipleItems (quantity: 0,
                                           itemTypeName: "CoinSilver",
                                           searchInLocal: "Statue",
                                           location: "PharaohPalace",
                                           makeItVisible: true,
                                           shouldPersistInSave: true,
                                           makeItSurvive: true );
    }

    /// <summary>
    /// Coroutine that lines the guards up beside the Pharaoh. It waits until three "Guard"
    /// characters exist, because guards[0], guards[1] and guards[2] are read right after without
    /// any count check.
    /// </summary>
    public IEnumerator MovingGuardsNearPharaoh()
    {
        yield return CharacterManager.WaitingCharacterExists(name: "Guard",
                                                             specificGroupName: "PharaohPalace",
                                                             requiredQuantity: 3);

        var guards = CharacterManager.FindCharacters(withTag: "Guard",
                                                     location: "PharaohPalace");

        var guard = guards[0];
        // The three offsets from "NearPharaoh" are left * 3, none and right * 3. That puts the
        // guards at world x -3, 0 and +3 around the anchor, with the middle one on the anchor
        // itself.
        MoveManager.Move (seconds: 0, 
                          character: guard,
                          moveToPosition: Vector3.left * 3,
                          searchLocalName: "NearPharaoh",
                          location: "PharaohPalace",
                          spaceMove: Space.World,
                          doNotStop: false,
                          blockCollission: false,
                          makeItSurvive: false,
                          normalSpeed: 2,
                          shouldPersistInSave: false );

        guard = guards[1];
        // No moveToPosition is given, so this guard goes to the "NearPharaoh" point with no
        // offset.
        MoveManager.Move (seconds: 0, 
                          character: guard,
                          searchLocalName: "NearPharaoh",
                          location: "PharaohPalace",
                          spaceMove: Space.World,
                          doNotStop: false,
                          blockCollission: false,
                          makeItSurvive: false,
                          normalSpeed: 2,
                          shouldPersistInSave: false );

        guard = guards[2];
        // Only this third move is yielded. The first two guards start walking without waiting and
        // move at the same time, so the coroutine goes on once the last guard has arrived.
        yield return MoveManager.Moving (seconds: 0, 
                                         character: guard,
                                         moveToPosition: Vector3.right * 3,
                                         searchLocalName: "NearPharaoh",
                                         location: "PharaohPalace",
                                         spaceMove: Space.World,
                                         doNotStop: false,
                                         blockCollission: false,
                                         makeItSurvive: false,
                                         normalSpeed: 2,
                                         shouldPersistInSave: false );

        // This runs only after the yielded move, so every guard is turned to face back once the
        // line is complete.
        MoveManager.Look (searchCharacterName: "Guard",
                          forward: Vector3.back,
                          doNotStop: false); 

        // Fast mode skips the 1.5 second pause so the sequence can be played through quickly. In
        // normal play the pause gives the player time to see the guards in place.
        if (!Singleton<PlaybackManager>.instance.fastMode)
            yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Sends every "Guard"-tagged character toward "ToPharaohHall" after a five second wait.
    /// </summary>
    public void MoveGuardsOutside()
    {
        MoveManager.MoveThem (nextScenarioWalkPosition: 0,
                              tag: "Guard",
                              waitingTime: 5,
                              next_searchInLocal: "ToPharaohHall",
                              next_location: "PharaohPalace",
                              actionWhenFinish: (n) => {
                                         // Finished guards are deactivated, not destroyed. They
                                         // drop out of the scene, but their GameObjects still
                                         // exist.
                                         n.gameObject.SetActive(false);});
    }
}
