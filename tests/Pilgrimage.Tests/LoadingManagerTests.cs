/*
 * Checks the loading cover's timing through the static LoadingManager coroutines, with Engine
 * advancing time. Showing sets IsShowing at once and brings the background to full alpha. Hiding
 * keeps IsShowing true until its whole duration has passed.
 */
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The loading cover shows at once and hides only when its fade has ended.
    /// </summary>
    public class LoadingManagerTests : EngineTest
    {
        [Fact]
        public void ShowingThenHidingTurnsIsShowingOnThenOffAfterTheFade()
        {
            var game = new GameObject("Game", typeof(RectTransform), typeof(PlaybackManager), typeof(LoadingManager));
            Engine.FillSerializedReferences(game);
            var loading = game.GetComponent<LoadingManager>();
            loading.background.gameObject.SetActive(false);

            loading.StartCoroutine(LoadingManager.ShowingLoading(0.3f));
            Assert.True(LoadingManager.IsShowing);
            Engine.RunSeconds(0.4f);
            Assert.Equal(1f, loading.background.canvasRenderer.GetAlpha());

            loading.StartCoroutine(LoadingManager.HidingLoading(0.5f));
            // 0.4 s into the 0.5 s fade the cover still counts as showing; the next 0.2 s passes
            // the fade's end, so IsShowing turns false.
            Engine.RunSeconds(0.4f);
            Assert.True(LoadingManager.IsShowing);
            Engine.RunSeconds(0.2f);
            Assert.False(LoadingManager.IsShowing);
        }
    }
}
