using UnityEngine;

/// <summary>
/// A scenario chunk for the shore after the Red Sea crossing. Every character it creates uses spot
/// scenario "RedSeaEgypt" and chunk parent "RedSeaEgypt", so these strings must change together
/// if the stage is renamed.
/// </summary>
public class RedSeaEgypt : ScenarioChunk
{
    /// <summary>
    /// Spawns the two background herds first, then eight speaking villagers. Four villagers stand
    /// at spot "Middle" at explicit offsets: (8,0,-8), (12,0,-8), (-6,0,7) and (-8,0,6). The
    /// other four are each put on their own spot, "Tent0" to "Tent3", all at offset (0,0,0), so
    /// only the spot string tells them apart. A new tent villager needs a spot not already taken,
    /// or it lands on top of an existing one. Every villager carries both Portuguese and English
    /// lines: the bra fields hold Portuguese, and the usa fields hold the matching English. Keep
    /// those pairs aligned when editing text.
    /// </summary>
    public override void GenerateCharacters()
    {

        // The z component of the scale stays 1 so the flat sprite is not collapsed in depth.
        CharacterManager.SpawnMultiple("sparse background", "Donkey", null, tag: "unspecified",
        spot: "Middle", spotScenario: "RedSeaEgypt",
        scale: new Vector3(10.0f, 8f, 1.0f),
        chunkParent: "RedSeaEgypt", nickname: "player", interaction_bra: "");

        // The 6 x 4 scale sets the sheep a little smaller than the 10 x 8 donkeys.
        CharacterManager.SpawnMultiple("sparse background", "Sheep", null, tag: "unspecified",
        spot: "Middle", spotScenario: "RedSeaEgypt",
        scale: new Vector3(6.0f, 4f, 1.0f),
        chunkParent: "RedSeaEgypt", nickname: "Player full name",
        interaction_bra: "Presso?");

        /************PERSON 1************/
        CharacterManager.Spawn(null, tag: "recognized", recipe: "HebrewWomanBrown",
        spot:"Middle", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(8f,0f,-8f),
        scale:new Vector2(0f,0f),
        chunkParent:"RedSeaEgypt",
        nickname:"FerulasBff",
        interaction_bra:"Sim, estamos após o Mar Vermelho.", 
        interaction_usa:"Yes, we are after the Red Sea.", 
        interaction1_bra: "O nome mar vermelho vem possívelmente da cor vermelho nas areia que há perto dele.", 
        interaction1_usa: "The name Red Sea is due probably the red color of the sand near it.",
        rotation:45f);

         /************PERSON 2************/
        CharacterManager.Spawn(null, tag: "recognized", recipe: "HebrewWomanBlack",  
        spot:"Middle", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(12f,0f,-8f),
        scale:new Vector2(0f,0f),
        chunkParent:"RedSeaEgypt",
        nickname:"FerulasBff",
        interaction_bra:"Siiim, lá em baixo fica o Mar Vermelho.", 
        interaction_usa:"Yeasss, down there is the Red Sea!", 
        interaction1_bra: "Outros lugares do Mar Vermelho também tem partes avermelhadas para a terra.", 
        interaction1_usa: "Another parts of the Red Sea has ground reddish parts too...",
        rotation:45f);

                /************PERSON 3************/
        CharacterManager.Spawn(null, tag: "recognized", recipe: "HebrewWomanBlue",  
        spot:"Middle", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(-8f,0f,6f),
        scale:new Vector2(0f,0f),
        chunkParent:"RedSeaEgypt",
        nickname:"FerulasBff",
        interaction_bra:"O nome Mar Vermelho vem possívelmente de manchas vermelhas em algumas partes", 
        interaction_usa:"The name Red Sea is due probably the red parts near the ground.", 
        interaction1_bra: "Causada por minerais da montanha, ainda precisamos investigar mais!", 
        interaction1_usa: "Minerals probably... we need to investigate more!",
        rotation:270f);
	 
	 
	 /************PERSON 4************/
        CharacterManager.Spawn(null, tag: "recognized", recipe: "HebrewWomanGreen",  
        spot:"Middle", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(-6f,0f,7f),
        scale:new Vector2(0f,0f),
        chunkParent:"RedSeaEgypt",
        nickname:"Pô",
        interaction_bra:"Estamos tão perto da outra margem!", 
        interaction_usa:"We are soo near the other margin!", 
        interaction1_bra: "Outras partes do Mar Vermelho tem kilometros de largura!",
        interaction1_usa: "Other parts of the Red Sea has kilometers of width!",
        rotation:270f);

/*************Person 8************/
	 CharacterManager.Spawn(
	null,//guid
	tag: "recognized", 
	recipe: "HebrewManRed",  
        spot:"Tent0", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(0f,0f,0f),
	interaction_bra:"Alguns dias caminhando e temos bastante comida e água limpa",
	interaction_usa:"Some days walking and we have enough food and water!", 
        interaction1_bra: "Plano para persistimos semanas no Deserto de Sim.",
        interaction1_usa: "The plan is to persist days through the Sim Desert.",
	 scale: new Vector2(0,0),
        chunkParent:"RedSeaEgypt",
	 rotation:60f);
	

	 /*******Person 9********/
	 CharacterManager.Spawn(
	null,//guid
	tag: "recognized", 
	recipe: "HebrewManBrown",  
        spot:"Tent1", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(0f,0f,0f),
	interaction_bra:"Temos que atravessar o Deserto De Sim que está ao outro lado do Mar Vermelho!",
	interaction_usa:"We have to cross the Red Sea to reach the other side, the Desert Of Sim", 
        interaction1_bra: "Mal posso esperar chegar a terra prometida Após o Deserto de Sim",
        interaction1_usa: "I can't wair to get near the promised land after the Sim Desert!",
	 scale: new Vector2(0,0),
        chunkParent:"RedSeaEgypt",
	 rotation:60f);

	  /*******Person 11********/
	   CharacterManager.Spawn(
	null,//guid
	tag: "recognized", 
	recipe: "HebrewWomanBrown",  
        spot:"Tent2", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(0f,0f,0f),
	interaction_bra:"Estamos a beira do Mar Vermelho",
	interaction_usa:"We are at Red Sea! Nice!", 
        interaction1_bra: "Mas ele é Azul!! Por quê!",
        interaction1_usa: "But it is blue!! Why!",
	 scale: new Vector2(0,0),
        chunkParent:"RedSeaEgypt",
	 rotation:60f);

		 /*******Person 12********/
	   CharacterManager.Spawn(
	null,//guid
	tag: "recognized", 
	recipe: "HebrewWomanWhite",  
        spot:"Tent3", spotScenario:"RedSeaEgypt", 
        offset:new Vector3(0f,0f,0f),
	interaction_bra:"Foram várias gerações de nós hebreus traballhando para o Egito...",
	interaction_usa:"Many generations of us hebrews worked for Egypt...", 
	interaction1_bra: "Mais de 400 anos! Não mais!",
	interaction1_usa: "More than 400 years! No more!",
	 scale: new Vector2(0,0),
        chunkParent:"RedSeaEgypt",
	 rotation:60f);
    }
}
