using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Escape on the title screen opens the exit menu; No closes it with time running, and Escape
    /// opens it again; a second Escape or Yes quits.
    /// </summary>
    public class ExitMenuTests : StartSceneTest
    {
        [Fact]
        public void EscapeOpensTheMenuNoClosesItEscapeOpensItAgainYesQuits()
        {
            var start = Load<StartPanel>("Start");
            ExitMenu exit = start.exitMenu;
            Press(KeyCode.Escape);
            Assert.True(exit.gameObject.activeSelf);
            Assert.Equal("Deseja Sair do Jogo?", exit.titleText.text);

            Time.timeScale = 0; // as ExitMenu.Show() leaves it
            Click(exit.confirmNo);
            Engine.RunSeconds(0.5f);
            Assert.False(exit.gameObject.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.False(Engine.QuitRequested);

            Press(KeyCode.Escape);
            Assert.True(exit.gameObject.activeSelf);
            Assert.False(Engine.QuitRequested);
            Click(exit.confirmYes);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void EscapeInTheOpenMenuQuits()
        {
            Load<StartPanel>("Start");
            Press(KeyCode.Escape);
            Press(KeyCode.Escape);
            Assert.True(Engine.QuitRequested);
        }
    }
}
