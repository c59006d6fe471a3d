/*
 * Loads the Start scene with default settings and checks that a DataLocalized value and the title
 * read in Portuguese. It then picks the USA flag in the settings menu and applies it. After Apply,
 * the same DataLocalized instance reads English at once, while the title changes only once the
 * scene is loaded again.
 */
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Texts come in Portuguese unless English was chosen in the settings.
    /// </summary>
    public class LocalizationManagerTests : EngineTest
    {
        [Fact]
        public void BrazilIsTheDefaultAndChoosingUsaInTheSettingsGivesEnglish()
        {
            // Built before the country changes; its later "Hello" shows that the value follows the
            // current setting when read, not the one at construction.
            var greeting = DataLocalized.Construct("Olá", "Hello");
            Scenes.RegisterAll();
            SceneManager.LoadScene("Start");
            Engine.RunSeconds(1.5f);
            var start = Object.FindObjectOfType<StartPanel>();

            Assert.Equal("A Peregrinação", start.title.text);
            Assert.Equal("Olá", greeting.LocalizedValue);

            EventSystem.Click(start.settingsButton.gameObject);
            Engine.RunSeconds(0.5f);
            EventSystem.Click(start.settingsMenu.usa.gameObject);
            Engine.Frame();
            EventSystem.Click(start.settingsMenu.applyButton.gameObject);
            Engine.Frame();

            Assert.Equal(Country.USA, SettingsMenu.GetCountry());
            Assert.Equal("Hello", greeting.LocalizedValue);
            SceneManager.LoadScene("Start");
            Engine.RunFrames(2);
            Assert.Equal("The Pilgrimage", Object.FindObjectOfType<StartPanel>().title.text);
        }
    }
}
