/*
 * Loads the Start scene through SceneManager and clicks with EventSystem.Click, without the
 * start-scene helpers. It compares the chapter entries with StageManager.chapters and follows one
 * chosen entry into the Game scene.
 */
using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Continue on the title screen opens the chapter list; a chapter chosen there loads the game.
    /// </summary>
    public class ChaptersPanelTests : EngineTest
    {
        [Fact]
        public void ListsTheChaptersAndLoadsTheChosenOne()
        {
            Scenes.RegisterAll();
            StagePersistence.SetPersistentCurrentChapter(2);
            StagePersistence.SetPersistentLastPlayedChapter(2);
            StagePersistence.SetPersistentLastPlayedStage(1);
            SceneManager.LoadScene("Start");
            Engine.RunSeconds(1.5f);
            var start = Object.FindObjectOfType<StartPanel>();

            EventSystem.Click(start.startButton.gameObject);
            Engine.RunSeconds(0.5f);
            ChapterUI[] entries = start.chaptersPanel.chaptersParent.GetComponentsInChildren<ChapterUI>();
            Assert.Equal(StageManager.chapters.Select(c => c.chapterData.title_bra), entries.Select(e => e.title.text));
            // With current chapter 2, only entries 0 and 1 are expected to show a checkmark.
            Assert.Equal(StageManager.chapters.Select((c, i) => i < 2), entries.Select(e => e.checkmark.activeSelf));

            // Entry 4 is not the last played chapter 2, so it is expected to start at stage 0.
            // Start is still active half a second later, and Game within RunUntil's limit of 30.
            EventSystem.Click(entries[4].button.gameObject);
            Engine.RunSeconds(0.5f);
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Game", 30));
            Assert.Equal(4, StagePersistence.GetPersistentLastPlayedChapter());
            Assert.Equal(0, StagePersistence.GetPersistentLastPlayedStage());
        }
    }
}
