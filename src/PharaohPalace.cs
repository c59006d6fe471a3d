/*
 * Sets up the Pharaoh's palace scenario chunk. It gives the chunk a two-language title, then
 * spawns the Pharaoh, guards, wizards and townspeople with their dialog, and places coins in the
 * halls and around the room. Two guard routines work on characters spawned here.
 * MovingGuardsNearPharaoh first waits until three "Guard" characters exist under "PharaohPalace",
 * then lines them up near the Pharaoh. MoveGuardsOutside walks every "Guard" to the hall exit and
 * deactivates each one as it arrives.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PharaohPalace : ScenarioChunk {
    /// <summary>
    /// A new DataLocalized is built on every read. The Portuguese text comes first and the English
    /// second, the same order the dialog arguments below use.
    /// </summary>
    public override DataLocalized GetTitle { get { return new DataLocalized ("Palácio do Faraó", "Pharaoh's Palace"); } }

    public
    override
    void GenerateCharacters()
    {
        // No offset is passed, so only the "Pharaoh" spot of this scenario fixes the placement.
        // The Pharaoh faces Vector3.back, which is (0, 0, -1).
        CharacterManager.Spawn(look: Vector3.back,
                               spot: "Pharaoh",
                               recipe: "Pharaoh",
                               spotScenario: "PharaohPalace" );

        // Each dialog line is given in Portuguese (bra) and then English (usa). The wizards'
        // two-line interaction keeps the same order, so every line must stay in pairs.
        CharacterManager.SpawnMultiple(total: 1,
                                       recipe: "Guard",
                                       chunkParent: "PharaohPalace", tag: "Guard",
                                       offset: Vector3.left,
                                       spotArray: "Guards",
                                       spotArrayScenario: "PharaohPalace",
                                       interaction1_bra: "Somos os guardas do Palácio", interaction1_usa: "We are guards of Pharaoh Palace",
                                       interaction2_bra: "Depois iremos coletar alguns impostos hehehe", interaction2_usa: "After this we will collect some taxes hehehe",
                                       interaction_bra: "Poucos tem a oportunidade de falar com Faraó", interaction_usa: "Few have the opportunity to talk with the Pharaoh" );

        // Unlike the guard spawn, this call gives no chunkParent or tag. The guard routines later
        // pick characters by the tag or nickname "Guard" under "PharaohPalace". The wizards add a
        // fourth pair, interaction_bra1 and interaction_usa1, after the three pairs the guards
        // use.
        CharacterManager.SpawnMultiple(total: 1,
                                       recipe: "Wizard",
                                       offset: Vector3.right,
                                       spotArray: "Wizards",
                                       spotArrayScenario: "PharaohPalace",
                                       interaction1_bra: "Somos feiticeiros do Faraó", interaction1_usa: "We are the wizards",
                                       interaction2_bra: "Você conhece os deuses egipícios?", interaction2_usa: "Do you know the Egypt's Gods?",
                                       interaction_bra: "Existe mais de 2 mil deuses no egito!", interaction_usa: "There over 2 thousand of them!",
                                       interaction_bra1: "O próprio faraó é uma divindade e a ponte entre nós e nossos Deuses.", 
                                       interaction_usa1: "The Pharaoh itself is a godness and the bridge from us to the Gods." );

        // The townspeople are anchored to "RightHall" or "LeftHall", and their offset vectors
        // are given together with that anchor. Example: Vector3.back * 12 + Vector3.right * 2 is
        // (2, 0, -12).
        CharacterManager.Spawn(offset: Vector3.forward * 5f,
                               look: Vector3.left, 
                               recipe: "EgyptianMan",
                               interaction1_bra: "Já aprendi 50 hieróglifos!", interaction1_usa: "I am learning almost 50 hieragraphs!",
                               interaction_sequence: new string[]{ "Então consiguirei ler e escrever, poucos tems esse previlégio!", "So I can learn to write and read, only few have this previlege!", 
                                                           "Existe milhares de hieróglifos para aprender, isso pode demorar um pocuo...", "There are thousand of hieragraphs to learn, it may take a while..." },
                               spotScenario: "PharaohPalace",
                               spot: "RightHall" );

        // The interaction_sequence array alternates Portuguese and English entries, so it must
        // always hold an even number of strings. Here four strings make two pairs.
        CharacterManager.Spawn(offset: Vector3.back * 12 + Vector3.right * 2,
                               look: Vector3.left, 
                               recipe: "EgyptianWoman",
                               interaction_sequence: new string[]{ "Mulheres tem muitos direitos iguais aos homens aqui", "Women have many equal rights to men in Egypt",
                                                           "Em outros lugares isso é bem diferente!", "In other places this is diferent!" },
                               spot: "RightHall",
                               spotScenario: "PharaohPalace" );

        // No offset is given, so this woman is placed on "LeftHall" itself, facing Vector3.right
        // (+x). Her sequence holds four strings, which is two Portuguese/English pairs.
        CharacterManager.Spawn(look: Vector3.right, 
                               recipe: "EgyptianWoman",
                               interaction1_bra: "Percebeu minha maquiagem hoje?", interaction1_usa: "Have you noticed my new make up today?",
                               interaction_sequence: new string[]{ "Todos no egito usam maquiagem incluindo homens!", "Everyone in egypt use make up including men!",
                                                           "Alguns acreditam que cura doenças, mas eu uso porque gosto mesmo!", "Some believe that it cures, but I only use because I like it!" },
                               spot: "LeftHall",
                               spotScenario: "PharaohPalace" );

        // The offset is Vector3.left * 4 + Vector3.back * 8, which is (-4, 0, -8) from "LeftHall".
        // The sequence holds six strings, so it makes three pairs.
        CharacterManager.Spawn(offset: Vector3.left * 4f + Vector3.back * 8,
                               look: Vector3.right,
                               recipe: "EgyptianMan",
                               interaction_sequence: new string[]{ "Que dia fresco!", "What a fresh day!", "Bom que jovens não precisam usar roupas no egito!", "Good that young dont need to use clothes in egypt!",
                                                           "O Egito costuma ser muito quente!", "Egypt use to be very hot!" },
                               spot: "LeftHall",
                               spotScenario: "PharaohPalace" );

        // The offset is (2, 0, -20) from "RightHall". Only the interaction2 pair is given, with no
        // interaction1, and the sequence holds a single pair.
        CharacterManager.Spawn(offset: Vector3.right * 2f + Vector3.back * 20,
                               look: Vector3.left, 
                               recipe: "EgyptianMan",
                               interaction2_bra: "Eu amo pão.", interaction2_usa: "I love bread.",
                               interaction_sequence: new string[]{ "Vai um pão?", "Served with some bread?" },
                               spotScenario: "PharaohPalace",
                               spot: "RightHall" );
    }
    
    public
    override
    void GenerateItems()
    {
        // The base chunk's items are generated first, and the palace-specific coins are added
        // after them.
        base.GenerateItems ();
        // This call and the next are the same except for the hall spot, so "RightHall" and
        // "LeftHall" get matching rows of five copper coins. Each call passes a start offset of
        // (0, 0, -4) and an offsetIndexed of (0, 0, -3).
        ItemManager.GenerateMultipleItems (total: 5,
                                           recipe: "CoinCopper",
                                           offset: Vector3.back * 4,
                                           spot: "RightHall",
                                           spotScenario: "PharaohPalace",
                                           offsetIndexed: Vector3.back * 3,
                                           unique: true );

        ItemManager.GenerateMultipleItems (total: 5,
                                           recipe: "CoinCopper",
                                           offset: Vector3.back * 4,
                                           spot: "LeftHall",
                                           spotScenario: "PharaohPalace",
                                           offsetIndexed: Vector3.back * 3,
                                           unique: true );

        // This call names its targets through a spots array and spotsChunk, not through spot and
        // spotScenario. The four corner spot names are passed together with total 0.
        ItemManager.GenerateMultipleItems (total: 0,
                                           recipe: "CoinGold",
                                           spots: new string[] {
                                               "CornerNorthWest",
                                               "CornerSouthWest",
                                               "CornerNorthEast",
                                               "CornerSouthEast",
                                           },
                                           spotsChunk: "PharaohPalace",
                                           unique: true );

        // Silver coins use the "Statue" spot with total 0 and unique set, without an offset.
        ItemManager.GenerateMultipleItems (total: 0,
                                           recipe: "CoinSilver",
                                           spot: "Statue",
                                           spotScenario: "PharaohPalace",
                                           unique: true );
    }

    /// <summary>
    /// The method yields, so it has to be driven as a coroutine. The first yield holds it until
    /// WaitingCharacterExists reports three characters nicknamed "Guard" under "PharaohPalace". The
    /// three indexed reads below rely on that count.
    /// </summary>
    public IEnumerator MovingGuardsNearPharaoh()
    {
        yield return CharacterManager.WaitingCharacterExists(allWithNickname: "Guard",
                                                             filterByChunkParent: "PharaohPalace",
                                                             countNickname: 3);

        // The lookup goes by the tag "Guard", while the wait above counted by nickname. Both are
        // filtered to the "PharaohPalace" chunk parent.
        var guards = CharacterManager.FindCharacters(withTag: "Guard",
                                                     filterByChunkParent: "PharaohPalace");

        var guard = guards[0];
        // Move is called without yielding, so this guard starts moving and the coroutine continues
        // at once. The three guards line up at "NearPharaoh" with world-space x offsets of -3, 0
        // and +3.
        MoveManager.Move (delay: 0, 
                          character: guard,
                          offset: Vector3.left * 3,
                          spot: "NearPharaoh",
                          spotScenario: "PharaohPalace",
                          dirSpace: Space.World );

        // The middle guard gets no offset and heads for the "NearPharaoh" spot itself.
        guard = guards[1];
        MoveManager.Move (delay: 0, 
                          character: guard,
                          spot: "NearPharaoh",
                          spotScenario: "PharaohPalace",
                          dirSpace: Space.World );

        guard = guards[2];
        // Only this third move is yielded through Moving. The coroutine therefore resumes when the
        // third guard's move finishes, not the first two.
        yield return MoveManager.Moving (delay: 0, 
                                         character: guard,
                                         offset: Vector3.right * 3,
                                         spot: "NearPharaoh",
                                         spotScenario: "PharaohPalace",
                                         dirSpace: Space.World );

        // Once that move is done, every "Guard" is turned to face Vector3.back, which is (0, 0,
        // -1).
        MoveManager.Look (nicknameThem: "Guard",
                          dir: Vector3.back); 

        // The 1.5 second pause is skipped in fast mode, so playback does not wait on it.
        if (!Singleton<PlaybackManager>.instance.fastMode)
            yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Sends every "Guard" character toward "ToPharaohHall" after a five second wait.
    /// </summary>
    public void MoveGuardsOutside()
    {
        // Characters are picked by nickname here, not by tag. The oncomplete callback receives
        // each moved character as n.
        MoveManager.MoveThem (nickname: "Guard",
                              delay: 5,
                              spot: "ToPharaohHall",
                              spotScenario: "PharaohPalace",
                              oncomplete: (n) => {
                                         // SetActive(false) hides the guard's GameObject and stops
                                         // its components from updating, but it does not destroy
                                         // it.
                                         n.gameObject.SetActive(false);});
    }
}
