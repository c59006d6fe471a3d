/// <summary>
/// A serializable, concrete map from string keys to SpotArray values.
/// </summary>
[System.Serializable]
public class StrSpotArrayDictionary : SerializableDictionary<string, SpotArray>
{
}
