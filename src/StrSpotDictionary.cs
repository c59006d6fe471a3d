/// <summary>
/// A serializable, concrete map from string keys to Spot values.
/// </summary>
[System.Serializable]
public class StrSpotDictionary : SerializableDictionary<string, Spot>
{
}
