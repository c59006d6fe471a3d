using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Each test starts on an empty engine, with its saved preferences in a fresh folder.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        readonly string dataPath = Path.Combine(Path.GetTempPath(), "pilgrimage-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Environment.SetEnvironmentVariable("PILGRIMAGE_DATA_PATH", dataPath);
            PlayerPrefs.Reload();
            Engine.Reset();
        }

        public void Dispose()
        {
            Engine.Reset();
            PlayerPrefs.Reload();
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        }
    }
}
