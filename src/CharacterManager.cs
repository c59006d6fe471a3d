/*
 * Keeps a registry of the scene's characters and offers static calls to create, find, customize,
 * animate and destroy them. Spawn and SpawnMultiple build a CharacterRecipe from their arguments
 * or from a JSON text asset under Resources. They instantiate the prefab through LoadCharacter,
 * pass key/value object arrays to the character's dialog and movement setup, and register it
 * through AddCharacter. Customize, SetActiveCharacter, SetDeath and the gesture calls pick their
 * targets through FindCharacter, FindCharacters or GetNearestCharacter, and later selector
 * arguments replace earlier ones. Named actions run as coroutines on the singleton, and stage
 * events clear characters and toggle the flag that gates spawning of characters with a chunk
 * parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 *  story/manager
 * 
 * 
 * 
 * 
 * 
 */

public class CharacterManager : Singleton<CharacterManager> {
    /// <summary>
    /// Registry of live characters, keyed by nickname as a base id. The lookups below use it both
    /// by exact id and by base id, so several characters can share one nickname.
    /// </summary>
    DictHelper<Character> characters = new DictHelper<Character>();
    /// <summary>
    /// While false, Spawn returns null for any request with a non-empty chunkParent.
    /// DestroyAllScenarioCharacters clears it by default, and the OnFinishedStage event sets it
    /// back to true.
    /// </summary>
    public bool allowSpawnCharactersFromScenario = true;
    /// <summary>
    /// Actioning searches these instances by class name, so each action type should appear once.
    /// Find returns the first match.
    /// </summary>
    [ContextMenuItem("LoadAllCharacterAction", "LoadAllCharacterAction")]
    public List<CharacterAction> actions = new List<CharacterAction>();

    /// <summary>
    /// Registers under the character's nickname as base id and returns the dictionary's result. The
    /// GameObject is renamed to the character's id after registration, which replaces the prefab
    /// name that LoadCharacter gave it.
    /// </summary>
    public static bool AddCharacter(Character character) {

        bool added = Singleton<CharacterManager>.instance.characters.AddByBaseId(character.nickname, character);
        character.name = character.id;

        return added;
    }

    /// <summary>
    /// Builds a character without a prefab or recipe file: an empty GameObject with a Character
    /// component, parented under the manager. Only the two names are filled in. The spot, chunk and
    /// vector arguments go straight to movement setup as key/value pairs, and the character is
    /// registered last.
    /// </summary>
    public static Character CreateCharacter(string nicknameUsa = "", string nicknameBra = "", string spot = "", string spotScenario = "", string chunkPos ="", Vector3 position = default(Vector3), Vector3 offset = default(Vector3), Vector3 look = default(Vector3)) {

        Character newCharacter = new GameObject(nicknameUsa).AddComponent<Character>();

        newCharacter.transform.SetParent(CharacterManager.instance.transform);

        CharacterRecipe recipe = new CharacterRecipe();
        recipe.name_usa = nicknameUsa;
        recipe.name_bra = nicknameBra;

        newCharacter.Setup(recipe);

        // The array alternates key and value, so each key must be directly followed by its value
        // for the receiving setup to pair them.
        newCharacter.movement.Setup( new object[] { "position", position, "look", look, "spot", spot, "spotScenario", spotScenario, "offset", offset, "chunkPos", chunkPos });

        // Registration comes after Setup, so the nickname used as the base id is the one Setup
        // produced from the recipe.
        CharacterManager.AddCharacter(newCharacter);

        return newCharacter;
    }

    /// <summary>
    /// Returns false without touching the registry when there is no manager instance or no entry
    /// with this exact id. Otherwise it returns what the dictionary removal reports.
    /// </summary>
    public static bool RemoveCharacterById(string id) {

        if(instance == null) {
            return false;
        }

        //prop exist?
        if (!instance.characters.Exist(id)) {
            return false;
        }

        return instance.characters.RemoveById(id);
    }

    public static bool RemoveCharacterByNickname(string nickname) {

        // Removes every character registered under this base nickname and reports true when at
        // least one was removed. For example, three guards sharing one nickname are all removed in
        // one call.
        return instance.characters.RemoveByBaseId(nickname).Count > 0;
    }


    /// <summary>
    /// A character counts as a scenario character here when its transform is no longer parented to
    /// the manager. Both LoadCharacter and CreateCharacter parent to the manager, so only
    /// characters re-parented elsewhere are destroyed. By default spawning with a chunk parent is
    /// also blocked afterwards.
    /// </summary>
    public static void DestroyAllScenarioCharacters(bool notAllowFutureSpawnFromScenario = true) {

        foreach (Character character in instance.characters.GetAll()) {

            if (character == null) {
                continue;
            }

            // Characters still under the manager's transform are left registered and alive.
            if (character.transform.parent != instance.transform) {

                instance.characters.RemoveByValue(character);

                Destroy(character.gameObject);
            }
        }

        // Leaving the flag false makes Spawn reject chunk-parented requests until OnFinishedStage
        // sets it back.
        if (notAllowFutureSpawnFromScenario) {
            instance.allowSpawnCharactersFromScenario = false;
        }
    }

    /// <summary>
    /// Removes from the registry and destroys each non-null character. With
    /// ignoreScenarioCharacters, characters whose chunkParent is non-empty are kept. That test uses
    /// chunkParent, not the parent-transform test that DestroyAllScenarioCharacters uses.
    /// </summary>
    public static void DestroyAllCharacters(bool ignoreScenarioCharacters = false) {
        
        foreach (Character character in instance.characters.GetAll()) {

            if (character == null) {
                continue;
            }

            if (ignoreScenarioCharacters) {
                if(character.chunkParent != string.Empty) {
                    continue;
                }
            }

            // The entry is removed before Destroy, so later lookups in this frame no longer return
            // the character even though Unity only destroys it at the end of the frame.
            instance.characters.RemoveByValue(character);

            Destroy(character.gameObject);
        }
    }

    /// <summary>
    /// Resolves the target through FindCharacter, so an exact id match is tried before a nickname
    /// match, and only the first character found is destroyed.
    /// </summary>
    public static void DestroyCharacter(string nickname) {

       Character cUsa = CharacterManager.FindCharacter(nickname);
        if (cUsa != null) {
            GameObject.Destroy(cUsa.gameObject);
        } else {
            Debug.Log("Destroy failed character not found=" + nickname);
        }
    }

    /// <summary>
    /// Returns an empty string when the manager, its registry or the character is missing.
    /// Otherwise it returns the key under which the registry holds this character.
    /// </summary>
    public static string FindId(Character character) {

        if (CharacterManager.instance == null) {
            return string.Empty;
        }

        if(CharacterManager.instance.characters == null) {
            return string.Empty;

        }

        if(character == null) {
            return string.Empty;
        }

        return CharacterManager.instance.characters.FindId(character);
    }
    public static int FindIdNumber(Character character) {
        string id = FindId(character);
        // The number is taken from the id string by the registry, and FindId returns an empty
        // string for an unregistered character.
        int number = CharacterManager.instance.characters.GetNumber(id);
        return number;
    }


    /// <summary>
    /// A nickname is first looked up as an exact registry id, then matched against each character's
    /// nickname. If withTag is also given, the tag search runs last and its result replaces the
    /// nickname result, even when the tag search finds nothing.
    /// </summary>
    public static Character FindCharacter(string nickname = "", string withTag = "") {

        Character a = null;

        //find by nickname
        if (nickname != string.Empty) {
            //check dict
            a = instance.characters.FindById(nickname);
            // The fallback scans all characters and returns the first whose nickname equals the
            // argument.
            if (a == null) {
                //check by name
                a = instance.characters.GetAll().Find(c => c.nickname == nickname);
            }
        }

        if (withTag != string.Empty) {
            // The tag is lowercased before comparison. SetupCharacterTags stores tags lowercased,
            // so a search for "Enemy" matches a tag set as "ENEMY".
            a = instance.characters.GetAll().Find(c => c.tags.Contains(withTag.ToLower())); ;
        }

        return a;
    }

    /// <summary>
    /// Each selector that is set replaces the result list, in this order: nickname, nicknames,
    /// exceptNickname, exceptNicknames, withTag, around_nickname, all. With nickname "cop" and all
    /// true, the result is every character. The chunk-parent filter and the range are then applied
    /// to whichever list won.
    /// </summary>
    public static List<Character> FindCharacters(string nickname = "",
                                                string[] nicknames = null,
                                                string exceptNickname = "",
                                                string[] exceptNicknames = null,
                                                bool all = false,
                                                string filterByChunkParent = "",
                                                string withTag = "",
                                                string around_nickname = "",
                                                float around_nickname_radius = 5f, int getRangeStart = 0, int getRangeCount = 0) {


        // With no selector set, this empty list is what the filters and range see.
        List<Character> returning = new List<Character>();

        //find by nickname
        if (nickname != string.Empty) {
            returning = instance.characters.FindAllByBaseId(nickname);
        }

        //find one by one, different character
        if (nicknames != null) {
            // Characters registered under any of the base nicknames are collected first, then each
            // name is also tried as an exact id and appended when found.
            returning = instance.characters.FindAllByBaseId(nicknames);
            foreach (string nick in nicknames) {
                //try find by an specific instance
                Character named = instance.characters.FindById(nick);
                if (named != null) {
                    returning.Add(named);
                }
            }
        }


        if (exceptNickname != string.Empty) {
            returning = instance.characters.FindAllExceptByBaseId(exceptNickname);
        }

        if (exceptNicknames != null) {
            returning = instance.characters.FindAllExceptByBaseIds(exceptNicknames);
        }

        if (withTag != string.Empty) {
            returning = instance.characters.GetAll().FindAll(c => c.tags.Contains(withTag.ToLower()));
        }

        // Keeps characters whose movement reports them near the named reference within the radius.
        // The reference itself is excluded by both nickname and id, so it never appears in its own
        // result.
        if (around_nickname != string.Empty) {
            returning = instance.characters.GetAll().FindAll(c => c.nickname != around_nickname && c.id != around_nickname && c.movement.IsNear(default(Vector3), around_nickname_radius, null, around_nickname));
        }

        if (all) {
            returning = instance.characters.GetAll();
        }


        // This removes in place from the list chosen above, keeping only characters whose
        // chunkParent equals the filter exactly.
        if (filterByChunkParent != string.Empty) {
            returning.RemoveAll(c => c.chunkParent != filterByChunkParent);
        }

        // A range is only taken when the start or count is non-zero, so the defaults (0, 0)
        // return everything. With start 2 and count 3 the result is elements 2, 3 and 4; a start
        // or count past the end throws from GetRange.
        if(getRangeStart != 0 || getRangeCount != 0) {

            returning = returning.GetRange(getRangeStart, getRangeCount);
        }
     
        return returning;
    }

    /// <summary>
    /// When nicknameThem is set, it replaces any list passed in. Each target receives its own copy
    /// of the input with "nickname" set to that character's id, so an action aimed at one member of
    /// a shared nickname reaches only that member.
    /// </summary>
    public static void ExecuteActionForCharacters(string nicknameThem = "", List<Character> characters = null, object[] input = null) {


        if (nicknameThem != string.Empty) {
            characters = FindCharacters(nicknameThem);
        }


        if (characters != null) {

            foreach (Character character in characters) {

                // A new hash per character keeps the "nickname" entry added for one character out
                // of the next character's call.
                CustomHash hash = new CustomHash(input);
                hash.Add("nickname", character.id);
                CharacterManager.Action(hash.ToObjectArray());
            }
        }
    }
    /// <summary>
    /// Starts the action as a coroutine on the singleton and returns at once; the caller cannot
    /// wait on it. Yield Actioning directly to wait for completion.
    /// </summary>
    public static void Action(params object[] input) {
        instance.StartCoroutine(Actioning(input));
    }

    /// <summary>
    /// Reads the "action" key and picks the configured CharacterAction whose runtime class name
    /// equals it. With "action" = "Walk", the instance of a class named Walk runs. An unknown name
    /// logs and ends the coroutine without running anything.
    /// </summary>
    public static IEnumerator Actioning(params object[] input) {

        CustomHash hash = new CustomHash(input);
        string action = hash.Get<string>("action");

        CharacterAction actionInstance = instance.actions.Find(a => a.GetType().Name == action);

        if (actionInstance == null) {
            Debug.Log("action not found=" + action);
            yield break;
        }


        // A fresh hash is built from the raw input for the action, and this coroutine waits until
        // the action's own coroutine finishes.
        yield return actionInstance.Executing(new CustomHash(input));
    }

    //_________________________________________ LOAD
    public static Character LoadCharacter(string prefabName) {

        // Loads from Resources at "Prefabs/Characters/" plus the name. A missing prefab logs and
        // returns null, which Spawn then reports and treats as a failed spawn.
        GameObject characterObj = GetCharacterPrefab(prefabName);

        if(characterObj == null) {
            Debug.Log("character not found name=" + prefabName);
            return null;
        }

        // GetOrAddComponent lets a prefab without a Character component still yield one.
        Character character = GameObject.Instantiate(characterObj).GetOrAddComponent<Character>();
        character.transform.SetParent(CharacterManager.instance.transform);
        // This prefab name is temporary when called from Spawn, because AddCharacter later renames
        // the object to the character's id.
        character.name = prefabName;

        return character;
    }
    public static GameObject GetCharacterPrefab(string name) {
        return Resources.Load<GameObject>("Prefabs/Characters/" + name);
    }

    /// <summary>
    /// Loads every text asset under Resources "Characters/", keeps those whose name contains
    /// baseName, and returns the name of a random survivor.
    /// </summary>
    public static string FindRandomRecipeWith(string baseName) {

       List<TextAsset> recipes = Resources.LoadAll<TextAsset>("Characters/").ToList();

        // This is a substring test, so "Cop" also matches "Cop2" and "SuperCop". If nothing
        // matches, null is returned.
        recipes.RemoveAll(r => !r.name.Contains(baseName));

        if (recipes.Count == 0) {
            return null;
        }
    
       TextAsset found =  recipes.GetRandomElement();

       return found.name;
    }

    /// <summary>
    /// Parses the JSON text asset "Characters/" plus the name into a new CharacterRecipe each call,
    /// so Spawn can change the result without affecting other spawns. A missing asset logs and
    /// returns null.
    /// </summary>
    public static CharacterRecipe FindRecipe(string recipeName) {

        TextAsset textAsset = Resources.Load<TextAsset>("Characters/" + recipeName);

        if(textAsset == null) {
            Debug.Log("recipe not found=" + recipeName);
            return null;
        }


        return JsonUtility.FromJson<CharacterRecipe>(textAsset.text); ;
    }

    //customize
    public static void Customize(string nickname = "",
                                 string nearestTo = "",

                                 string nicknameThem = "",
                                 string charactersWithTag = "",

                                 Character character = null,
                                 List<Character> characters = null,

                               
                                string material = "",
                                string[] materials = null,
                                 Color fromColor = default(Color),

                                 bool fromColorIsCurrent = true,
                                  Color[] fromColors = null,

                                 string color = "",
                                 float lerpColor = 1,
                                 string shader = "",
                                string[] colors = null,
                                 string[] shaders = null,
                                 bool useOriginal = false,
                                 float duration = 0f) {

        // nickname is resolved after nearestTo, so when both are set the nickname lookup decides
        // the single character.
        if (nearestTo != string.Empty) {
            character = GetNearestCharacter(fromNickname: nearestTo);
        }

        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        // The tag list is resolved before nicknameThem, so when both are set nicknameThem decides
        // the list, and any list passed in is replaced.
        if(charactersWithTag != string.Empty) {

            characters = CharacterManager.FindCharacters(withTag: charactersWithTag);
        }

        if (nicknameThem != string.Empty) {
            characters = CharacterManager.FindCharacters(nickname: nicknameThem);
        }

        // The single character is appended to the list, so one loop handles both. A null entry
        // there is skipped inside the loop.
        if(characters == null) {
            characters = new List<Character>();
        }

        if(characters != null) {
            characters.Add(character);
        }

        foreach (Character existing in characters) {

            if(existing == null) {
                continue;
            }


            // The single-material path always targets the "_Color" property and sets the shader
            // from the shared shader argument.
            if (material != string.Empty) {
                //old version
                existing.CustomizeColor(material, null, "_Color", fromColor, fromColorIsCurrent, toColorName: color, toColorlerp: lerpColor, duration: duration);
                existing.CustomizeShader(material, null, shader);
            }

            //multiple customization
            if (materials != null) {

                // colors, fromColors and shaders are parallel to materials and indexed by the same
                // i. Any of them left null falls back to the single color, fromColor or shader.
                // For example, materials ["Body","Hat"] with colors ["red","blue"] turns Body red
                // and Hat blue.
                for (int i = 0; i < materials.Length; i++) {

                    string mat = materials[i];
                    string _color = colors == null ? color : colors[i];
                    Color _fromColor = fromColors == null ? fromColor : fromColors[i];

                    existing.CustomizeColor(mat, null, "_Color", _fromColor, fromColorIsCurrent, toColorName: _color, toColorlerp: lerpColor, duration: duration);
                    string _shader = shaders == null ? shader : shaders[i];
                    existing.CustomizeShader(mat, null, _shader);
                }
            }

            // The recipe's stored customization is applied after the per-material changes in the
            // same pass.
            if (useOriginal) {
                existing.SetCustomization(existing.characterRecipe.customization);
            }
        }
    }

    /// <summary>
    /// Resolves a character by nickname or takes the one given, then a material by name or the
    /// instance given, and reads the named color property. A missing character or material gives
    /// new Color(), all four channels zero.
    /// </summary>
    public static Color GetColor(string nickname = "", Character character = null, string material = "", Material materialInstance = null, string property = "_Color") {

        if(nickname != string.Empty) {
            character = FindCharacter(nickname);
        }


        if(character == null) {
            return new Color();
        }

        if (material != string.Empty) {
            materialInstance = character.GetMaterial(material);
        }

        if(materialInstance == null) {
            return new Color();
        }

        return materialInstance.GetColor(property);

    }

    //setup
    public static void SetupCharacterTags(Character newCharacter, string[] tags, string tag) {

        // A single non-empty tag replaces the array entirely. With neither given, the character's
        // existing tags are left unchanged rather than cleared.
        List<string> _tags = null;

        if (tags != null) {
            _tags = tags.ToList();
        }

        if (tag != string.Empty) {
            _tags = new List<string>() { tag };
        }

        //make lower
        if(_tags != null) {
            // Tags are stored lowercased so that the tag searches, which lowercase their argument,
            // match regardless of case.
            for (int i = 0; i< _tags.Count; i++) {
                _tags[i] = _tags[i].ToLower();
            }

            newCharacter.tags = _tags;
        }
       
    }

    //____________________________________________________________ FIND
    public static Character GetNearestCharacter(Vector3 point = default(Vector3),
                                                string fromNickname = "",
                                                Character fromCharacter = null,
                                                bool fromCurrentCharacter = false,
                                                string id = "",
                                                string[] ids = null,
                                                string nickname = "",
                                                string[] nicknames = null) {

        // The origin is resolved in this order: fromNickname, then the current character from
        // MoveManager, then the point. A found character replaces the point with its position, and
        // with nothing given the origin stays at (0,0,0).
        if (fromNickname != string.Empty) {
            fromCharacter = FindCharacter(fromNickname);
        }

        if (fromCurrentCharacter) {
            fromCharacter = MoveManager.instance.currentCharacter;
        }

        if(fromCharacter != null) {
            point = fromCharacter.transform.position;
        }

        // Characters at 1000 units or more from the origin are never chosen. If every candidate is
        // that far, the result is null.
        float nearestDist = 1000f;
        Character nearestCharacter = null;

        foreach (Character character in instance.characters.GetAll()) {

            // The origin character is skipped so the search never returns itself.
            if(character == fromCharacter) {
                continue;
            }

            if (character == null) {
                continue;
            }

            // The id, ids, nickname and nicknames filters are combined. A candidate must pass each
            // one that is set.
            if(id != string.Empty) {
                if (id != character.id) {
                    continue;
                }
            }

            if (ids != null) {
                if (!ids.ToList().Contains(character.id)) {
                    continue;
                }
            }

            if (nickname != string.Empty) {
                if (nickname != character.nickname) {
                    continue;
                }
            }

            if (nicknames != null) {
                if (!nicknames.ToList().Contains(character.nickname)) {
                    continue;
                }
            }


            // Strict less-than keeps the first character met when two are at the same distance.
            float newDist = Vector3.Distance(character.transform.position, point);

            if (newDist < nearestDist) {
                nearestDist = newDist;
                nearestCharacter = character;
            }
        }

        if (nearestCharacter == null) {
            Debug.Log("__ failed to get nearest!");
        }

        return nearestCharacter;
    }

    //set
    public static void SetActiveCharacter(string nearestTo = "",
                                          string nickname = "",
                                          string nicknames = "",
                                          Character character = null,
                                          List<Character> characters = null,
                                          bool on = true) {


        // nearestTo is resolved after nickname, so when both are set the nearest character
        // decides.
        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        if (nearestTo != string.Empty) {
            character = GetNearestCharacter(fromNickname: nearestTo);
        }

        // Despite the plural name, this is a single base nickname, and it selects every character
        // registered under it, replacing any list passed in.
        if (nicknames != string.Empty) {
            characters = FindCharacters(nicknames);
        }

        if (character != null) {
            character.gameObject.SetActive(on);
        }

        if (characters != null) {
            characters.ForEach((c) => c.gameObject.SetActive(on));
        }
    }

    /// <summary>
    /// Polls once per frame end until a set condition holds. With allWithNickname set and
    /// countNickname left at 0, the check passes at once because any count is at least 0.
    /// </summary>
    public static IEnumerator WaitingCharacterExists(string nickname = "", string allWithNickname = "", int countNickname = 0, string filterByChunkParent = "", string[] nicknames = null) {


        while (true) {

            if (allWithNickname != string.Empty) {
                if (FindCharacters(allWithNickname, filterByChunkParent: filterByChunkParent).Count >= countNickname) {
                    break;
                }
            }

            if (nicknames != null) {

                // Passes when the found count equals the number of names. FindCharacters may add
                // both base-id matches and exact-id matches, so the count can differ from the
                // number of distinct characters found.
                if (FindCharacters(nicknames: nicknames, filterByChunkParent: filterByChunkParent).Count == nicknames.Length) {
                    break;
                }
            }

           

            if (nickname != string.Empty) {
                if (FindCharacter(nickname) != null) {
                    break;
                }
            }



            // Waiting for the end of the frame lets characters spawned this frame be registered
            // before the next check.
            yield return new WaitForEndOfFrame();
        }
    }

    //death
    public static void SetDeath(string nickname = "",
                                string nearestTo = "",
                                Character character = null,
                                string nicknameThem = "",
                                List<Character> characters = null,
                                bool dead = true) {
        // nearestTo overrides nickname for the single character, and nicknameThem replaces any
        // list passed in. The single character is then added to the list, and each entry gets Die
        // or UnDie depending on the dead flag.
        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        if (nearestTo != string.Empty) {
            character = GetNearestCharacter(fromNickname: nearestTo);
        }

        //find characters
        if (nicknameThem != string.Empty) {
            characters = FindCharacters(nicknameThem);
        }

        if (characters == null) {
            characters = new List<Character>();
        }

        if (character != null) {
            characters.Add(character);
        }


        foreach (Character c in characters) {
            if (dead) {
                c.Die();
            }
            else {
                c.UnDie();
            }
        }
    }

    //gestures
    public static bool IsGesturing(string nickname = "", Character character = null, string gesture = "") {
        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        if (character == null) {
            return false;
        }

        // A missing character or animator reads as not gesturing instead of throwing.
        if (character.animator == null) {
            return false;
        }

        // The gesture name is used directly as an animator bool parameter, the same one that
        // GestureStart sets and GestureStop clears.
        return character.animator.GetBool(gesture);
    }

    /// <summary>
    /// Starts a gesture on a single character and on a list of characters; the two are separate and
    /// both run when both are set. -1 for speed or speedMultiplier means leave unchanged.
    /// </summary>
    public static void GestureStart(string nickname = "",
                                    Character character = null,
                                    string nicknameThem = "",
                                    string exceptNickname = "",

                                    string[] exceptNicknames = null,
                                    string[] nicknames = null,

                                    List<Character> characters = null,
                                    string gesture = "",
                                    bool mirrored = false,
                                    float speed = -1,
                                    float speedMultiplier = -1,
                                    float endInSecs = 0) {
        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        if (character != null) {

            // speed sets the animator speed and speedMultiplier then scales it. speed 2 with
            // multiplier 0.5 gives 1, and a multiplier alone scales the current speed.
            if (speed != -1) {
                character.animator.speed = speed;
            }

            if (speedMultiplier != -1) {
                character.animator.speed *= speedMultiplier;
            }

            // The single-character path, the list path and every reset use "IsMirror".
            character.animator.SetBool("IsMirror", mirrored);

            // Both the bool and the trigger of the same name are set, so the animator can use
            // either. The bool stays true until GestureStop or the timed reset clears it.
            character.animator.SetBool(gesture, true);
            character.animator.SetTrigger(gesture);

            // With endInSecs above zero, a delayed reset on the manager clears the gesture bool
            // and the mirror flag. The speed change is not undone.
            if (endInSecs > 0) {
                instance.ExecuteIn(endInSecs, () => {
                    character.animator.SetBool("IsMirror", false);
                    character.animator.SetBool(gesture, false);
                });
            }
        }

        //find characters
        if (nicknameThem != string.Empty) {
            // The list selectors replace each other in this order: nicknameThem, nicknames,
            // exceptNickname, exceptNicknames. The last one set decides, and any list passed in is
            // replaced.
            characters = FindCharacters(nicknameThem);
        }

        if (nicknames != null) {
            characters = FindCharacters(nicknames: nicknames);
        }

        if(exceptNickname != string.Empty) {
            characters = FindCharacters(exceptNickname: exceptNickname);
        }

        if (exceptNicknames != null) {
            characters = FindCharacters(exceptNicknames: exceptNicknames);
        }

        // A character reached by both the single path and the list gets the same settings twice,
        // and the speed multiplier is applied twice.
        if (characters != null) {

            foreach (Character c in characters) {



                if (speed != -1) {
                    c.animator.speed = speed;
                }

                if (speedMultiplier != -1) {
                    c.animator.speed *= speedMultiplier;
                }

                c.animator.SetBool("IsMirror", mirrored);
                c.animator.SetBool(gesture, true);
                c.animator.SetTrigger(gesture);

                if (endInSecs > 0) {
                    instance.ExecuteIn(endInSecs, () => {
                        c.animator.SetBool(gesture, false);
                        c.animator.SetBool("IsMirror", false);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Clears the gesture bool on one character and on a list, and sets the mirror flag to
    /// isMirrored, which defaults to false. nearestTo overrides nickname, and the list selectors
    /// replace each other as in GestureStart.
    /// </summary>
    public static void GestureStop(string nickname = "",
                                   Character character =null,
                                   string nicknameThem = "",
                                   string nearestTo ="",
                                    string[] nicknames = null,
                                    string exceptNickname = "",
                                    string[] exceptNicknames = null,
                                    List<Character> characters = null,
                                    bool isMirrored = false,
                                    string gesture = "") {
        if (nickname != string.Empty) {
            character = FindCharacter(nickname);
        }

        if (nearestTo != string.Empty) {
            character = GetNearestCharacter(fromNickname: nearestTo);
        }

        if (character != null) {
            character.animator.SetBool(gesture, false);
            character.animator.SetBool("IsMirror", isMirrored);
        }

        //find characters
        if (nicknameThem != string.Empty) {
            characters = FindCharacters(nicknameThem);
        }

        if (nicknames != null) {
            characters = FindCharacters(nicknames: nicknames);
        }

        if (exceptNickname != string.Empty) {
            characters = FindCharacters(exceptNickname: exceptNickname);
        }

        if (exceptNicknames != null) {
            characters = FindCharacters(exceptNicknames: exceptNicknames);
        }

        if (characters != null) {

            foreach (Character c in characters) {
                c.animator.SetBool(gesture, false);
                c.animator.SetBool("IsMirror", isMirrored);
            }
        }
    }

    //--------------------------------------------------------- SPAWN
    //spawn multiple
    public static void SpawnMultiple(string prefab = "",
                                     string recipe = "",
                                     string[] recipes = null,

                                     string nickname = "",
                                     string add_item = "",
                                     bool nicknameBasedOnIndex = false,
                                     string[] randomRecipes = null,
                                     string randomRecipeWith = "",
                                     string[] randomRecipesWith = null,
                                     string variation = "",
                                     float rotation = 0f,
                                     string toNickname = "",

                                     Vector3[] points = null,
                                     string[] spots = null,
                                     string spotsScenario = "",
                                     string spotArray = "",
                                     string spotArrayScenario = "",

                                     string spot = "",
                                     string spotScenario = "",
                                     string chunkPos = "",

                                     Vector3 offset = default(Vector3),
                                     Vector3[] offset_array = null,
                                     Vector2[] offset_arrayxz = null,
                                     Vector3 offsetIndexed = default(Vector3),

                                     float randomOffsetRangeMax = 0,
                                     float randomOffsetRangeMin = 0,

                                     bool sotArrayRot = false,
                                     bool randomLook = false,
                                     Vector3[] randomLooks = null,
                                     Vector3 look = default(Vector3),
                                     Vector3[] look_array = null,

                                     Vector3 scale = default(Vector3),
                                     //base

                                     string chunkParent = "",
                                     string[] tags = null,
                                     string tag = "",

                                     string interaction_bra = "",
                                     string interaction_usa = "",
                                     string interaction_bra1 = "",
                                     string interaction_usa1 = "",
                                     string interaction_bra2 = "",
                                     string interaction_usa2 = "",
                                     string interaction_bra3 = "",
                                     string interaction_usa3 = "",

                                     string interaction1_bra = "",
                                     string interaction1_usa = "",
                                     string interaction2_bra = "",
                                     string interaction2_usa = "",
                                     string interaction3_bra = "",
                                     string interaction3_usa = "",

                                     bool startCollisionOn = true,
                                     bool triggerOn = true,
                                     bool stickToMoveArea = true,
                                     float navmeshObstacleSize = 1,
                                     bool navMeshObstacleCarve = false,
                                     //base
                                     int total = 0,
                                     int spawnPerPoint = 1,
                                     int camFollowInstantIndex = -1,
                                     Vector3 camFollowInstantOffset = default(Vector3)) {

        // Target points come from a spot array when both its name and scenario are given. A spots
        // list, when present, overrides them, read from the named scenario or searched without
        // one.
        if (spotArray != string.Empty && spotArrayScenario != string.Empty) {
            points = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray);
        }

        if (spots != null) {
            if (spotsScenario != string.Empty) {
                points = ScenarioManager.GetSpotsPos(spotsScenario, spots);
            }
            else {
                points = ScenarioManager.FindSpotsPos(spots);
            }
        }

        // The spawn count is overwritten by each array present, in this order: recipes,
        // offset_array, offset_arrayxz, look_array, points. The last one present decides, so with
        // 3 recipes and 5 points total is 5. Every array present must hold at least total entries.
        if (recipes != null) {
            total = recipes.Length;
        }

        if (offset_array != null) {
            total = offset_array.Length;
        }

        if(offset_arrayxz != null) {
            total = offset_arrayxz.Length;
        }


        if (look_array != null) {
            total = look_array.Length;
        }

        if (points != null) {
            total = points.Length;
        }


        // Only logs: with total 0 the loop below runs no iterations and nothing spawns.
        if (total == 0) {
            Debug.Log("__SpawnMultiple total=0 no characters to spawn!");
        }


        for (int i = 0; i < total; i++) {


            // Each of the spawnPerPoint copies gets the same index-based values, so copies at one
            // point differ only by the random recipe, offset or look choices that Spawn makes.
            for (int k = 0; k < spawnPerPoint; k++) {



                // Per index i, recipe is a prefix joined to recipes[i] (recipe "Cop" with recipes
                // ["A","B"] gives "CopA", "CopB"). The nickname gains i when nicknameBasedOnIndex
                // is set ("guard" gives "guard0", "guard1"). The offset adds offsetIndexed times
                // i, so (2,0,0) at i 3 adds (6,0,0).
                CharacterManager.Spawn(random_recipes: randomRecipes,
                                random_recipe_with: randomRecipesWith != null ? randomRecipesWith.GetRandomElement() : randomRecipeWith,
                                recipe: recipe + (recipes != null ? (recipes[i]) : string.Empty),
                                variation: variation,
                                prefab: prefab,
                                nickname: nicknameBasedOnIndex ? nickname + i : nickname,
                                add_item: add_item,

                                spotArrayScenario: spotArrayScenario,
                                spotArray: spotArray,
                                spotArrayIndex: spotArray != string.Empty ? i : -1,
                                spotScenario: spotScenario,
                                spotArrayRot: sotArrayRot,
                                chunkPos: chunkPos,
                                offset: offset + (offsetIndexed * i) + (offset_array != null ? offset_array[i] : Vector3.zero) + (offset_arrayxz != null ? offset_arrayxz[i].ToVector3XZ() : Vector3.zero),
                                randomOffsetRangeMin: randomOffsetRangeMin,
                                randomOffsetRangeMax: randomOffsetRangeMax,
                                rotation: rotation,
                                randomLooks: randomLooks,
                                look: look + (look_array != null ? look_array[i] : Vector3.zero),
                                randomLook: randomLook,
                                startCollisionOn: startCollisionOn,
                                triggerOn: triggerOn,
                                stickToMoveArea: stickToMoveArea,
                                scale: scale,
                                chunkParent: chunkParent,
                                tags: tags,
                                tag: tag,
                                camFollowInstant: (i == camFollowInstantIndex),
                                camFollowInstantOffset: i == camFollowInstantIndex ? camFollowInstantOffset : new Vector3(),
                                navmeshObstacleSize: navmeshObstacleSize,
                                interaction_bra: interaction_bra,
                                interaction_usa: interaction_usa,
                                interaction_usa1: interaction_usa1,
                                interaction_bra1: interaction_bra1,
                                interaction_bra2: interaction_bra2,
                                interaction_usa2: interaction_usa2,
                                interaction_bra3: interaction_bra3,
                                interaction_usa3: interaction_usa3,
                                interaction1_bra: interaction1_bra,
                                interaction1_usa: interaction1_usa,
                                interaction2_bra: interaction2_bra,
                                interaction2_usa: interaction2_usa,
                                interaction3_bra: interaction3_bra,
                                interaction3_usa: interaction3_usa,

                                position: points != null ? points[i] : default(Vector3),

                                toNickname: toNickname,
                                spot: spot,

                                navMeshObstacleCarve: navMeshObstacleCarve

                                );
               
            }
        }
    }


    //__mega process
    public static Character Spawn(string[] random_recipes = null,
                                  string random_recipe_with = "",
                                  string recipe = "",
                                  string prefab = "",
                                  string nickname = "",
                                  string nickname_bra = "",
                                  string nickname_usa = "",

                                  string[] override_items = null,
                                  string override_item = "",
                                  string[] add_items = null,
                                  string add_item = "",

                                  string variation = "",
                                  string[] customization = null,

                                  string[] interaction_sequence = null,
                                  string[] interaction_1 = null,
                                  string[] interaction_2 = null,
                                  string[] interaction_3 = null,
                                  string[] interaction_4 = null,

                                  string interaction_bra = "",
                                  string interaction_usa = "",
                                  string interaction_bra1 = "",
                                  string interaction_usa1 = "",
                                  string interaction_bra2 = "",
                                  string interaction_usa2 = "",
                                  string interaction_bra3 = "",
                                  string interaction_usa3 = "",

                                  string interaction1_bra = "",
                                  string interaction1_usa = "",
                                  string interaction2_bra = "",
                                  string interaction2_usa = "",
                                  string interaction3_bra = "",
                                  string interaction3_usa = "",


                                  Vector3 position = default(Vector3),
                                  //nickname
                                  Character toCharacter = null,
                                  string toNickname = "",

                                  //spot
                                  string spot = "",
                                  string spotScenario = "",
                                  string chunkPos = "",
                                  string spotArray = "",
                                  string spotArrayScenario = "",

                                  Vector3 toNearestSpotArrayNextReference = default(Vector3),
                                  string toNearestSpotArrayNextReferenceNickname = "",
                                  string toNearestSpotArrayNext = "",
                                  string toNearestSpotArrayScenarioNext = "",

                                  int spotArrayIndex = -1,
                                  bool spotArrayRot = false,

                                  //prop
                                  string propPos = "",
                                  string propChunk = "",

                                  //item
                                  string itemPos = "",
                                  string itemOwner = "",
                                  bool useItemRot = false,


                                  Vector3 offset = default(Vector3),
                                  Vector2 offsetxz = default(Vector2),
                                  float randomOffsetRangeMin = 0,
                                  float randomOffsetRangeMax = 0,
                                  float rotation = 0,
                                  Vector3[] randomLooks = null,
                                  Vector3 look = default(Vector3),
                                  bool randomLook = false,
                                  bool startCollisionOn = true,
                                  bool triggerOn = true,
                                  float moveSpeedMultiplier = 1,
                                  bool stickToMoveArea = true,
                                  Vector3 scale = default(Vector3),
                                  string chunkParent = "",
                                  string[] tags = null,
                                  string tag = "",
                                  bool camFollowInstant = false,
                                  Vector3 camFollowInstantOffset = default(Vector3),
                                  float navmeshObstacleSize = 1,
                                  bool useMeshBoxAsNavmeshObstacle = false,
                                  bool navMeshObstacleCarve = false
        ) {

        // Refused before any work, so a blocked scenario spawn loads nothing and registers
        // nothing.
        if(!instance.allowSpawnCharactersFromScenario && chunkParent != string.Empty) {
            return null;
        }

        // random_recipe_with is applied after random_recipes, so when both are set its pick wins.
        if (random_recipes != null) {
            recipe = random_recipes.GetRandomElement();
        }

        if (random_recipe_with != string.Empty) {
            recipe = FindRandomRecipeWith(random_recipe_with);
        }

        // Without a recipe file, this recipe is built from the arguments alone and prefab names
        // the resource to load.
        CharacterRecipe characterRecipe = new CharacterRecipe { prefab = prefab };

        // With no nickname and no recipe, the prefab name doubles as the nickname, so spawning
        // prefab "Dog" registers it under "Dog".
        if (nickname == string.Empty && recipe == string.Empty) {
            nickname = prefab;
        }

        //nickname based on character
        if (nickname != string.Empty) {
            // A plain nickname fills both language names and overrides any nickname_bra or
            // nickname_usa passed in.
            nickname_bra = nickname;
            nickname_usa = nickname;
        }

        characterRecipe.name_bra = nickname_bra;
        characterRecipe.name_usa = nickname_usa;

        //overrides
        characterRecipe.items = override_items;

        characterRecipe.variation = variation;
        characterRecipe.customization = customization;

        //restore from recipe, using the nickname or character base name on character recipe
        if (recipe != string.Empty) {
            // A recipe file replaces the recipe built above entirely, prefab included, so the
            // prefab argument has no effect on this path. The arguments below are then layered
            // back on top.
            characterRecipe = FindRecipe(recipe);
            if (characterRecipe == null) {
                Debug.Log("__ error found no character recipe=" + recipe);
                return null;
            }

            //adapt to folder
            if (nickname != string.Empty) {
                // Both names first take the plain nickname. nickname_usa and nickname_bra follow
                // but already equal it when a nickname was given, so they only differ when
                // nickname is empty.
                characterRecipe.name_bra = nickname;
                characterRecipe.name_usa = nickname;
            }

            if (nickname_usa != string.Empty) {
                characterRecipe.name_usa = nickname_usa;
            }

            if (nickname_bra != string.Empty) {
                characterRecipe.name_bra = nickname_bra;
            }

            if (variation != string.Empty) {
                characterRecipe.variation = variation;
            }

            if (customization != null) {
                if (characterRecipe.customization != null) {
                    // Union keeps the passed entries first and drops duplicates. ["red"] with a
                    // recipe holding ["blue","red"] gives ["red","blue"].
                    characterRecipe.customization = customization.Union(characterRecipe.customization).ToArray();
                }
                else {
                    characterRecipe.customization = customization;
                }
            }

            if (override_items != null) {
                characterRecipe.items = override_items;
            }

            // override_item is applied after override_items, so a single override replaces an
            // override list.
            if (override_item != string.Empty) {
                characterRecipe.items = new string[] { override_item };
            }

            if (add_item != string.Empty) {
                if (characterRecipe.items != null) {
                    // The added item goes first, and a copy already in the recipe is not repeated.
                    // "hat" added to ["gun","hat"] gives ["hat","gun"].
                    characterRecipe.items = new string[] { add_item }.Union(characterRecipe.items).ToArray();
                }
                else {
                    characterRecipe.items = new string[] { add_item };
                }
            }

            // add_items is merged after add_item, so its entries come before the rest in the final
            // order.
            if (add_items != null) {
                if (characterRecipe.items != null) {
                    characterRecipe.items = add_items.Union(characterRecipe.items).ToArray();
                }
                else {
                    characterRecipe.items = add_items;
                }
            }
        }



        //actually create character here
        Character newCharacter = LoadCharacter(characterRecipe.prefab);

        // The prefab is resolved from the recipe after all the overrides, so a recipe file decides
        // which prefab loads.
        if(newCharacter == null) {
            Debug.Log("ProcessRecipe Character prefab Not found=" + characterRecipe.prefab);
            return null;
        }

        //tags
        SetupCharacterTags(newCharacter, tags, tag);
        // Known before the dialog setup, which tells scenario interactions by it.
        newCharacter.chunkParent = chunkParent;

        //setup
        newCharacter.Setup(characterRecipe);

        // Dialog setup receives the raw interaction arguments as alternating key/value pairs, in
        // the same format movement setup uses.
        newCharacter.dialogController.Setup(new object[] {
            "interaction_sequence", interaction_sequence,
            "interaction_1", interaction_1,
            "interaction_2", interaction_2,
            "interaction_3", interaction_3,
            "interaction_4", interaction_4,

            "interaction_bra", interaction_bra,
            "interaction_usa", interaction_usa,
            "interaction_bra1", interaction_bra1,
            "interaction_usa1", interaction_usa1,
            "interaction_bra2", interaction_bra2,
            "interaction_usa2", interaction_usa2,
            "interaction_bra3", interaction_bra3,
            "interaction_usa3", interaction_usa3,

            "interaction1_bra", interaction1_bra,
            "interaction1_usa", interaction1_usa,
            "interaction2_bra", interaction2_bra,
            "interaction2_usa", interaction2_usa,
            "interaction3_bra", interaction3_bra,
            "interaction3_usa", interaction3_usa,

        });

        // Movement setup receives every placement argument as key/value pairs, including
        // chunkParent. It runs after the character's own Setup, so the recipe is already applied.
        newCharacter.movement.Setup(new object[] {
            "position", position,
            "toNickname", toNickname,
            "toCharacter", toCharacter,
            "spot", spot,
            "spotScenario", spotScenario,
            "spotArray", spotArray,
            "spotArrayScenario", spotArrayScenario,
            "spotArrayIndex", spotArrayIndex ,
            "spotArrayRot", spotArrayRot,
            "itemPos", itemPos,
            "itemOwner", itemOwner,
            "useItemRot", useItemRot,
            "propPos", propPos,
            "propChunk", propChunk,
            "chunkPos", chunkPos,
            "offset", offset,
            "offsetxz", offsetxz,
            "randomOffsetRangeMin", randomOffsetRangeMin,
            "randomOffsetRangeMax", randomOffsetRangeMax,
            "rotation", rotation,
            "look", look,
            "randomLook", randomLook,
            "randomLooks", randomLooks,
            "scale", scale,
            "stickToMoveArea", stickToMoveArea,
            "startCollisionOn", startCollisionOn,
            "moveSpeedMultiplier", moveSpeedMultiplier,
            "triggerOn", triggerOn,
            "navmeshObstacleSize", navmeshObstacleSize,
            "useMeshBoxAsNavmeshObstacle", useMeshBoxAsNavmeshObstacle,
            "navMeshObstacleCarve", navMeshObstacleCarve,
            "chunkParent", chunkParent,

            "toNearestSpotArrayNext", toNearestSpotArrayNext,
            "toNearestSpotArrayScenarioNext",toNearestSpotArrayScenarioNext,
            "toNearestSpotArrayNextReferenceNickname", toNearestSpotArrayNextReferenceNickname,
            "toNearestSpotArrayNextReference", toNearestSpotArrayNextReference

        });

        //save
        CharacterManager.AddCharacter(newCharacter);

        //cam instant
        if (camFollowInstant) {
            // The camera jump happens only after registration, so the character is findable by the
            // time the camera follows it.
            CameraFollow.CamFollowPos(true, character: newCharacter, offset: camFollowInstantOffset);
        }

        return newCharacter;
    }


    /// <summary>
    /// Reacts to stage events after the base handling. Before a stage, scenario characters are
    /// destroyed again if spawning them is blocked. After a stage, every character without a chunk
    /// parent is destroyed and spawning with a chunk parent is allowed again.
    /// </summary>
    public override void OnEventRaised(CustomHash hash) {
        base.OnEventRaised(hash);

        // Calling DestroyAllScenarioCharacters with its default keeps the spawn flag false while
        // it clears those characters.
        if (hash.Get<string>("event") == "OnPreStage") {
            if (!instance.allowSpawnCharactersFromScenario) {
                DestroyAllScenarioCharacters();
            }
        }

        if (hash.Get<string>("event") == "OnFinishedStage") {
            DestroyAllCharacters(ignoreScenarioCharacters: true);
            print("CharacterManager destroying all characters expect from scenarios");
            print("CharacterManager characters left=" + CharacterManager.FindCharacters(all:true).Count);
            // Resetting the flag here lets the next stage's scenario spawns through Spawn again.
            instance.allowSpawnCharactersFromScenario = true;
        }
    }
}
