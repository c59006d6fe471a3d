/*
 * Drives the Start scene with the base class's Load, Click and Under helpers and runs the engine a
 * set number of seconds after each click. It then checks the active scene and the last played
 * chapter and stage in StagePersistence.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The stage guide lists a chapter's stages and loads one on a second click; the chapter list
    /// resumes the last played chapter at its saved stage and starts any other at its first.
    /// </summary>
    public class ChapterChoiceTests : StartSceneTest
    {
        [Fact]
        public void StageGuideLoadsAStageOnTheSecondClick()
        {
            var start = Load<StartPanel>("Start");
            Click(start.stageGuideButton);
            StageGuide guide = start.stageGuide;
            Click(Under<Button>(guide.chaptersParent)[2]);

            Button[] stages = Under<Button>(guide.stagesParent);
            Assert.Equal(StageManager.chapters[2].stages.Count, stages.Length);
            Assert.Equal("2. Primeira Praga", Label(stages[1]));
            // One click on a stage keeps the Start scene, even after two seconds.
            Click(stages[1]);
            Engine.RunSeconds(2f);
            Assert.Equal("Start", Scene);

            // Clicking the same stage again loads Game and saves chapter 2, stage 1, which is the
            // zero-based index of the second stage.
            Click(stages[1]);
            Engine.RunSeconds(1.5f);
            Assert.Equal("Game", Scene);
            Assert.Equal((2, 1), (StagePersistence.GetPersistentLastPlayedChapter(), StagePersistence.GetPersistentLastPlayedStage()));
        }

        /// <summary>
        /// Chapter 1 is the last played one, so it resumes at its saved stage 4; chapter 2 is the
        /// current chapter but not the last played, so it starts at stage 0.
        /// </summary>
        [Theory]
        [InlineData(1, 4)]
        [InlineData(2, 0)]
        public void ChapterListResumesOnlyTheLastPlayedChapter(int chapter, int stage)
        {
            StagePersistence.SetPersistentCurrentChapter(2);
            StagePersistence.SetPersistentLastPlayedChapter(1);
            StagePersistence.SetPersistentLastPlayedStage(4);
            var start = Load<StartPanel>("Start");
            Click(start.startButton);

            Click(Under<ChapterUI>(start.chaptersPanel.chaptersParent)[chapter]);
            Engine.RunSeconds(1.5f);

            Assert.Equal("Game", Scene);
            Assert.Equal((chapter, stage), (StagePersistence.GetPersistentLastPlayedChapter(), StagePersistence.GetPersistentLastPlayedStage()));
        }
    }
}
