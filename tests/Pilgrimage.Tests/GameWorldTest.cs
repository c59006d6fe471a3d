using System;
using System.IO;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The Game scene with The Prophecy as its stage but not running, the Egypt region and the
    /// Pharaoh's palace loaded, and Pitra handed to the player to walk near the Pharaoh, as The
    /// Prophecy does.
    /// </summary>
    public abstract class GameWorldTest : EngineTest
    {
        protected static Vector3 Destination => ScenarioManager.GetSpotPos("PharaohPalace", "NearPharaoh");

        protected static void LoadGame()
        {
            Scenes.RegisterAll();
            SceneManager.LoadScene("Game");
            Engine.Frame();
            StageManager.instance.enabled = false;
            StageManager.instance.currentStageInstance = StageManager.chapters[0].stages[1];
        }

        protected static Character SpawnPitra()
        {
            LoadGame();
            ScenarioManager.instance.StartCoroutine(ScenarioManager.LoadingRegion("Egypt", true));
            ScenarioManager.LoadScenario("PharaohPalace", true);
            Engine.RunSeconds(0.5f);
            return CharacterManager.Spawn(recipe: "Pitra", spot: "FarPharaoh", spotScenario: "PharaohPalace");
        }

        /// <summary>The player's screen command's lines.</summary>
        protected static string[] ScreenLines()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Program.Run("screen");
            Console.SetOut(console);
            return output.ToString().Split('\n');
        }

        protected static Character ControlPitra() => Control(SpawnPitra());

        protected static Character Control(Character pitra)
        {
            MoveManager.instance.StartCoroutine(MoveManager.GameplayMoving(character: pitra, spot: "NearPharaoh", spotScenario: "PharaohPalace"));
            Engine.RunSeconds(1.2f);
            return pitra;
        }
    }
}
