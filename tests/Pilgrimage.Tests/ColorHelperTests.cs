using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Colour names and skin tones come from the shipped tables, read with SimpleJSON.
    /// </summary>
    public class ColorHelperTests : EngineTest
    {
        [Fact]
        public void ParsesColourNamesSkinTonesAndHexCodes()
        {
            Color skin = ColorHelper.ParseColor("skin2");
            Color gray = ColorHelper.ParseColor("Gray");

            Assert.Equal(new[] { 198, 134, 66 }, new[] { Mathf.RoundToInt(skin.r * 255), Mathf.RoundToInt(skin.g * 255), Mathf.RoundToInt(skin.b * 255) });
            Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f, 1f), gray);
            Assert.Equal(new Color(0f, 0f, 1f, 1f), ColorHelper.ParseColor("#0000ff"));
        }
    }
}
