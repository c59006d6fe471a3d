/*
 * Checks ExecuteIn on a bare ChapterUI by running the engine to just short of one second, then
 * just past it.
 */
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Delayed actions run on the frame loop.
    /// </summary>
    public class CoroutineUtilsTests : EngineTest
    {
        [Fact]
        public void ExecuteInRunsTheActionOnceItsSecondsHavePassedAndNotBefore()
        {
            var mono = new GameObject("Timer").AddComponent<ChapterUI>();
            float ranAt = -1f;

            mono.ExecuteIn(1f, () => ranAt = Time.time);
            Engine.RunSeconds(0.9f);
            Assert.Equal(-1f, ranAt);
            Engine.RunSeconds(0.2f);
            // The upper bound allows one frame step past the second.
            Assert.InRange(ranAt, 0.99f, 1f + Time.step + 0.01f);
        }
    }
}
