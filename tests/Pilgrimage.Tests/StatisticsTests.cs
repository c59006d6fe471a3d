using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// A stage sends StageInit when it starts and StageEnd, with its duration and played time,
    /// when it finishes; the error report button sends the stage and scenario it was pressed in.
    /// </summary>
    public class StatisticsTests : StartSceneTest
    {
        [Fact]
        public void AStageSendsItsStartItsEndAndTheReportsBetween()
        {
            var log = new List<string>();
            Application.LogCallback collect = (text, trace, type) => { if (text.StartsWith("Analytics ")) log.Add(text); };
            Application.logMessageReceived += collect;
            Click(Load<StartPanel>("Start").startButton);
            Assert.True(Engine.RunUntil(() => log.Count > 0, 3000));
            Click(Object.FindObjectOfType<ErrorReporter>());
            PlaybackManager.instance.SetFastMode();
            Assert.True(Engine.RunUntil(() => log.Any(l => l.StartsWith("Analytics StageEnd")), 3000));
            Application.logMessageReceived -= collect;

            Assert.Equal("Analytics StageInit {StageId=01-01}", log[0]);
            Assert.Matches("^Analytics ErrorReporter {StageId=01-01, TimeSinceLevelLoad=[0-9.]+, IsMovingPlayer=False, Scenario=CityMiddle, ", log[1]);
            Match end = Regex.Match(log[2], "^Analytics StageEnd {StageId=01-01, Duration=([0-9.]+), PlayedTime=([0-9.]+)}$");
            Assert.True(end.Success, log[2]);
            float duration = float.Parse(end.Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(float.Parse(end.Groups[2].Value, CultureInfo.InvariantCulture), duration - 0.05f, duration + 0.05f);
        }
    }
}
