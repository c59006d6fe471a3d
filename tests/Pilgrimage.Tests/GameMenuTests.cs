/*
 * Plays a stage through the PlayingStageTest helpers and drives the in-game menu with clicks and
 * arrow keys. It checks the menu's help text, the events and analytics lines it sends, the time
 * scale, the saved preferences and the chunk radius that the view setting picks. Log lines are
 * caught by a handler added after the stage starts, so only lines logged from then on are checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The in-game menu opens with the stage's help (and sends its help event) and closes with
    /// every panel in it; its settings save the volume, the camera speed and the third-person view.
    /// </summary>
    public class GameMenuTests : PlayingStageTest
    {
        [Fact]
        public void TheMenuShowsTheStagesHelpAndSavesItsSettings()
        {
            // The expected help texts are the USA ones, so the language preference is set before
            // the stage plays.
            PlayerPrefs.SetString("Language", "USA");
            Play(0, 1);
            Controlled();
            var log = new List<string>();
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            MenuManager menu = MenuManager.instance;

            Click(menu.showButton);
            Assert.Contains("OnShowMenu", events);
            Assert.Equal(0f, Time.timeScale);
            HelpBook help = menu.GetComponentInChildren<HelpBook>();
            Assert.Equal("Cena : The Prophecy\n\nResumo: The Oracle bring a revelation to the Pharaoh which terrorize the hebrews", help.aboutStage.text);
            Assert.Equal("Move near the Pharaoh to see the oracle", help.helpstage.text);
            Assert.Contains("Analytics ClickedHelpStage {StageId=01-02}", log);

            Click(menu.settingsButton);
            SettingsGame settings = menu.settingsGame;
            // The expected volume is one 0.1 step below the slider's start, which LeftArrow takes
            // off once the slider is focused; from 1.0 it is 0.9, and ToString("00") shows it as
            // "90%".
            float volume = settings.soundSlider.value - 0.1f;
            Click(settings.soundSlider);
            Press(KeyCode.LeftArrow);
            Click(settings.controlCam);
            Press(KeyCode.RightArrow);
            Click(settings.toggle3rdPerson);
            // The labels, and then all three saved preferences, are compared as tuples, so one
            // mismatch reports the whole set.
            Assert.Equal(((volume * 100f).ToString("00") + "%", "2.4"), (settings.soundText.text, settings.controlCamText.text));
            Assert.Equal((volume, 2.4f, (int)CamViewMode.ThirdPerson), (PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetFloat("CameraRotationOn"), PlayerPrefs.GetInt("CamViewMode")));
            // The third person's nearer chunk radius goes back to the default with the panoramic view.
            Assert.Equal(40f, ChunkController.instance.settings.updateRadiusFar);
            Click(settings.toggle3rdPerson);
            Assert.Equal(50f, ChunkController.instance.settings.updateRadiusFar);

            Click(menu.backButton);
            // The menu closes over time, so a second runs before its panels and time scale are
            // checked.
            Engine.RunSeconds(1f);
            Assert.Contains("OnHideMenu", events);
            Assert.False(menu.window.gameObject.activeSelf || settings.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void EachOpeningOfTheMenuShowsAndCountsTheHelpOfTheStageThen()
        {
            PlayerPrefs.SetString("Language", "USA");
            Play(0, 0);
            var log = new List<string>();
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            MenuManager menu = MenuManager.instance;

            Engine.RunSeconds(3f);
            Click(menu.showButton);
            Click(menu.backButton);
            // The menu is opened and closed during stage 01-01, and then the run waits up to 3000
            // frames for 01-02 before opening it again.
            Assert.True(Engine.RunUntil(() => StageManager.GetCurrentStageId == "01-02", 3000));
            Click(menu.showButton);
            Assert.StartsWith("Cena : The Prophecy", menu.GetComponentInChildren<HelpBook>().aboutStage.text);
            // Each opening logs its own line, in order, with the stage id current at that moment.
            Assert.Equal(new[] { "Analytics ClickedHelpStage {StageId=01-01}", "Analytics ClickedHelpStage {StageId=01-02}" },
                log.Where(message => message.Contains("ClickedHelpStage")));
        }
    }
}
