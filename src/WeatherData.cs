/*
 * Asset, creatable from the Create menu, holding one SkyData sky setup.
 */
using UnityEngine;

[CreateAssetMenu]
public class WeatherData : ScriptableObject
{
    public SkyData sky;
}
