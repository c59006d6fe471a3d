/*
 * Configures a character from a CharacterRecipe and changes its look at run time. Setup applies
 * the recipe in a fixed order: active state, material variation, color and shader overrides, held
 * items, then item colors. Customization strings go through CustomHash, and each key is split at
 * its first underscore into a target name and a property name. Component references are fetched on
 * first use and cached. The id is looked up in CharacterManager on every read, and OnDestroy uses
 * it to unregister the character.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Character : MonoBehaviour {

    // base info char 
    public string chunkParent = string.Empty;
    public List<string> tags = new List<string>();

    /// <summary>
    /// Not stored: each read asks CharacterManager, so the value follows whatever it holds for this
    /// instance.
    /// </summary>
    public string id { get { return CharacterManager.FindId(this); } }
    public int GetIndexId { get { return CharacterManager.FindIdNumber(this); } }

    // executiong references 
    private Movement _movement;
    private NPCDialog _dialogController;
    private ItemController _itemController;
    private Animator _animator;
    public CharacterRecipe characterRecipe;

    // references
    public string nickname { get { return characterRecipe.name_usa; } }
    public string GetLocalizedNickname() { return LocalizationManager.Get(characterRecipe.name_bra, characterRecipe.name_usa); }
    /// <summary>
    /// Each accessor resolves its component on first use and keeps it in the backing field.
    /// Movement, dialog and item controller go through GetOrAddComponent, while animator uses
    /// GetComponent alone and can stay null, which is why Die and UnDie check it.
    /// </summary>
    public Movement movement { get { if (_movement == null) { _movement = this.GetOrAddComponent<Movement>(); } return _movement; } }
    public NPCDialog dialogController { get { if (_dialogController == null) { _dialogController = this.GetOrAddComponent<NPCDialog>(); } return _dialogController; } }
    public ItemController itemController { get { if (_itemController == null) { _itemController = this.GetOrAddComponent<ItemController>(); } return _itemController; } }
    public Animator animator { get { if (_animator == null) { _animator = GetComponent<Animator>(); } return _animator; } }

    /// <summary>
    /// Filled on first access and never refreshed, so renderers added under this object later are
    /// left out of variations and GetMaterial.
    /// </summary>
    private List<SkinnedMeshRenderer> skinnedMeshRenderers;
    public List<SkinnedMeshRenderer> GetSkinnedMeshRenderers {
        get {
            if (skinnedMeshRenderers == null) {
                skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>().ToList();
            }
            return skinnedMeshRenderers;
        }
    }

    public virtual void Awake() {
        gameObject.layer = LayerMask.NameToLayer("Character");
    }
    void OnDestroy() {
        // Unregisters through the id lookup, so it relies on CharacterManager still knowing this
        // instance at destroy time.
        CharacterManager.RemoveCharacterById(id);
    }

    /// <summary>
    /// Variation runs before SetCustomization because it replaces each renderer's material, and
    /// colors or shaders applied first would be lost. Items are set up before
    /// SetCustomizationItems, which finds them by name through ItemManager.
    /// </summary>
    public void Setup(CharacterRecipe _characterRecipe) {
        characterRecipe = _characterRecipe;

        gameObject.SetActive(characterRecipe.startActive);
        SetVariation(characterRecipe.variation);
        SetCustomization(characterRecipe.customization);
        itemController.Setup(_characterRecipe.items);
        SetCustomizationItems(characterRecipe.customization_items);
    }

    private void SetCustomizationItems(params string[] customizationItems) {
        if (customizationItems == null) {
            return;
        }

        // Each key is split once at the first underscore: "hat__Color" with value "red" gives item
        // "hat" and shader property "_Color". A key with no underscore, or with an empty part such
        // as "_Color" or "hat_", is logged and skipped.
        CustomHash customizationHash = new CustomHash(customizationItems);
        foreach(string key in customizationHash.Keys) {
            string color = customizationHash.Get(key);
            string[] propArray = key.Split(new char[] { '_' }, 2);
            if (propArray.Length != 2) {
                Debug.Log("SetCustomization failed split propArray=" + propArray.ToStringValues() + " character=" + name + " customization=" + customizationItems.ToStringValues());
                continue;
            }

            string itemName = propArray[0];
            string propertyName = propArray[1];
            if (itemName == string.Empty) {
                Debug.Log("SetCustomizationItems itemName fail character=" + name + " customizationItems=" + customizationItems.ToStringValues());
                continue;
            }

            if (propertyName == string.Empty) {
                Debug.Log("SetCustomizationItems propertyName fail character=" + name + " customizationItems=" + customizationItems.ToStringValues());
                continue;
            }

            CharacterItem item = ItemManager.GetItem(string.Empty, itemName, this);
            if (item == null) {
                Debug.Log("SetCustomizationItems item failed to find=" + itemName + " character=" + name + " customizationItems=" + customizationItems.ToStringValues());
                continue;
            }

            // Takes the first MeshRenderer under the item, inactive ones included. Reading
            // .material gives that renderer its own material instance, so the color change stays
            // on this item.
            Material mat = item.GetComponentInChildren<MeshRenderer>(true).material;
            if (mat == null) {
                Debug.Log("SetCustomizationItems failed to find material=" + itemName + " character=" + name + " customizationItems=" + customizationItems.ToStringValues());
                continue;
            }

            Color colorColor = Color.black;
            // A palette name is swapped for its hex value. An empty result means no entry, and the
            // original string is parsed as an HTML color such as "#FF8800".
            string colorRef = ColorHelper.GetColorHex(color);
            if (colorRef != string.Empty) {
                color = colorRef;
            }
            bool parseColor = ColorUtility.TryParseHtmlString(color, out colorColor);
            if (!parseColor) {
                Debug.Log("SetCustomizationItems failed to parse color=" + color + " character=" + name);
                continue;
            }

            mat.SetColor(propertyName, colorColor);
        }    
    }

    /// <summary>
    /// Builds keys that SetCustomization splits back apart. Material "Body" with color "red"
    /// becomes "Body__Color", which splits into "Body" and "_Color". A shader becomes
    /// "Body_Shader", which splits into "Body" and "Shader". If both color and shader are empty, no
    /// call is made.
    /// </summary>
    public void Customize(string material = "", string color = "", string shader = "") {
        CustomHash hash = new CustomHash();
        if (color != string.Empty) {
            hash[material + "__Color"] = color;
        }
        if (shader != string.Empty) {
            hash[material + "_Shader"] = shader;
        }
        if (hash.Count > 0) {
            SetCustomization(hash.ToStringArray());
        } 
    }

    public void SetCustomization(params string[] customization) {
        if (customization == null) {
            return;
        }

        CustomHash customizationHash = new CustomHash(customization);
        foreach(string key in customizationHash.Keys) {
            string val = customizationHash.Get(key);
            string[] propArray = key.Split(new char[]{'_'}, 2);
            if (propArray.Length != 2) {
                Debug.Log("SetCustomization failed split propArray=" + propArray.ToStringValues() + " character=" + name + " customization=" + customization.ToStringValues());
                continue;
            }

            string materialName = propArray[0];
            string propertyName = propArray[1];
		
            // Only "_Color" and "Shader" are handled, and keys with any other property are ignored
            // without a log.
            if (propertyName == "_Color") {
                CustomizeColor(materialName, colorMatProperty: propertyName, toColorName: val);
            }
		
            if (propertyName == "Shader") {
                CustomizeShader(materialName, shaderName: val);
            }
            
        }
    }

    /// <summary>
    /// Searches only the first skinned mesh renderer. Materials read through .materials are
    /// per-renderer instances named with a " (Instance)" suffix, so both the bare and the suffixed
    /// name are accepted. Returns null with a log when neither matches.
    /// </summary>
    public Material GetMaterial(string materialName) {
        SkinnedMeshRenderer sk = GetSkinnedMeshRenderers[0];
        Material mat = sk.materials.ToList().Find((Material m) => m.name == materialName + " (Instance)" || m.name == materialName);
        if (mat == null) {
            Debug.Log("Character.GetMaterial not found=" + materialName);
            return null;
        }
        return mat;
    }

    /// <summary>
    /// Both names must be non-empty, so the material is always looked up by name and the mat
    /// argument is replaced. When Shader.Find cannot find the name it returns null, and the
    /// material is left unchanged.
    /// </summary>
    public void CustomizeShader(string materialName = "", Material mat = null, string shaderName = "") {
        if (shaderName == string.Empty) {
            return;
        }
        if (materialName == string.Empty) {
            return;
        }

        if (materialName != string.Empty) {
            mat = GetMaterial(materialName);
        }

        if (mat == null) {
            Debug.Log("CustomizeShader failed!material not found=" + materialName);
            return;
        }

        Shader shader = Shader.Find(shaderName);
        if (shader == null) {
            Debug.Log("CustomizeShader failed!shader not found=" + shaderName);
            return;
        }

        mat.shader = shader;
    }

    /// <summary>
    /// A non-empty materialName overrides mat. The color name is resolved through the skin palette,
    /// then the general palette, then parsed as an HTML color. The parsed value replaces any
    /// toColor passed in. A failed parse logs and changes nothing.
    /// </summary>
    public void CustomizeColor(string materialName = "", Material mat = null, string colorMatProperty = "_Color", Color fromColor = default(Color), bool fromColorIsCurrent = true, Color toColor = default(Color), string toColorName = "", float toColorlerp = 1, float duration = 0) {
        if (materialName != string.Empty) {
            mat = GetMaterial(materialName);
        }

        if (mat == null) {
            Debug.Log("CustomizeColor failed!material not found=" + materialName);
            return;
        }

        string toColorRef = ColorHelper.GetSkinColorHex(toColorName);
        if (toColorRef != string.Empty) {
            toColorName = toColorRef;
        }
        string colorRef = ColorHelper.GetColorHex(toColorName);
        if (colorRef != string.Empty) {
            toColorName = colorRef;
        }
        bool parseColor = ColorUtility.TryParseHtmlString(toColorName, out toColor);
        if (!parseColor) {
            Debug.Log("CustomizeColor failed to parse color=" + toColorName + " character=" + name);
            return;
        }

        // With the default true, the lerp starts from the property's current value and the
        // fromColor argument is ignored.
        if (fromColorIsCurrent) {
            fromColor = mat.GetColor(colorMatProperty);
            
        }

        MaterialUtils.LerpColor(this, mat, colorMatProperty, fromColor, toColor, duration, toColorlerp);
    }

    /// <summary>
    /// Does nothing without a VariationData component. "random" picks any listed material and an
    /// empty string takes the first. Any other value is matched by a name built from the recipe's
    /// prefab: prefab "Guard" with variation "red" looks for "guard_red".
    /// </summary>
    public void SetVariation(string variation) {
        VariationData variationData = GetComponent<VariationData>();
        if (variationData == null) {
            return;
        }

        if (variationData.materials.Count == 0) {
            Debug.Log("________SetSkin failed no skins! variation=" + variation + " npc=" + name);
            return;
        }

        Material variationMaterial = null;
        if (variation == "random") {
            // Random.Range with ints excludes the upper bound, so with 3 materials the index is 0,
            // 1 or 2.
            int randomMaterial = Random.Range(0, variationData.materials.Count);
            variationMaterial = variationData.materials[randomMaterial];
        }

        // If "random" landed on a null entry, this block runs with variation still "random" and so
        // searches for prefab plus "_random".
        if (variationMaterial == null) {
            if (variation == string.Empty) {
                variationMaterial = variationData.materials[0];
                if (variationMaterial == null) {
                    print(" variation==\"\" variation first used variationMaterial=" + variationMaterial + " npc=" + name);
                }

            } else {
                string materialName = characterRecipe.prefab.ToLower() + "_" + variation;
                variationMaterial = variationData.materials.Find((Material s) => { return s.name == materialName; });
                if (variationMaterial == null) {
                    print(" variation!=\"\" variation by materialName=" + materialName + " npc=" + name + " variationMaterial=" + variationMaterial);
                }
            }
        }

        if (variationMaterial == null) {
            Debug.Log("______ SetSkin Failed material not found variation=" + variation + " npc=" + name);
            return;
        }
        // The same material goes to every cached skinned renderer, so all meshes of the character
        // show one variation.
        GetSkinnedMeshRenderers.ForEach((SkinnedMeshRenderer s) => {
            s.material = variationMaterial;
        });
    }

    public void UnDie() {
        if (animator != null) {
            animator.SetBool("Die", false);
        }
        this.enabled = true;
    }
    /// <summary>
    /// Sets the Animator's "Die" bool and disables only this component. The GameObject and its
    /// other components stay as they were.
    /// </summary>
    public void Die() {
        if (animator != null) {
            animator.SetBool("Die", true);
        }
        this.enabled = false;
    }
}
