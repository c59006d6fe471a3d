/*
 * Adds nothing; it attaches to a bone through the CharacterItem base.
 */
using UnityEngine;
public class Sword : CharacterItem {
}
