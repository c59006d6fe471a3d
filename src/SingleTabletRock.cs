/*
 * Adds nothing; it behaves exactly like CarriedItem when carried.
 */
using UnityEngine;

public class SingleTabletRock : CarriedItem {
}
