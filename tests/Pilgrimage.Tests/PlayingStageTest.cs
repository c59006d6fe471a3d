using System.Collections.Generic;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Tests that play a stage in the Game scene as the player loads it, in normal mode.
    /// </summary>
    public abstract class PlayingStageTest : StartSceneTest
    {
        /// <summary>The events the game's managers raise, in order.</summary>
        protected readonly List<string> events = new List<string>();

        protected void Play(int chapter, int stage)
        {
            Scenes.RegisterAll();
            StagePersistence.SetPersistentLastPlayedChapter(chapter);
            StagePersistence.SetPersistentLastPlayedStage(stage);
            SceneManager.LoadScene("Game");
            Engine.Frame();
            DialogManager.instance.onEventRaisedCallback += hash => events.Add(hash.Get("event", string.Empty));
        }

        /// <summary>Runs the stage until it hands the player a character to control.</summary>
        protected static Character Controlled()
        {
            Engine.RunUntil(() => MoveManager.IsControlling, 3000);
            return MoveManager.instance.currentCharacter;
        }
    }
}
