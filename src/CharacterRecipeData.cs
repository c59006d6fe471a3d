/*
 * Asset wrapper so a CharacterRecipe can be created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu()]
public class CharacterRecipeData : ScriptableObject
{
  public CharacterRecipe recipe;
}
