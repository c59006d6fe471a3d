/// <summary>
/// A serializable, concrete map from Location to string-keyed MetaChunk dictionaries.
/// </summary>
[System.Serializable]
public class LocationMetaChunkDictDictionary : SerializableDictionary<Location, StrMetaChunkDictionary>
{
}
