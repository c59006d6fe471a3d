/*
 * Checks the minimap and the world view while Pitra is controlled, using the GameWorldTest
 * helpers. The first test clicks the mobile buttons by hierarchy path, checks which side the
 * destination icon is on, and zooms the radar with the wheel. It also captures Unity's log to find
 * the analytics line for the world view. The second test compares the screen lines of both views,
 * and the third runs WorldMapManager's location coroutine directly.
 */
using System.Collections.Generic;
using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// While a character walks, the minimap shows the destination's marker where it lies from
    /// the character, and the world view opens with the markers of the walk and closes again; the
    /// player's screen tells where each marker stands; a stage's map shows its Location.
    /// </summary>
    public class MinimapAndWorldViewTests : GameWorldTest
    {
        [Fact]
        public void TheMinimapAndTheWorldViewShowTheMarkersOfTheWalk()
        {
            Character pitra = ControlPitra();
            Assert.True(MinimapManager.instance.IsShowingUI);
            EventSystem.Click(GameObject.Find("Game/MinimapManager/MobileUI/showMinimap"));
            Engine.RunSeconds(0.5f);
            Assert.True(MinimapManager.instance.minimap.gameObject.activeInHierarchy);
            Image destination = MinimapManager.instance.minimap.GetComponentsInChildren<Image>().Single(i => i.name == "Destination icon");
            // Negative x and positive y place the icon up and to the left of the minimap's centre,
            // the side the destination lies on from Pitra.
            Assert.True(destination.rectTransform.anchoredPosition.x < 0f && destination.rectTransform.anchoredPosition.y > 0f);
            float radar = MinimapManager.instance.minimap.radarDistance;
            // A positive scroll must shrink the radar distance; the two frames give the input time
            // to reach the minimap.
            Input.Scroll(3f);
            Engine.RunFrames(2);
            Assert.True(MinimapManager.instance.minimap.radarDistance < radar);

            var logs = new List<string>();
            // The handler is added just around the click and its wait, then removed, so later log
            // messages don't land in this list.
            Application.LogCallback log = (text, stack, type) => logs.Add(text);
            Application.logMessageReceived += log;
            EventSystem.Click(GameObject.Find("Game/MinimapManager/MobileUI/worldViewButton"));
            Engine.RunSeconds(1.5f);
            Application.logMessageReceived -= log;
            Assert.Contains("Analytics ShowWorldView {StageId=01-02}", logs);
            Assert.True(WorldViewManager.instance.worldMap.activeSelf);
            Assert.True(WorldViewLocations.HasMarker("Current") && WorldViewLocations.HasMarker("Destination"));
            var current = WorldViewManager.instance.worldMap.GetComponentsInChildren<WorldViewLocationUI>().Single(m => m.target == pitra.transform);
            // Pitra's marker lies within one unit of the world map's origin, so the world view is
            // centred on the controlled character.
            Assert.True(current.transform.localPosition.magnitude < 1f);
            Assert.False(MoveManager.instance.movementUI.IsShowingUI || MinimapManager.instance.IsShowingUI);

            EventSystem.Click(GameObject.Find("Game/WorldViewManager/worldMap/backButton"));
            Engine.RunSeconds(1.5f);
            Assert.False(WorldViewManager.instance.worldMap.activeSelf);
            Assert.True(MoveManager.instance.movementUI.IsShowingUI && MinimapManager.instance.IsShowingUI);

            EventSystem.Click(GameObject.Find("Game/MinimapManager/MobileUI/hideMinimap"));
            Engine.RunSeconds(0.6f);
            Assert.False(MinimapManager.instance.minimap.gameObject.activeSelf);
        }

        [Fact]
        public void TheScreenTellsWhereTheMinimapsAndTheWorldViewsMarkersStand()
        {
            // Runs a command through Program, waits 1.5 s for the UI to settle, and returns the
            // screen's current lines.
            string[] Screen(string command)
            {
                Program.Run(command);
                Program.Run("wait 1.5");
                return ScreenLines();
            }

            ControlPitra();
            string[] minimap = Screen("click Game/MinimapManager/MobileUI/showMinimap");
            // The text after the "destination: " prefix is the position that both views must
            // report for their destination marker.
            string where = minimap.Single(l => l.StartsWith("destination: ")).Substring("destination: ".Length);
            Assert.Contains("Game/MinimapManager/MobileUI/MiniMap/Destination icon: [Destination] " + where, minimap);
            string[] worldView = Screen("click Game/MinimapManager/MobileUI/worldViewButton");
            // The world view's destination marker, under its Locations parent, must end with the
            // same position text as the minimap's icon.
            Assert.Contains(worldView, l => l.Contains("/Locations/WorldViewLocationTarget_id_") && l.EndsWith("] " + where));
        }

        [Fact]
        public void AStagesMapShowsItsLocationForItsShowingTime()
        {
            LoadGame();
            WorldMapManager map = WorldMapManager.instance;
            map.StartCoroutine(WorldMapManager.ShowingLocation(StageManager.instance.currentStageInstance));
            Assert.True(map.worldMap.activeSelf);
            Assert.Equal("Egypt", map.locationText.text);
            Assert.Equal(new[] { "Egypt" }, map.markersParent.Cast<Transform>().Where(m => m.gameObject.activeSelf).Select(m => m.name));
            // Waiting 0.1 s past showingTime lets the coroutine finish and hide the map.
            Engine.RunSeconds(map.showingTime + 0.1f);
            Assert.False(map.worldMap.activeSelf);
        }
    }
}
