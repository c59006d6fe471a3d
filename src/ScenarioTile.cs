/*
 * Stores a tile's integer grid coordinate on its GameObject.
 */
using UnityEngine;

public class ScenarioTile : MonoBehaviour
{
    public Vector2Int coord;
}
