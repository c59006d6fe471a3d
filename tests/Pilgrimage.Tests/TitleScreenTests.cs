/*
 * Loads the Start scene and checks the start button's label against the saved progress, where the
 * button leads, and the games-service sign-in coroutine. With no progress, Start stays on the
 * Start scene during the fade, then loads Game at stage 01-01. Saved progress turns the button
 * into Continue, which hides the panel and lists every chapter. The sign-in test steps the
 * coroutine once by hand.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The title screen reads Start or Continue from the saved progress; Start fades out
    /// and loads the first stage, Continue opens the chapter list; the games service is asked to sign in.
    /// </summary>
    public class TitleScreenTests : StartSceneTest
    {
        [Fact]
        public void NewGameStartFadesThenPlaysTheFirstStage()
        {
            var start = Load<StartPanel>("Start");
            Assert.Equal("A Peregrinação", start.title.text);
            Assert.Equal("Começar", Label(start.startButton));

            Click(start.startButton);
            Engine.RunSeconds(1.5f);
            // The scene changes only after the fade, so 1.5 s in it is still Start.
            Assert.Equal("Start", Scene);

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<StageManager>()?.currentStageInstance != null, 3000));
            Assert.Equal("Game", Scene);
            Assert.Equal("01-01", StageManager.GetCurrentStageId);
        }

        [Fact]
        public void ContinueWithSavedProgressListsTheChapters()
        {
            StagePersistence.SetPersistentCurrentChapter(1);
            StagePersistence.SetPersistentLastPlayedChapter(1);
            var start = Load<StartPanel>("Start");
            Assert.Equal("Continuar", Label(start.startButton));

            Click(start.startButton);
            Engine.RunSeconds(1f);

            Assert.False(start.gameObject.activeSelf);
            var chapters = Under<ChapterUI>(start.chaptersPanel.chaptersParent);
            Assert.Equal(StageManager.chapters.Count, chapters.Length);
            Assert.Equal(new[] { "Moisés no Egito", "Moisés em Midiã" }, chapters.Take(2).Select(c => c.title.text));
            // With current chapter 1 saved, only chapter 0 shows its checkmark.
            Assert.True(chapters[0].checkmark.activeSelf);
            Assert.False(chapters[1].checkmark.activeSelf);
            Assert.Equal("Start", Scene);
        }

        [Fact]
        public void SignInIsRequestedAndItsAnswerEndsTheWait()
        {
            Load<StartPanel>("Start");
            IEnumerator signIn = Object.FindObjectOfType<GPGSManager>().LoggingIn();

            Assert.True(signIn.MoveNext());
            // The first yield is a CustomYieldInstruction that has already stopped waiting, so the
            // wait ends at once while the user stays signed out.
            Assert.False(((CustomYieldInstruction)signIn.Current).keepWaiting);
            Assert.False(Social.localUser.authenticated);
        }
    }
}
