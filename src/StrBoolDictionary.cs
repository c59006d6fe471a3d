/// <summary>
/// A serializable, concrete map from string keys to bool values.
/// </summary>
[System.Serializable]
public class StrBoolDictionary : SerializableDictionary<string, bool>
{
}
