/*
 * Builds a MetaChunk from JSON with empty dictionaries, then adds a spot and a spot array. It
 * nests the chunk under Location.Midian in two dictionary levels and round-trips the result
 * through JsonUtility. The checks read values at each level, including the enum key, so a lost
 * entry or key fails.
 */
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The baked world is a dictionary of dictionaries that JsonUtility reads and writes.
    /// </summary>
    public class SerializableDictionaryTests : EngineTest
    {
        [Fact]
        public void NestedDictionariesSurviveAJsonRoundTrip()
        {
            // Parsing JSON with empty objects supplies the spots and spotsArray dictionaries that
            // the next lines add to.
            var chunk = JsonUtility.FromJson<MetaChunk>("{\"name\":\"JetroYard\",\"spots\":{},\"spotsArray\":{}}");
            chunk.spots.Add("Well", new Spot("Well", new Vector3(1, 0, 2), new Vector3(0, 90, 0)));
            chunk.spotsArray.Add("Trees", new SpotArray("Trees", new[] { new Vector3(3, 0, 4) }, new[] { new Vector3() }));
            var regions = new LocationMetaChunkDictDictionary { { Location.Midian, new StrMetaChunkDictionary { { "JetroYard", chunk } } } };

            var copy = JsonUtility.FromJson<LocationMetaChunkDictDictionary>(JsonUtility.ToJson(regions));

            MetaChunk read = Assert.Single(Assert.Single(copy).Value).Value;
            Assert.Equal("JetroYard", read.name);
            Assert.Equal(new Vector3(0, 90, 0), read.spots["Well"].rot);
            Assert.Equal(new[] { new Vector3(3, 0, 4) }, read.spotsArray["Trees"].spots);
            Assert.Equal(Location.Midian, Assert.Single(copy).Key);
        }
    }
}
