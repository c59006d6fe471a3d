/*
 * Builds a CustomHash from alternating keys and values. It checks that Get returns a stored value,
 * and that for an absent key it returns the given default and calls its failure action.
 */
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The managers' events travel as CustomHash key/value pairs.
    /// </summary>
    public class CustomHashTests : EngineTest
    {
        [Fact]
        public void GetReadsAPairAndFallsBackOnAMissingKey()
        {
            var hash = new CustomHash("event", "OnStageInitialized", "id", "01-02");
            bool failed = false;

            Assert.Equal("01-02", hash.Get("id"));
            Assert.Equal("none", hash.Get("title", "none", null, () => failed = true));
            Assert.True(failed);
        }
    }
}
