/*
 * Spawns, tracks, animates and persists game items for the whole scene through one singleton
 * instance that the static methods reach via `instance`. World items are built from JSON recipes
 * under Resources/Items plus prefab graphics and are kept in `items` under string ids. Items held
 * by characters are CharacterItem prefabs from Prefabs/CharacterItems; they are looked up per
 * character, found by nickname through CharacterManager, and handed to that character's
 * itemController. The player's inventory is read from PlayerPrefs as JSON when the manager is
 * enabled and written back when it is disabled. Picked-up unique items are recorded as separate
 * PlayerPrefs keys so GenerateItem will not recreate them. Throw, recover and capture animations
 * run as coroutines started on the singleton, so the manager must be alive and active while they
 * play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ItemManager : Singleton<ItemManager>{

	/// <summary>
	/// Prefix for per-item PlayerPrefs keys: an item with id "Lamp_0" is recorded under
	/// "HasTakenItemLamp_0". Only the key's presence is tested, so the stored value does not
	/// matter.
	/// </summary>
	static string hasTakenItemPlayerPrefs = "HasTakenItem"; 

	/// <summary>
	/// One PlayerPrefs key holds the whole inventory as a JSON string, written by SaveInventory and
	/// read by LoadInventory.
	/// </summary>
	static string inventoryPlayerPrefs = "MyInventory"; 
	/// <summary>
	/// The initializer only lasts until OnEnable, because LoadInventory assigns a new object. Any
	/// outside reference to the earlier Inventory then stops seeing changes.
	/// </summary>
	public Inventory inventory = new Inventory();

	/// <summary>
	/// World items from GenerateItem, keyed by id. GetItemByName assumes ids of the form name + "_"
	/// + index, and GenerateItem refuses to register an id that is already present.
	/// </summary>
	DictHelper<Item> items = new DictHelper<Item>();
	/// <summary>
	/// Character item instances added by SpawnItem under their base name.
	/// </summary>
	DictHelper<CharacterItem> characterItems = new DictHelper<CharacterItem>();

	#region monobehaviour    //__________________________________________________________ Monobehaviour

	/// <summary>
	/// Each enable reloads the inventory from PlayerPrefs, and OnDisable writes it back. Inventory
	/// changes made while enabled are therefore persisted only if OnDisable runs.
	/// </summary>
	public override void OnEnable (){ 
		base.OnEnable ();
		LoadInventory();
	}

	/// <summary>
	/// Saving here is the only point in this class where inventory changes reach PlayerPrefs.
	/// </summary>
	public override void OnDisable () {
		base.OnDisable ();
		SaveInventory();
	}



	#endregion

	#region item functions    //__________________________________________________________ Item Functions

	/// <summary>
	/// Destroys the item from npc inventory 
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	public static void DestroyItem(string nickname = "", string item = ""){
		// GetItem returns null both when the character is missing and when it lacks the item. In
		// either case nothing is removed or destroyed, and only a log line results.
		var cItem = GetItem (nickname,item);
		if (cItem != null) {
			// The item is removed from the character's controller before its GameObject is
			// destroyed, so the controller is done with it before the object goes away.
			CharacterManager.FindCharacter (nickname).itemController.RemoveItem (item);
			MonoBehaviour.Destroy (cItem.gameObject);
		} 
		else
			Debug.Log ("failed to destroy item, not found="+item+" nickname="+nickname);
	}

	/// <summary>
	/// Spawns an item Instance but not do not add it to any npc
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="item">Item.</param>
	public static CharacterItem LoadItem(string item){
		// Resources.Load returns null for an unknown name, which is logged here and passed back to
		// the caller as null.
		CharacterItem it = GetCharacterItemPrefab (item);
		if (it == null) {
			Debug.Log("item not found not found="+item);
			return null;
		}
		// Instantiate gives the copy the prefab name plus "(Clone)". The suffix is stripped so the
		// instance name equals the item name, which HasItem compares against.
		var i = GameObject.Instantiate (it);
		i.name = i.name.Replace ("(Clone)",string.Empty);
		return i;
	}

	/// <summary>
	/// Gets the character item prefab.
	/// </summary>
	/// <returns>The character item prefab.</returns>
	/// <param name="item">Item.</param>
	public static CharacterItem GetCharacterItemPrefab(string item){
		// The item name is used directly as the file name: "Sword" resolves to
		// "Prefabs/CharacterItems/Sword".
		return Resources.Load<CharacterItem>("Prefabs/CharacterItems/"+item);
	}

	public static  CharacterItem SpawnItem(string item){

		// The new instance is registered in characterItems under the requested name. It is not
		// given to any character here.
		var i = LoadItem (item);
		instance.characterItems.AddByBaseId (item,i);
		return i;
	}
		
	/// <summary>
	/// If the npc already has item, destroy it and add otherwiseItem, otherwise add item
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	/// <param name="item">Item.</param>
	/// <param name="otherwiseItem">Otherwise item.</param>
	public static void AddItemOtherwise(string nickname = "",Character character = null, string item = "", string otherwiseItem = ""){

		// This acts as a swap. If the character already holds `item`, that item is destroyed and
		// `otherwiseItem` is added in its place; otherwise `item` itself is added. A nickname
		// routes the destroy through the static DestroyItem, while a bare character uses its own
		// controller.
		if (HasItem (item, nickname, character)) {
			if (nickname != string.Empty)
				DestroyItem (nickname, item);
			else
				character.itemController.DestroyItem (item);
			AddItem (nickname,character,otherwiseItem);
		} else
			AddItem (nickname,character,item);
	}

	/// <summary>
	/// Adds the item to npc
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	/// <param name="item">Item.</param>
	public static CharacterItem AddItem(string nickname = "",Character character = null, string item = ""){

		// A non-empty nickname always wins over the `character` argument.
		if (nickname != string.Empty) {
			character = CharacterManager.FindCharacter (nickname);
		}

		// The name is forwarded to the character's itemController, and whatever it returns is
		// passed back to the caller.
		return character.itemController.AddItem (item);
	}

	/// <summary>
	/// Adds the item inventory.
	/// </summary>
	/// <param name="item">Item.</param>
	public static void AddItemInventory(string item){
		
		// The change lives only in memory until SaveInventory runs on OnDisable.
		instance.inventory.AddItem (item);
	}

	/// <summary>
	/// Hides the item
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	public static void HideItem(string nickname = "",string item = ""){
		// Hiding only deactivates the GameObject. The item stays with its character, so GetItem
		// still finds it and ShowItemAt can bring it back.
		var cItem = GetItem (nickname,item);
		if (cItem == null) {
			Debug.Log ("HideItem failed item="+item+" npc="+nickname);
			return;
		}
		// A deactivated item keeps its place in the controller's list, so HasItem still reports
		// it.
		cItem.gameObject.SetActive (false);

	}

	/// <summary>
	/// Shows the item at specific position
	/// </summary>
	/// <param name="nickname">Nickname.<param>
	/// <param name="toNickname">ToNickname.</param>
	/// <param name="item">Item.</param>
	/// <param name="pos"> pos array</param>
	public static  CharacterItem ShowItemAt(string nickname = "", string item = "" ,Vector3 pos = new Vector3(),string toNickname = ""){

		// A target nickname replaces `pos` entirely with that character's position, so any `pos`
		// passed alongside it is ignored.
		if (toNickname != string.Empty) {
			pos = MoveManager.GetCharacterPos (toNickname);
		}
		var cItem = GetItem (nickname, item);

		if (cItem == null) {
			Debug.Log ("ShowItemAt failed item=" + item + " npc=" + nickname);
			return null;
		}
		// The item is reactivated first and then moved, ending at `pos` or at the target
		// character's position.
		cItem.gameObject.SetActive (true);
		cItem.transform.position = pos;
		return cItem;
	}

	#region interaction    //----------------------------------- Item Interaction

	/// <summary>
	/// Sends message to Item
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	/// <param name="method">Method.</param>
	/// <param name="hash">Hash.</param>
	public static void SendItem(string nickname = "",Character character = null, string item = "",string method = "",params object[] hash){
		// The extra params are wrapped into a CustomHash and delivered with the method name. The
		// item can be identified by nickname or by a Character reference, as in GetItem.
		var cItem = GetItem (nickname, item,character);
		cItem.Send (method, new CustomHash (hash));
	}

	/// <summary>
	/// Gets the npc item
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	/// <param name="character">Character.</param>
	public static CharacterItem GetItem(string nickname = "",string item = "",Character character = null){

		// A non-empty nickname replaces any passed Character. With an empty nickname and a null
		// character, the method logs and returns null.
		if (nickname != string.Empty)
			character = CharacterManager.FindCharacter (nickname);

		if (character == null) {
			Debug.Log ("Character not found nickname="+nickname+" item="+item);
			return null;
		}

		// The item lookup by name is delegated to the character's own itemController.
		return character.itemController.GetItem (item);
	}


	/// <summary>
	/// Gets the position of an item in the world
	/// </summary>
	/// <returns>The item position.</returns>
	/// <param name="item">Item.</param>
	/// <param name="indexId">Index identifier.</param>
	public static Vector3 GetItemPos(string item = "",int indexId = 0){
		// Looks up the id item + "_" + indexId, so ("Lamp", 2) reads "Lamp_2".
		var it = GetItemByName (item, indexId);
		if (it != null)
			return it.transform.position;

		// A missing item yields Vector3.zero, which callers cannot tell apart from an item
		// actually standing at the origin.
		return Vector3.zero;
	}

	/// <summary>
	/// Gets the position of npc item.
	/// </summary>
	/// <returns>The npc item position.</returns>
	/// <param name="item">Item.</param>
	/// <param name="nickname">Nickname.</param>
	public static Vector3 GetCharacterItemPos(string nickname = "",string item = ""){
		// Returns the world position of the item a character holds, with Vector3.zero when either
		// the character or the item is missing.
		var cItem = GetItem (nickname, item);

		if (cItem != null)
			return cItem.transform.position;

		// Falls back to the origin when the character or the item could not be found.
		return Vector3.zero;
		}

	/// <summary>
	/// Gets the rotation of npc item.
	/// </summary>
	/// <returns>The npc item position.</returns>
	/// <param name="item">Item.</param>
	/// <param name="nickname">Nickname.</param>
	public static Vector3 GetCharacterItemRot(string nickname = "",string item = ""){
		
		// Returns Euler angles in degrees, not a Quaternion, and Vector3.zero when the item is
		// missing.
		var cItem = GetItem (nickname, item);
		if (cItem != null)
			return cItem.transform.eulerAngles;
		return Vector3.zero;
	}

	/// <summary>
	/// Removes the item from npc inventory
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	public static CharacterItem RemoveItem(string nickname = "",string item = ""){
		// GetItem only confirms that the item exists. The character is then looked up again by
		// nickname, so this path depends on a non-empty nickname.
		var cItem = GetItem (nickname, item);
		if (cItem != null) {
			var character = CharacterManager.FindCharacter (nickname);
			// The controller's return value is handed back to the caller.
			return character.itemController.RemoveItem (item);
		
		} else {
			// A missing item is only logged, and the caller receives null.
			Debug.Log ("___ RemoveItem failed, not found="+item+" npc="+nickname);
			return null;
		}
	}

	/// <summary>
	/// Removal is delegated to the Inventory object and persisted only when SaveInventory runs.
	/// </summary>
	public static void RemoveItemInventory(string item){

		// The change stays in memory until SaveInventory runs on OnDisable.
		instance.inventory.RemoveItem (item);
	}

	#endregion

	#endregion

	#region item spawn    //__________________________________________________________ Item Spawning

	#region load json functions

	/// <summary>
	/// Gets all recipes filtered by Item Category
	/// </summary>
	/// <returns>The item recipes by category.</returns>
	/// <param name="category">Category.</param>
	public static List<ItemRecipe> GetItemRecipesByCategory(ItemCategory category){
		// Every call reloads and parses all recipe files, then removes those whose category string
		// does not convert to the requested enum value.
		var ir = GetAllItemRecipes ();
		ir.RemoveAll (r => r.GetCategory != category);
		return ir;
	}

	public static List<ItemRecipe> GetAllItemRecipes(){

		// Every TextAsset under Resources/Items is treated as one ItemRecipe JSON document.
		var items = Resources.LoadAll<TextAsset> ("Items");

		// The list capacity is set to the number of files, since each one yields at most one
		// recipe.
		var iRecipes = new List<ItemRecipe> (items.Length);

		// Each asset is parsed separately, so one unparsable file is skipped without affecting the
		// rest.
		foreach (var i in items) {
			var text = i.text;
			var r = JsonUtility.FromJson<ItemRecipe> (text);
			// A null parse result is logged with the raw text and left out of the list, so the
			// result can be shorter than the file count.
			if (r == null)
				Debug.Log ("failed to parse recipe=" + text);
			else
				iRecipes.Add (r);
		}
		// The list is built fresh on every call, so callers such as GetItemRecipesByCategory can
		// edit it freely.
		return iRecipes;
	}
		
	/// <summary>
	/// Gets the item recipe.
	/// </summary>
	/// <returns>The item recipe.</returns>
	/// <param name="name">Name.</param>
	public static ItemRecipe GetItemRecipe(string name){

		// The lookup key is the file name under Items, while GenerateAllItems passes each recipe's
		// `name` field. That field must therefore match its file name for generation to find the
		// recipe again.
		TextAsset resource = Resources.Load<TextAsset> ("Items/" + name);

		if (resource == null) {
			Debug.Log ("Failed to find item recipe="+name);
			return null;
		} 
		else {
			// The recipe's text is parsed anew on each call; nothing is cached.
			var recipe = JsonUtility.FromJson<ItemRecipe> (resource.text);
			return recipe;
		}
	}


	/// <summary>
	/// Gets the item prefab graphics.
	/// </summary>
	/// <returns>The item prefab graphics.</returns>
	/// <param name="name">Name.</param>
	public static GameObject GetItemPrefabGraphics(string name){
		// Returns the graphics prefab itself, not a copy, or null when no prefab of that name
		// exists.
		var graphics =Resources.Load<GameObject> ("Prefabs/Items/" + name);
		return graphics;
	}

	/// <summary>
	/// Generates the item graphics, adapting size and color
	/// </summary>
	/// <returns>The item graphics.</returns>
	/// <param name="itemRecipe">Item recipe.</param>
	public static GameObject GenerateItemGraphics(ItemRecipe itemRecipe){

		// The recipe's `graphics` field names the prefab. GenerateItem checks that it exists
		// before calling this method, because the Instantiate below performs no null check.
		var sourceGraphics = GetItemPrefabGraphics (itemRecipe.graphics);

		var graphics = GameObject.Instantiate(sourceGraphics);
		// The scale is always set to 3 on every axis, replacing whatever scale the prefab had.
		graphics.transform.localScale = Vector3.one * 3;

		// An empty `color` leaves the prefab's materials untouched.
		if (itemRecipe.color != string.Empty) {
			// Every MeshRenderer in the hierarchy is tinted, not just the root's.
			var mrs = graphics.GetComponentsInChildren<MeshRenderer> ();
			foreach (var item in mrs) {
				// Reading `.material` gives each renderer its own material instance, so tinting
				// this copy leaves other items made from the same prefab unchanged.
				item.material.color = ColorHelper.ParseColor (itemRecipe.color);
			}
		}
		return graphics;

	}

	/// <summary>
	/// Gets the scroll info.
	/// </summary>
	/// <returns>The scroll info.</returns>
	/// <param name="name">Name.</param>
	public static ScrollInfo GetScrollInfo(string name){

		// Looks in Resources/Scrolls, a folder separate from item recipes, using the same
		// name-as-file-name rule.
		TextAsset resource = Resources.Load<TextAsset> ("Scrolls/" + name);
		if (resource == null) {
			Debug.Log ("failed to find scroll info item="+name);
			return null;
		}
		var json = resource.text;
		var scrollInfo = JsonUtility.FromJson<ScrollInfo> (json);
		// A failed parse is logged, but the null result is still returned to the caller.
		if (scrollInfo == null)
			Debug.Log ("__GetScrollInfo Failed to Parse json ScrollInfo="+name);
		
		return scrollInfo;

	}

	#endregion

	/// <summary>
	/// Generates all items defined in resources
	/// </summary>
	public static void GenerateAllItems(){
		// The row is laid out from recipe `name` fields, in the order Resources returns the recipe
		// files.
		var recipes = GetAllItemRecipes ();

		List<string> itemNames = new List<string> ();
		foreach (var recipe in recipes) {
			itemNames.Add (recipe.name);
		}
		var names = itemNames.ToArray();

		// Each item is shifted 2 units right per index. For the third recipe (i = 2),
		// GenerateMultipleItems computes offset = (-18, 0, -3) + (4, 0, 0) = (-14, 0, -3), before
		// the random jitter of 4 to 8 units.
		var offsetIndex = Vector3.right * 2;
		// The two positional strings are a spot name and its scenario chunk, so the spot's
		// position replaces Vector3.zero as the base point for every item.
		GenerateMultipleItems (string.Empty,names,Vector3.zero, Vector3.back * 3f + Vector3.left * 18f,"FarPharaoh","PharaohPalace",chunkParent:"PharaohPalace",offsetIndexed:offsetIndex,randomOffsetRangeMax:8f,randomOffsetRangeMin:4f);
	}

	#region fixed use    //__________________________________________________________ Usage

	/// <summary>
	/// Generates multiple items very indexed manner, pass arrays or total.
	/// </summary>
	/// <returns>The multiple items.</returns>
	/// <param name="recipe">Recipe.</param>
	/// <param name="recipes">Recipes.</param>
	/// <param name="point">Point.</param>
	/// <param name="offset">Offset.</param>
	/// <param name="spot">Spot.</param>
	/// <param name="spotScenario">Spot scenario.</param>
	/// <param name="spots">Spots.</param>
	/// <param name="spotsChunk">Spots chunk.</param>
	/// <param name="spotArray">Spot array.</param>
	/// <param name="spotArrayScenario">Spot array scenario.</param>
	/// <param name="chunkParent">Chunk parent.</param>
	/// <param name="points">Points.</param>
	/// <param name="offsetIndexed">Offset indexed.</param>
	/// <param name="randomOffsetRangeMax">Random offset range max.</param>
	/// <param name="randomOffsetRangeMin">Random offset range minimum.</param>
	/// <param name="useInventory">If set to <c>true</c> use inventory.</param>
	/// <param name="unique">If set to <c>true</c> unique.</param>
	/// <param name="interactable">If set to <c>true</c> interactable.</param>
	/// <param name="total">Total.</param>
	public static void GenerateMultipleItems(string recipe = "",string[] recipes = null,
		Vector3 point = new Vector3(),Vector3 offset = new Vector3(),
		string spot = "",string spotScenario = "",string[] spots = null,string spotsChunk = "",
		string spotArray = "",string spotArrayScenario = "",
		string chunkParent = "",Vector3[] points = null, 
		Vector3 offsetIndexed = new Vector3(),float randomOffsetRangeMax = 0,float randomOffsetRangeMin = 0,
		bool useInventory = true,bool unique = true, bool interactable = true,int total = 0){

		// Named spots turn into an array of points, searched inside `spotsChunk` when one is given
		// and scene-wide otherwise.
		if (spots != null) {
			if (spotsChunk != string.Empty)
				points = ScenarioManager.GetSpotsPos (spotsChunk, spots);
			else
				points = ScenarioManager.FindSpotsPos (spots);
		}
		// A spot array needs both its name and its scenario. When given, it replaces any points
		// obtained from `spots`.
		if (spotArray != string.Empty && spotArrayScenario != string.Empty) {
			points = ScenarioManager.GetSpotsArrayPos (spotArrayScenario, spotArray);
		}


		// `total` is only a fallback. The points array length overrides it, and the recipes array
		// length overrides both.
		if (points != null)
			total = points.Length;

		// Because `recipes` sets the loop count, a `points` array given alongside it must hold at
		// least as many entries.
		if (recipes != null)
			total = recipes.Length;

		for (int i = 0; i < total; i++) {
			// Names are concatenated: recipe "Coin" with no array yields "Coin" on every pass,
			// while recipe "" with recipes {"Cup", "Key"} yields "Cup" and then "Key".
			var nRecipe = recipe + (recipes != null ? recipes [i] : string.Empty);
			// Each index adds its own entry from `points` to the base point, or nothing when no
			// points array is given.
			var nPoint = point + (points != null ? points [i] : new Vector3 ());
			// The offset grows with the index, so items sharing one base point still line up
			// instead of stacking.
			var nOffset = offset + (offsetIndexed * i);
			// The same spot, chunk, randomness and flags are passed to every item. If a spot is
			// set, GenerateItem replaces each computed point with that spot's position, and only
			// the offsets keep items apart.
			GenerateItem (nRecipe, nPoint, nOffset,randomOffsetRangeMax,randomOffsetRangeMin,spot, spotScenario,useInventory: useInventory,unique: unique,interactable: interactable,chunkParent: chunkParent);
		}
	}

	/// <summary>
	///  Generates new item
	/// </summary>
	/// <param name="recipe">resource name</param>
	/// <param name="point">Spawn pos</param>
	/// <param name="offset">Spawn offset</param>
	/// <param name="spot">place from scenario</param>
	/// <param name="chunk">chunk name</param>
	/// <param name="id">assigned id</param>
	/// <param name="useInventory">add to inventory on catch</param>
	/// <param name="unique">if the item is unique it will be removed from game on pick up</param>
	/// <param name="interactable">if you can interact with the item</param>
	/// <param name="parent">parent</param>
	/// <param name="chunkParent">parent chunk</param>
	public static Item GenerateItem(string recipe = "",Vector3 point = new Vector3(),Vector3 offset = new Vector3(),float randomOffsetRangeMax = 0,float randomOffsetRangeMin = 0
		,string spot = "", string chunk = "", string id = "",bool useInventory = true,bool unique = true, bool interactable = true,
		Transform parent = null,string chunkParent = ""){

		// A spot overrides `point` completely. The chunk only narrows where the spot is searched
		// for.
		if (spot != string.Empty) {
			if (chunk != string.Empty)
				point = ScenarioManager.GetSpotPos (chunk, spot);
			else
				point = ScenarioManager.FindSpotPos (spot);
		}

		// A chunk parent replaces the `parent` argument.
		if (chunkParent != string.Empty) {
			parent = ScenarioManager.GetChunk(chunk:chunkParent).transform;
		}

		// The offset and a random jitter from GetRandomPointInCircle, bounded by the min and max
		// radii, are added after any spot lookup, so they apply to spot positions too.
		point += offset;
		point += RandomUtils.GetRandomPointInCircle (range1:randomOffsetRangeMin,range2:randomOffsetRangeMax);

		// The recipe file is loaded by name from Resources/Items before any object is created.
		var iRecipe = GetItemRecipe (recipe);

		if (iRecipe == null) {
			Debug.Log ("GenerateItem failed recipe not found="+recipe);
			return null;}
				
		// Without an explicit id, the manager's DictHelper supplies one through GetAvaiableId,
		// based on the recipe name.
		if (id == string.Empty)
			id = instance.items.GetAvaiableId (recipe);
		
		// A unique item whose id was already recorded by TakeItem is never created again. Since
		// the record lives in PlayerPrefs, this holds across sessions.
		if (unique && HasTakenItem (id))
			return null;

		// An id that is already registered is skipped, so repeated generation calls with the same
		// explicit id do not create duplicates.
		if (instance.items.FindById (id) != null)
			return null;
		
		// The prefab is checked here because GenerateItemGraphics instantiates it without a null
		// check.
		var sourceGraphics = GetItemPrefabGraphics(iRecipe.graphics);
		if (sourceGraphics == null) {
			Debug.Log ("GenerateItem Item not found graphics="+iRecipe.graphics);
			return null;
		}

		// Returns a scaled, tinted copy of the prefab.
		var graphics = GenerateItemGraphics (iRecipe);
		if (graphics == null) {
			Debug.Log ("GenerateItem failed to to generate graphcis="+recipe);
			return null;}

		// GetOrAddComponent lets a prefab either carry its own Item or receive one here.
		var item = graphics.GetOrAddComponent<Item> ();

		item.useInventory = useInventory;
		// `registerTake` mirrors `unique`, which makes OnCaptureItem record the id in PlayerPrefs
		// on pickup.
		item.registerTake = unique;
		item.itemRecipe = iRecipe;
		// Rotation and collision are initialized once the recipe is assigned, before the item is
		// registered.
		item.InitRotation ();
		item.InitializeCollision();
		// The item is registered before positioning, so it can be found by id as soon as this
		// method returns.
		instance.items.AddById (id, item);

		RaycastHit hit;
		// A sphere of radius 1 is cast from the computed point up to 5 units down, against the
		// MoveArea layer only. A hit snaps the point to that surface; with no hit, the computed
		// point is used unchanged.
		if (Physics.SphereCast (point, 1, Vector3.down, out hit, 5, LayerMask.GetMask (new string[] { "MoveArea" }))) {
			point = hit.point;
		}

		// The final height is 1.5 units above the snapped or computed point. Example: ground hit
		// at y = 0 puts the item at y = 1.5.
		item.transform.position = point + Vector3.up * 1.5f;
		item.name = recipe;
		item.useInventory = useInventory;
		item.registerTake = unique;
		// Non-interactable items keep their collider disabled, so they are never captured through
		// it.
		item.GetMyCollider.enabled  =  interactable;

		// Parenting happens after placement. SetParent keeps world position by default, so the
		// item stays where it was placed.
		if(parent != null) item.transform.SetParent (parent);

		return item;
	}
		

	/// <summary>
	/// Gets the item id from ItemManager
	/// </summary>
	/// <returns>The identifier.</returns>
	/// <param name="item">Item.</param>
	public static string GetId(Item item){ return instance.items.FindId (item); }

	/// <summary>
	/// Gets the item by concatenates the name + "_" + index
	/// </summary>
	/// <returns>The item by name.</returns>
	/// <param name="item">Item.</param>
	/// <param name="index">Index.</param>
	public static Item GetItemByName(string item,int index = 0){ return instance.items.FindById (item + "_" + index); }

	/// <summary>
	/// Finds the nearest item by name.
	/// </summary>
	/// <returns>The nearest item by name.</returns>
	/// <param name="itemName">Item name.</param>
	/// <param name="nickname">Nickname.</param>
	public static Item FindNearestItemByName(string itemName = "",string nickname = ""){
		// The character's position is read before the empty-list check, so it is fetched even when
		// no items match.
		var items = GetItemsByName (itemName);
		var pos = MoveManager.GetCharacterPos (nickname);
		if (items.Count == 0) {
			Debug.Log ("FindNearestItemByName failed not itemns with name="+itemName);
			return null;
		}
		// The search starts with a distance of 10000 and the first item as the candidate. If every
		// item is farther than 10000 units away, items[0] is returned.
		float nDist = 10000;
		var nItem = items [0];

		// This is a linear scan. On equal distances, the earlier item in the list wins.
		foreach (var item in items) {
			var dist = Vector3.Distance (item.transform.position, pos);
			if (dist < nDist) {
				nDist = dist;
				nItem = item;
			}
		}
		return nItem;

	}

	/// <summary>
	/// Gets all items that contains the itemName, ex: itemName = TapeCassete and the components of it items list will
	/// TapeCassete_0, TapeCassete_1, TapeCassete2
	/// </summary>
	/// <returns>The items by name.</returns>
	/// <param name="itemName">Item name.</param>
	public static List<Item> GetItemsByName(string itemName){ return instance.items.FindAllByBaseId (itemName); }

	/// <summary>
	/// Gets the items key present in the dictionary
	/// </summary>
	/// <value>The items.</value>
	public static List<string> GetItems { get {
			// Returns the ids currently registered in the item dictionary, as DictHelper exposes
			// them.
			return instance.items.GetKeys;
		}
	}


	#endregion

	/// <summary>
	/// Checks if npc has item
	/// </summary>
	/// <returns><c>true</c>, if item was npc, <c>false</c> otherwise.</returns>
	/// <param name="item">Item.</param>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	public static bool HasItem(string item = "",string nickname="",Character character = null){

		// A non-empty nickname replaces the Character argument, as in GetItem.
		if (nickname != string.Empty) 
			character = CharacterManager.FindCharacter (nickname);
		
		if (character == null) {
			// A missing character yields false, the same answer as "does not hold the item".
			MonoBehaviour.print ("__ HasItem failed");
			return false;}

		// Items are matched by GameObject name, which works because LoadItem strips "(Clone)" from
		// instance names.
		return character.itemController.items.Exists(i => i.name == item);
	}

	/// <summary>
	/// Determines if has item in inventory
	/// </summary>
	/// <returns><c>true</c> if has item inventory the specified item; otherwise, <c>false</c>.</returns>
	/// <param name="item">Item.</param>
	public static bool HasItemInInventory(string item){

		// Any inventory entry counts, whatever its quantity.
		return instance.inventory.GetItem (item) != null;
	}

	/// <summary>
	/// checks if contains all items in parameter
	/// </summary>
	/// <returns><c>true</c>, if items in inventory was hased, <c>false</c> otherwise.</returns>
	/// <param name="items">Items.</param>
	public static bool HasItemsInInventory(string[] items){ 

		// Every listed item must be present, and the check stops at the first missing one. An
		// empty array returns true.
		for (int i = 0; i < items.Length; i++) {
			if (!HasItemInInventory (items [i]))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Gets the quantity of a item in inventory
	/// </summary>
	/// <returns>The inventory quantity.</returns>
	/// <param name="item">Item.</param>
	public static int GetInventoryQuantity(string item){ 

		// An absent item reports quantity 0 instead of null.
		var ii = instance.inventory.GetItem (item);

		if(ii == null)
			return 0;
		
		// Reports the quantity stored on the existing entry.
		return ii.quantity;
	}

	/// <summary>
	/// Raises the catch item event.
	/// </summary>
	/// <param name="item">Item.</param>
	public static void OnCaptureItem(Item item){

		// The inventory is keyed by the item's GameObject name, which GenerateItem sets to the
		// recipe name. All copies of one recipe therefore stack in a single entry, whatever their
		// ids.
		if (item.useInventory) {
			instance.inventory.AddItem (item.name);
			// The quantity is read after the add, so the event carries the new total.
			var quantity = instance.inventory.GetItem (item.name).quantity;
			// The icon is looked up as "Item_" + item name, so every inventory item needs a
			// matching icon entry.
			instance.RaiseEvent ("event","OnAddInventoryItem",
				"name",item.name,
				"title",item.itemRecipe.GetLocalizedTitle,
				"sprite",IconManager.GetIcon("Item_"+item.name).sprite,
				"quantity",quantity);
		}

		// Unique items write their id to PlayerPrefs immediately, while the inventory itself waits
		// for OnDisable.
		if (item.registerTake)
			TakeItem (item.Id);
	}


	/// <summary>
	/// Throw the specified npc, nearestTo, spawnItemName, projectile, item, characterItem, characterItemName, direction, anglesOffset, height, finalHeightOffset, distance, speed, time,
	///  scalingFromZero, deactivateAtEnd, oncomplete.
	/// </summary>
	/// <param name="npc">Npc.</param>
	/// <param name="throwAnim">If set to <c>true</c> throw animation.</param>
	/// <param name="character">Character.</param>
	/// <param name="nearestTo">Nearest to.</param>
	/// <param name="spawnItemName">Spawn item name.</param>
	/// <param name="projectile">Projectile.</param>
	/// <param name="item">Item.</param>
	/// <param name="characterItem">Character item.</param>
	/// <param name="characterItemName">Character item name.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="anglesOffset">Angles offset.</param>
	/// <param name="height">Height.</param>
	/// <param name="finalHeightOffset">Final height offset.</param>
	/// <param name="distance">Distance.</param>
	/// <param name="time">Time.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="scalingFromZero">If set to <c>true</c> scaling from zero.</param>
	/// <param name="deactivateAtEnd">If set to <c>true</c> deactivate at end.</param>
	/// <param name="oncomplete">Oncomplete.</param>
	public static void Throw(string npc = "",bool throwAnim = true,Character character = null, string nearestTo = "",
		string spawnItemName = "",Transform projectile = null,
		Item item = null,CharacterItem characterItem = null,string characterItemName = "",
		Vector3 direction = new Vector3(),
		float anglesOffset = 0,
		float height = 2,float finalHeightOffset = -1,float distance = 3,float time = 1, float speed = -1,
		bool scalingFromZero = false,bool deactivateAtEnd = false,Action oncomplete = null){
		// Starts the Throwing coroutine on the singleton, so the throw stops if the manager is
		// disabled. Callers that need to wait should yield on Throwing directly.
		instance.StartCoroutine (Throwing (npc, throwAnim, character, nearestTo, spawnItemName, projectile, item, characterItem,characterItemName, direction,anglesOffset, height, finalHeightOffset, distance,time,speed,scalingFromZero, deactivateAtEnd, oncomplete));
	}

	/// <summary>
	/// Throwing the specified npc, nearestTo, spawnItemName, projectile, item, characterItem, characterItemName, direction, anglesOffset, height, finalHeightOffset, distance, speed, time,
	///  scalingFromZero, deactivateAtEnd, oncomplete.
	/// </summary>
	/// <param name="nickname">Npc.</param>
	/// <param name="throwAnim">If set to <c>true</c> throw animation.</param>
	/// <param name="character">Character.</param>
	/// <param name="nearestTo">Nearest to.</param>
	/// <param name="spawnItemName">Spawn item name.</param>
	/// <param name="projectile">Projectile.</param>
	/// <param name="item">Item.</param>
	/// <param name="characterItem">Character item.</param>
	/// <param name="characterItemName">Character item name.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="anglesOffset">Angles offset.</param>
	/// <param name="height">Height.</param>
	/// <param name="finalHeightOffset">Final height offset.</param>
	/// <param name="distance">Distance.</param>
	/// <param name="time">Time.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="scalingFromZero">If set to <c>true</c> scaling from zero.</param>
	/// <param name="deactivateAtEnd">If set to <c>true</c> deactivate at end.</param>
	/// <param name="oncomplete">Oncomplete.</param>
	public static IEnumerator Throwing(string nickname = "",bool throwAnim = true,Character character = null, string nearestTo = "",
		string spawnItemName = "",Transform projectile = null,
		Item item = null,CharacterItem characterItem = null,string characterItemName = "",
		Vector3 direction = new Vector3(),
		float anglesOffset = 0,
		float height = 2,float finalHeightOffset = -1,float distance = 3,float time = 1, float speed = -1,
		bool scalingFromZero = false,bool deactivateAtEnd = false,Action oncomplete = null){
		
		// The character comes from `nickname`, and `nearestTo` then overrides it with the
		// character found by GetNearestCharacter for that nickname.
		if (nickname != string.Empty) {
			character = CharacterManager.FindCharacter (nickname);
		}


		if (nearestTo != string.Empty) {
			character = CharacterManager.GetNearestCharacter (nickname:nearestTo);
		}

		// A spawned projectile appears 2 units above the character and is not unique, so earlier
		// pickups never block it.
		if (spawnItemName != string.Empty) {
			var pos = character.transform.position + Vector3.up * 2;
			item = GenerateItem (	recipe: spawnItemName,
				point:pos,
				unique:false);
		}

		// The item's collider stays off during flight so it cannot be captured mid-air, and it is
		// re-enabled after landing.
		if (item != null) {
			item.GetMyCollider.enabled = false;
			projectile = item.transform;
		}

		// A character item named here takes precedence over a world item, because its transform is
		// assigned to `projectile` last.
		if (characterItemName != string.Empty) {
			characterItem = GetItem (nickname, characterItemName,character);
		}

		if (characterItem != null) {
			projectile = characterItem.transform;
		}

		// The animator speed is doubled here and halved after the flight, under the same
		// `throwAnim` flag, so the two changes balance.
		if (throwAnim) {
			character.animator.speed *= 2;
			character.animator.SetTrigger ("Throw");
		}

		// A zero direction means "throw the way the character is facing".
		if (direction == new Vector3()) {
			direction = character.transform.forward;
		}
			
		direction.RotatedBy (anglesOffset);

		// With the skip flag set, time 0 is passed to the scale tween and the parabola.
		if (PlaybackManager.instance.skipThrowingItem) {
			time = 0;
		}

		// The projectile grows from a scale of 0.001 back to its current scale. A speed of -1
		// marks "no speed", and time 0 also forces the time setting.
		if (scalingFromZero) {
			var props = iTween.Hash ("scale", Vector3.one * 0.001f);

			if (speed == -1 || time == 0)
				props.Add ("time", time);
			else
				props.Add ("speed", speed);

			iTween.ScaleFrom (projectile.gameObject, props);
		}

		if (projectile == null) {
			Debug.Log ("__failed to throw");
			yield break;
		}

		// The projectile is detached from any parent, such as a hand bone, so its flight happens
		// in world space.
		projectile.transform.parent = null;

		// The coroutine waits for the whole parabola before running the clean-up steps below.
		yield return AnimUtils.AnimatingParabola (projectile.transform,height, distance, direction, speed, time,0,finalHeightOffset);

		if (throwAnim) {
			character.animator.speed /= 2;
		}

		// The collider comes back only for world items; character items were never switched off.
		if(item != null)
			item.GetMyCollider.enabled = true;
		if(deactivateAtEnd)
			projectile.gameObject.SetActive (false);
		// `oncomplete` runs last, after deactivation.
		if(oncomplete != null)
			oncomplete ();
	}

	/// <summary>
	/// Recovering the specified npc, character, item, itemName, characterItem, characterItemName, projectile, originalPos, originalRot, time, deactivateAtEnd and addItemAtEnd.
	/// </summary>
	/// <param name="nickname">Npc.</param>
	/// <param name="character">Character.</param>
	/// <param name="item">Item.</param>
	/// <param name="itemName">Item name.</param>
	/// <param name="characterItem">Character item.</param>
	/// <param name="characterItemName">Character item name.</param>
	/// <param name="projectile">Projectile.</param>
	/// <param name="originalPos">Original position.</param>
	/// <param name="originalRot">Original rot.</param>
	/// <param name="time">Time.</param>
	/// <param name="deactivateAtEnd">If set to <c>true</c> deactivate at end.</param>
	/// <param name="addItemAtEnd">If set to <c>true</c> add item at end.</param>
	public static IEnumerator Recovering(string nickname = "", Character character = null,
		Item item = null, string itemName = "",
		CharacterItem characterItem = null,string characterItemName = "",
		Transform projectile = null, Vector3 originalPos = new Vector3(), Vector3 originalRot = new Vector3(), 
		float time = 1, bool deactivateAtEnd = false, bool addItemAtEnd = false){
		
		// Targets are resolved as in Throwing, except there is no `nearestTo`, and a character
		// item still overrides a world item.
		if (nickname != string.Empty) {
			character = CharacterManager.FindCharacter (nickname);
		}

		if (item != null) {
			item.GetMyCollider.enabled = false;
			projectile = item.transform;
		}

		if (characterItemName != string.Empty) {
			characterItem = GetItem (nickname, characterItemName, character);
		}

		if (characterItem != null) {
			projectile = characterItem.transform;
		}
		// A zero position means "return to the character". The character's position is sampled
		// once, so a moving character is not followed.
		if (originalPos == new Vector3 ()) {
			originalPos = character.transform.position;
		}

		// Fast mode makes the return instant by giving both tweens a time of 0.
		if (PlaybackManager.instance.fastMode)
			time = 0;

		if (projectile == null) {
			Debug.Log ("Projectile not found item="+characterItemName);
			yield break;
		}
		// The move is linear over `time`. The rotation tween below runs alongside it only when a
		// non-zero rotation is given.
		iTween.MoveTo (projectile.gameObject, iTween.Hash (
			"position", originalPos, "time", time, "easetype", iTween.EaseType.linear));

		if (originalRot != new Vector3 ()) {
			iTween.RotateTo (projectile.gameObject, iTween.Hash ("rotation",originalRot,"time",time,"easetype",iTween.EaseType.linear));
		}
		// The coroutine waits for the tweens on the projectile to finish before clean-up.
		yield return iTweenUtils.WaitingItween (projectile);
			
		if(item != null)
			item.GetMyCollider.enabled = true;
		if(deactivateAtEnd)
			projectile.gameObject.SetActive (false);
		// Re-adding uses `characterItem`, so `addItemAtEnd` only makes sense when a character item
		// was given by reference or by name.
		if(addItemAtEnd)
			character.itemController.AddItem (characterItem);
	}

	/// <summary>
	/// Captures the item animation, item name, index, object, npc, character, time, spawn particles, destroy at end and deactivate at end.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="itemIndex">Item index.</param>
	/// <param name="item">Item.</param>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	/// <param name="time">Time.</param>
	/// <param name="spawnParticles">If set to <c>true</c> spawn particles.</param>
	/// <param name="destroyAtEnd">If set to <c>true</c> destroy at end.</param>
	/// <param name="deactivateAtEnd">If set to <c>true</c> deactivate at end animation.</param>
	public static void CaptureAnimation(string itemName = "",int itemIndex = -1, Item item = null,
		string nickname = "",Character character = null,float time = 0.5f, 
		bool spawnParticles = true,
		bool destroyAtEnd = true, bool deactivateAtEnd = false){
		
		// Starts the capture on the singleton, so the animation runs only while the manager is
		// active.
		instance.StartCoroutine (CapturingAnimation (itemName, itemIndex, item, nickname, character, time, spawnParticles, destroyAtEnd,deactivateAtEnd));

	}

	/// <summary>
	/// Capturing animation, item name, index, object, npc, character, time, spawn particles, destroy at end and deactivate at end.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="itemIndex">Item index.</param>
	/// <param name="item">Item.</param>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	/// <param name="time">Time.</param>
	/// <param name="spawnParticles">If set to <c>true</c> spawn particles.</param>
	/// <param name="destroyAtEnd">If set to <c>true</c> destroy at end.</param>
	/// <param name="deactivateAtEnd">If set to <c>true</c> deactivate at end animation.</param>
	public static IEnumerator CapturingAnimation(string itemName = "",int itemIndex = -1, Item item = null,
		string nickname = "",Character character = null,float time = 0.5f, 
		bool spawnParticles = true, 
		bool destroyAtEnd = true,bool deactivateAtEnd = false){

		// The nearest match is chosen first. A non-negative index then overrides it with the exact
		// id itemName_index.
		if (itemName != string.Empty && nickname != string.Empty) {
			item = FindNearestItemByName (itemName, nickname);
		}
		if (itemName != string.Empty && itemIndex >= 0) {
			item = GetItemByName (itemName, itemIndex);
		}
		if (nickname != string.Empty) {
			character = CharacterManager.FindCharacter (nickname);
		}

		if (PlaybackManager.instance.fastMode)
			time = 0;

		// The item flies toward a point 1.5 units above the character, the same height at which
		// the particles spawn.
		var offset = Vector3.up * 1.5f;

		// The particle effect is destroyed after `time`, so it lasts as long as the pull.
		if (spawnParticles)
			EffectManager.SpawnEffect (
				"Particles",
				point:character.transform.position,
				offset:offset,
				destroyTime: time
			);

		// The collider is disabled at once so the item cannot be captured a second time during the
		// animation. The item must also carry a RotateBehaviour, whose Y spin is multiplied by 4.
		item.GetMyCollider.enabled = false;
		item.GetComponent<RotateBehaviour> ().RotationAmount.y *= 4;
		// ScaleAdd subtracts a third of the current scale over `time`, ending at two thirds of the
		// starting size.
		iTween.ScaleAdd (item.gameObject, -item.transform.localScale / 3, time);
		float current = 0;
		// Each frame moves the item a fraction of the remaining gap toward the target. At 60 fps
		// the factor is about 0.117, so the item closes in smoothly without an exact arrival. With
		// time 0, one frame runs before the loop exits.
		while (true) {
			current += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
			item.transform.position = Vector3.Lerp (item.transform.position, character.transform.position + offset, Time.deltaTime * 7);
			if (current >= time)
				break;
		}
		// The coroutine waits for the shrink tween before deactivating or destroying the item.
		yield return iTweenUtils.WaitingItween (item.gameObject);

		if(deactivateAtEnd)
			item.gameObject.SetActive (false);
		if(destroyAtEnd)
			MonoBehaviour.Destroy (item.gameObject);
	}

	/// <summary>
	/// adds a item to npc by ennable all items as childs it makes the item graph appear.
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="character">Character.</param>
	/// <param name="prop">Prop.</param>
	/// <param name="chunk">Chunk.</param>
	public static CharacterItem TakePropByHand(string nickname = "",Character character = null,string prop = "",string chunk = ""){

		// A nickname replaces the Character argument.
		if (nickname != string.Empty)
			character = CharacterManager.FindCharacter (nickname);
		
		// The scene prop itself becomes the held item; no copy is made.
		var gObject = ScenarioManager.GetProp (chunk, prop);
		var item =  gObject.AddComponent<CharacterItem> ();
		// The parent bone is set before the controller receives the item.
		item.parentBone = HumanBodyBones.LeftHand;
		character.itemController.AddItem (item);
		return item;
	}

	#region item interaction    //__________________________________________________________ Item Interaction

	/// <summary>
	/// Presence of the prefixed key is the whole test. The value written by TakeItem is never read.
	/// </summary>
	public static bool HasTakenItem(string id){
		return PlayerPrefs.HasKey (hasTakenItemPlayerPrefs + id);
	}


	/// <summary>
	/// PlayerPrefs is updated in memory here and reaches disk when Unity saves PlayerPrefs.
	/// </summary>
	static void TakeItem(string id){
		PlayerPrefs.SetInt (hasTakenItemPlayerPrefs + id,1);
	}
	#endregion


	/// <summary>
	/// The raw stored string is logged before parsing.
	/// </summary>
	void LoadInventory(){

		Debug.Log ("Loading Inventory="+PlayerPrefs.GetString (inventoryPlayerPrefs)); 

		inventory = JsonUtility.FromJson<Inventory> (PlayerPrefs.GetString (inventoryPlayerPrefs));
		// A null parse result falls back to an empty Inventory, so `inventory` is never left null.
		if (inventory == null) {
			inventory = new Inventory();
		}
	}

	void SaveInventory(){
		// The pretty-printed JSON is used only for the log; the stored string is compact.
		Debug.Log ("Saving Inventory="+JsonUtility.ToJson(inventory,true));
		PlayerPrefs.SetString (inventoryPlayerPrefs, JsonUtility.ToJson (inventory));
	}


	/// <summary>
	/// Breaks the item splitting triangles.
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="item">Item.</param>
	public static void BreakItem(string nickname, string item){
		// The nickname must name a character holding the item; otherwise the method logs and
		// returns without change.
		var npcItem = ItemManager.GetItem (nickname, item);
		if (npcItem == null) {
			Debug.Log ("BreakItem failed not found="+item+" from npc="+nickname);
			return;
		}

		// Every MeshRenderer in the item's hierarchy gets its own TriangleExplosion.
		var objs = npcItem.GetComponentsInChildren<MeshRenderer> ();
		foreach (var item2 in objs) {
			var routine = item2.gameObject.AddComponent<TriangleExplosion> ().SplittingMesh ();
			// The coroutines run on the manager, not on the item, so they stop if the manager is
			// disabled.
			instance.StartCoroutine (routine);
		}
	}
#endregion
}

#region Item json data    //__________________________________________________________ Items Json data

/// <summary>
/// Plain data filled by JsonUtility, which matches JSON keys to these public field names. The
/// `_bra` and `_usa` pairs hold two language versions, selected through LocalizationManager.Get.
/// </summary>
[Serializable]
public class ItemRecipe
{
	/// <summary>
	/// Converts the stored category string on every access, so the JSON text must match an
	/// ItemCategory value.
	/// </summary>
	public ItemCategory GetCategory { get { return category.ToEnum<ItemCategory> (); }}
	public string name;
	public string title_usa;
	public string title_bra;
	public string about_usa;
	public string about_bra;
	public string graphics;
	public string category = "Relic";
	public string color = string.Empty;
	/// <summary>
	/// An integer speed setting read from the recipe JSON.
	/// </summary>
	public int inspector_rotation_speed = 100;

	/// <summary>
	/// The Portuguese/English choice is left to LocalizationManager.Get, which receives both
	/// strings.
	/// </summary>
	public string 	GetLocalizedTitle {get {return LocalizationManager.Get (title_bra,title_usa);}}
	public string 	GetLocalizedDescription {get {return LocalizationManager.Get (about_bra,about_usa);}}

}
/// <summary>
/// Root object of a scroll JSON file, as parsed by GetScrollInfo.
/// </summary>
[Serializable]
public class ScrollInfo
{
	public List<Paragraph> paragraphs;
}
/// <summary>
/// One paragraph, stored once per language as a list of lines.
/// </summary>
[Serializable]
public class Paragraph
{
	public List<string> lines_bra;
	public List<string> lines_usa;
	/// <summary>
	/// The selected lines are joined with no separator: ["Hello ", "world"] gives "Hello world".
	/// Spaces or line breaks must therefore be included in the lines themselves.
	/// </summary>
	public string GetLocalizedText { get{
			var t = string.Empty;
			// LocalizationManager.Get picks which of the two lists is joined.
			var list = LocalizationManager.Get<List<string>> (lines_bra, lines_usa);
			foreach (var line in list) {
				t += line;
			}
			return t;
		}
	}
}

#endregion
