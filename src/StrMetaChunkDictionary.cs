/// <summary>
/// A serializable, concrete map from string keys to MetaChunk values.
/// </summary>
[System.Serializable]
public class StrMetaChunkDictionary : SerializableDictionary<string, MetaChunk>
{
}
