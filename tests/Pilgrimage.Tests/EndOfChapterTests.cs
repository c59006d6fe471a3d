/*
 * Each test writes the saved chapter, and in one case the current chapter, through
 * StagePersistence before loading EndChapter with the base class's Load. It then ends the panel
 * with Space or a close button and runs the engine before checking the active scene and the save.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The end of a chapter names it, saves the next chapter and goes back to the title screen,
    /// or after the last chapter to the end of the game, whose Rate opens the store page; after the
    /// end the title continues to the chapters.
    /// </summary>
    public class EndOfChapterTests : StartSceneTest
    {
        [Fact]
        public void ClosingSavesTheNextChapterAndReturnsToStart()
        {
            StagePersistence.SetPersistentLastPlayedChapter(0);
            StagePersistence.SetPersistentLastPlayedStage(10);
            var panel = Load<EndChapterPanel>("EndChapter");
            // Chapter index 0 is shown one-based as Capítulo 1, with the chapter's title in stats.
            Assert.Equal("Capítulo 1 Completado!", panel.title.text);
            Assert.Equal("Moisés no Egito", panel.stats.text);

            Press(KeyCode.Space);
            Engine.RunSeconds(1.5f);

            Assert.Equal("Start", Scene);
            // The save moves to chapter 1, the one after 0, at stage 0, replacing the stage 10
            // written above.
            Assert.Equal((1, 0), (StagePersistence.GetPersistentLastPlayedChapter(), StagePersistence.GetPersistentLastPlayedStage()));
        }

        [Fact]
        public void AfterTheEndOfTheGameTheTitleContinuesToTheChapters()
        {
            int last = StageManager.chapters.Count - 1;
            StagePersistence.SetPersistentCurrentChapter(last);
            StagePersistence.SetPersistentLastPlayedChapter(last);
            Load<EndChapterPanel>("EndChapter");
            Press(KeyCode.Space);
            Engine.RunSeconds(1.5f);

            var start = Load<StartPanel>("Start");
            Assert.Equal("Continuar", Label(start.startButton));
        }

        [Fact]
        public void AfterTheLastChapterTheEndOfTheGameRatesAndCloses()
        {
            StagePersistence.SetPersistentLastPlayedChapter(StageManager.chapters.Count - 1);
            var log = new List<string>();
            // Log messages are collected from here on so the rate button's store request can be
            // found; the handler is removed before the assertion.
            Application.LogCallback collect = (text, trace, type) => log.Add(text);
            Application.logMessageReceived += collect;
            var panel = Load<EndChapterPanel>("EndChapter");
            Click(panel.closeButton);
            Engine.RunSeconds(1.5f);
            Assert.Equal("EndGame", Scene);

            var end = Object.FindObjectOfType<EndGamePanel>();
            Click(end.rateButton);
            Engine.RunSeconds(1.5f);
            Application.logMessageReceived -= collect;
            Assert.Contains("Application.OpenURL market://details?id=" + Application.identifier, log);

            Click(end.closeButton);
            Engine.RunSeconds(1f);
            Assert.Equal("Start", Scene);
        }
    }
}
