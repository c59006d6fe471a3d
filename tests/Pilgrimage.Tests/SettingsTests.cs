/*
 * Works the Start scene's settings menu with the Load, Click and Press helpers and checks what
 * Apply writes to PlayerPrefs. A new run is made by quitting, reloading PlayerPrefs and resetting
 * the Engine. The PILGRIMAGE_DATA_PATH variable picks the folder a run reads its saved data from,
 * so a second folder acts as a new user.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The title screen's settings menu saves its values on Apply, switches the texts' language
    /// (read again on the next run), and Clear Data wipes the saved progress.
    /// </summary>
    public class SettingsTests : StartSceneTest
    {
        [Fact]
        public void ApplySavesTheSettingsAndTheNextRunReadsThemInEnglish()
        {
            var start = Load<StartPanel>("Start");
            Click(start.settingsButton);
            SettingsMenu settings = start.settingsMenu;
            Assert.Equal("Aplicar", settings.applyTitle.text);
            int quality = QualitySettings.GetQualityLevel();
            // Saved as the opposite of the button's state, because the single click below toggles
            // it before Apply.
            int fullscreen = settings.fullScreenButton.isOn ? 0 : 1;

            Click(settings.soundSlider);
            // Right arrow on the focused sound slider brings it to 0.6, and left on the quality
            // slider drops one level, as the PlayerPrefs check expects.
            Press(KeyCode.RightArrow);
            Click(settings.qualitySlider);
            Press(KeyCode.LeftArrow);
            Click(settings.fullScreenButton);
            Click(settings.usa);
            Click(settings.applyButton);

            Assert.Equal("Apply", settings.applyTitle.text);
            Assert.Equal(QualitySettings.names[quality - 1], settings.qualityText.text);
            Assert.Equal((0.6f, quality - 1, fullscreen, "USA"), (PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetInt("Quality"), PlayerPrefs.GetInt("Fullscreen"), PlayerPrefs.GetString("Language")));
            Assert.True(PlayerPrefs.HasKey("Screen"));

            Application.Quit();
            // Reloading PlayerPrefs and resetting the Engine after quitting makes the next load
            // read only what was saved.
            PlayerPrefs.Reload();
            Engine.Reset();
            start = Load<StartPanel>("Start");
            Assert.Equal("The Pilgrimage", start.title.text);
            Assert.Equal("Start", Label(start.startButton));
            Assert.Equal(0.6f, AudioListener.volume);
        }

        [Fact]
        public void TheAppliedQualityAndFullScreenAreTheNextRunsNotANewUsers()
        {
            string dataFolder = Application.persistentDataPath;
            SettingsMenu settings = OpenSettingsInANewRun(dataFolder);
            Click(settings.qualitySlider);
            Press(KeyCode.LeftArrow);
            Click(settings.fullScreenButton);
            Click(settings.applyButton);
            Application.Quit();

            settings = OpenSettingsInANewRun(Path.Combine(dataFolder, "newUser"));
            // The fresh folder holds none of the applied values, so the defaults show; the first
            // folder keeps the lowered quality and the toggled fullscreen.
            Assert.Equal(("Bom", false), (settings.qualityText.text, settings.fullScreenButton.isOn));
            settings = OpenSettingsInANewRun(dataFolder);
            Assert.Equal(("Simples", true), (settings.qualityText.text, settings.fullScreenButton.isOn));
        }

        /// <summary>A new run of the player with its saved data in that folder, on the title's settings.</summary>
        static SettingsMenu OpenSettingsInANewRun(string dataFolder)
        {
            Engine.Reset();
            // Set after Engine.Reset and before PlayerPrefs.Reload, so the reload reads from that
            // folder.
            Environment.SetEnvironmentVariable("PILGRIMAGE_DATA_PATH", dataFolder);
            PlayerPrefs.Reload();
            var start = Load<StartPanel>("Start");
            Click(start.settingsButton);
            return start.settingsMenu;
        }

        [Fact]
        public void ClearDataWipesTheSavedProgress()
        {
            StagePersistence.SetPersistentCurrentChapter(3);
            var start = Load<StartPanel>("Start");
            Click(start.settingsButton);

            Click(start.settingsMenu.clearDataButton);

            // Clear Data must remove the saved chapter key, leaving the game as if starting fresh.
            Assert.False(PlayerPrefs.HasKey("CurrentChapter_"));
            Assert.True(StagePersistence.IsStartingGame);
        }
    }
}
