using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// A stage plays its region's music; opening the menu plays its sound by name and fades
    /// the music out, closing it fades the music back in.
    /// </summary>
    public class SoundTests : StartSceneTest
    {
        [Fact]
        public void TheMenuFadesTheStageMusicOutAndBackAndPlaysItsSound()
        {
            Load<Game>("Game");
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != null && !LoadingManager.IsShowing, 3000));
            Engine.RunSeconds(1f);
            AudioSource music = SoundManager.instance.backgroundMusic.audioSource;
            Assert.Same(SoundManager.GetAudioData("Egypt").clip, music.clip);
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal(0.5f, music.volume);

            Click(MenuManager.instance.showButton);
            AudioSource confirm = SoundManager.instance.soundsParent.Find("Confirm").GetComponent<AudioSource>();
            Assert.True(confirm.isPlaying);
            Assert.Equal(0.5f, confirm.volume);
            Engine.RunSeconds(1f);
            Assert.False(music.isPlaying);
            Assert.Equal(0f, music.volume);

            Click(MenuManager.instance.backButton);
            Engine.RunSeconds(1f);
            Assert.True(music.isPlaying);
            Assert.Equal(0.5f, music.volume);
        }
    }
}
