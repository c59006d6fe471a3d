/*
 * Carried item that holds references to two tablet objects; it adds no behavior.
 */
using UnityEngine;

public class DoubleTabletRock : CarriedItem {
    public GameObject tablet1;
    public GameObject tablet2;
}
