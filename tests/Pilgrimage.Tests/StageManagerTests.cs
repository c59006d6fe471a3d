/*
 * Checks StageManager's static chapter list against the chapter files and the saved progress kept
 * by StagePersistence. Each chapter's nextChapter must name the following chapter, the last
 * chapter's must be empty, and the class names of its stage instances must match the chapter data.
 * The other tests show that running a stage writes only the last-played indices. They also show
 * that GetCurrentStage clamps saved indices past the end and writes the clamped values back.
 */
using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The spine: chapters built from the chapter files in their next_chapter chain, stages found by
    /// class name, and the saved progress that running a stage moves.
    /// </summary>
    public class StageManagerTests : EngineTest
    {
        [Fact]
        public void ChaptersFollowTheNextChapterChainAndResolveTheirStagesByClassName()
        {
            var chapters = StageManager.chapters;

            Assert.Equal(StageManager.LoadChaptersData().Count, chapters.Count);
            for (int i = 0; i < chapters.Count; i++)
            {
                // With three chapters, indices 0 and 1 must name their successors and index 2 must
                // hold string.Empty.
                Assert.Equal(i + 1 < chapters.Count ? chapters[i + 1].name : string.Empty, chapters[i].nextChapter);
                Assert.NotEmpty(chapters[i].stages);
                Assert.Equal(chapters[i].chapterData.stages, chapters[i].stages.Select(s => s.GetType().Name));
            }
        }

        [Fact]
        public void RunningAStageMovesSavedProgressForwardOnly()
        {
            Scenes.RegisterAll();
            StagePersistence.SetPersistentLastPlayedChapter(1);
            StagePersistence.SetPersistentLastPlayedStage(1);
            SceneManager.LoadScene("Game");
            Assert.True(Engine.RunUntil(() => StageManager.instance != null && StageManager.instance.currentStageInstance != null, 10));

            Assert.Equal(1, StagePersistence.GetPersistentCurrentChapter());
            Assert.Equal(1, StagePersistence.GetPersistentCurrentStage());

            // Running stage 2 of chapter 0 sets the last-played position to 0 and 2, while the
            // current position of 1 and 1 stays put.
            StageManager.instance.RunStage(StageManager.chapters[0].stages[2].GetType().Name, false);

            Assert.Equal(0, StagePersistence.GetPersistentLastPlayedChapter());
            Assert.Equal(2, StagePersistence.GetPersistentLastPlayedStage());
            Assert.Equal(1, StagePersistence.GetPersistentCurrentChapter());
            Assert.Equal(1, StagePersistence.GetPersistentCurrentStage());
        }

        [Fact]
        public void GetCurrentStageClampsTooLargeSavedIndicesAndSavesThem()
        {
            StagePersistence.SetPersistentCurrentChapter(99);
            StagePersistence.SetPersistentCurrentStage(99);
            Chapter last = StageManager.chapters.Last();

            // Saved indices of 99 exceed both counts, so the last stage of the last chapter comes
            // back and its indices are saved.
            Assert.Same(last.stages.Last(), StageManager.GetCurrentStage());
            Assert.Equal(StageManager.chapters.Count - 1, StagePersistence.GetPersistentCurrentChapter());
            Assert.Equal(last.stages.Count - 1, StagePersistence.GetPersistentCurrentStage());
        }
    }
}
