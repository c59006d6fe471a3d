using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Tests that start where the player starts: the game's scenes registered, then a scene loaded
    /// and driven with the host's clicks and keys.
    /// </summary>
    public abstract class StartSceneTest : EngineTest
    {
        protected static T Load<T>(string scene) where T : Component
        {
            Scenes.RegisterAll();
            SceneManager.LoadScene(scene);
            Engine.RunFrames(2);
            return Object.FindObjectOfType<T>();
        }

        protected static void Click(Component target)
        {
            EventSystem.Click(target.gameObject);
            Engine.RunFrames(2);
        }

        protected static void Press(KeyCode key)
        {
            Input.PressKey(key);
            Engine.RunFrames(2);
        }

        protected static string Label(Component button) => button.GetComponentInChildren<Text>().text;

        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static T[] Under<T>(Transform parent) where T : Component =>
            parent.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToArray();
    }
}
