/*
 * Loads the Game scene at a saved chapter and stage, lets stages run to their ends, and checks
 * which stage or scene follows. The headless test turns off the graphics device so the Start scene
 * plays in fast mode and writes each stage's dialog to text files under the data path. The flag is
 * restored in finally so other tests keep a graphics device. Further tests cover the end of a
 * chapter, the end of the game, and saved progress beyond the last chapter.
 */
using System.IO;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The story and the headless playthrough, and the ends of a chapter and of the game.
    /// </summary>
    public class StoryTests : EngineTest
    {
        static void LoadGameAt(int chapter, int stage)
        {
            Scenes.RegisterAll();
            StageManager.LoadGame(chapter, stage);
            // Two frames let the scene load and StageManager start before the tests read it.
            Engine.RunFrames(2);
        }

        [Fact]
        public void AStageRunsToItsEndAndTheNextStageBegins()
        {
            LoadGameAt(0, 0);
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != null, 100));
            Stage first = StageManager.instance.currentStageInstance;

            // The large limit lets the whole first stage play out before the switch to the next
            // stage is required.
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != first, 30000));
            Assert.IsType<TheProphecy>(StageManager.instance.currentStageInstance);
            Assert.Equal(1, StagePersistence.GetPersistentLastPlayedStage());
            Assert.Equal(1, StagePersistence.GetPersistentCurrentStage());
        }

        [Fact]
        public void TheHeadlessRunPlaysInFastModeAndExportsWhatIsSaid()
        {
            string exported = Path.Combine(Application.dataPath, "TextExporter");
            // Earlier exports are deleted so the File.Exists wait sees only this run's output.
            if (Directory.Exists(exported)) Directory.Delete(exported, true);
            SystemInfo.HasGraphicsDevice = false;
            try
            {
                Scenes.RegisterAll();
                SceneManager.LoadScene("Start");
                string firstStage = Path.Combine(exported, "TodosDialogos", "01-01 Introdução.txt");

                Assert.True(Engine.RunUntil(() => File.Exists(firstStage), 30000));
                Assert.True(PlaybackManager.instance.fastMode);
                Assert.Contains("Egito passava por uma época de muitas riquezas.", File.ReadAllText(firstStage));
                Assert.True(Engine.RunUntil(() => StagePersistence.GetPersistentLastPlayedStage() == 1, 3000));
            }
            finally
            {
                SystemInfo.HasGraphicsDevice = true;
            }
        }

        [Fact]
        public void AChaptersLastStageLeadsToEndChapterAndTheGamesLastQuitsInFastMode()
        {
            // Starting on the first chapter's last stage makes InitNextStage leave for the
            // EndChapter scene rather than a next stage.
            LoadGameAt(0, StageManager.chapters[0].stages.Count - 1);
            StageManager.instance.InitNextStage();
            Engine.RunFrames(2);
            Assert.Equal("EndChapter", SceneManager.GetActiveScene().name);

            int last = StageManager.chapters.Count - 1;
            LoadGameAt(last, StageManager.chapters[last].stages.Count - 1);
            // In fast mode, the game's last stage ends the run with a quit request.
            PlaybackManager.instance.SetFastMode();
            StageManager.instance.InitNextStage();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SavedProgressPastTheLastChapterSendsThePlayerBackToStart()
        {
            LoadGameAt(0, 0);
            // chapters.Count is one past the last index, so RunCurrentStage finds no chapter and
            // returns to Start.
            StagePersistence.SetPersistentLastPlayedChapter(StageManager.chapters.Count);
            StageManager.RunCurrentStage();
            Engine.RunFrames(2);

            Assert.Equal("Start", SceneManager.GetActiveScene().name);
        }
    }
}
