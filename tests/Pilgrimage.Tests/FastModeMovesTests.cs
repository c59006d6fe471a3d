using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Fast mode places the moved character at each move's end; a move a found item ended is left
    /// polling, and must not pull the character back from the next move's area.
    /// </summary>
    public class FastModeMovesTests : EngineTest
    {
        [Fact]
        public void AMoveAfterTwoFoundScrollsReachesItsEndInFastMode()
        {
            SystemInfo.HasGraphicsDevice = false;
            try
            {
                Scenes.RegisterAll();
                StagePersistence.SetPersistentLastPlayedChapter(2);
                StagePersistence.SetPersistentLastPlayedStage(14);
                StagePersistence.SetPersistentCurrentChapter(2);
                StagePersistence.SetPersistentCurrentStage(14);
                SceneManager.LoadScene("Game");

                Assert.True(Engine.RunUntil(() => StagePersistence.GetPersistentLastPlayedStage() == 15, 3000));
            }
            finally
            {
                SystemInfo.HasGraphicsDevice = true;
            }
        }
    }
}
