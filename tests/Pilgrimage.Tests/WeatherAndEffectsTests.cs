/*
 * Each test loads the Game scene through Load and changes weather, effects and lights through
 * static calls on WeatherManager, EffectManager and SpotLightController. Engine time is then
 * advanced, and the results are checked against render settings, effect objects and sounds.
 * Expected sky values come from WeatherData assets under Resources/Weathers, so the checks follow
 * those assets. The last test sets weather instantly, with times of 0, and checks that it has been
 * reset once the next stage instance replaces the first.
 */
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// A storm fades the sky to night and brings rain and lightning with their sounds; rain
    /// stops, a spawned effect is removed after its time, and a flare fades to its final brightness;
    /// the end of a stage clears the weather.
    /// </summary>
    public class WeatherAndEffectsTests : StartSceneTest
    {
        [Fact]
        public void AStormComesAndGoesAndEffectsAndFlaresRunTheirCourse()
        {
            Load<Game>("Game");
            // Weather changes start only once a stage exists and the loading screen is hidden.
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != null && !LoadingManager.IsShowing, 3000));
            var weather = WeatherManager.instance;

            WeatherManager.StartStorm(1f, 0.5f);
            Engine.RunSeconds(1.7f);
            SkyData night = Resources.Load<WeatherData>("Weathers/SoftNight").sky;
            // The expected ambient light is the asset's colour scaled by its brightness factor.
            Assert.Equal(night.ambientColor * night.ambientColorBrightness, RenderSettings.ambientLight);
            Assert.Equal(night.fogColor, RenderSettings.fogColor);
            Assert.True(weather.lightningEffect.gameObject.activeSelf);
            Assert.True(weather.rainEffect.rainSound.isPlaying);
            Assert.Equal(1f, weather.rainEffect.rainSound.volume);

            // The fire effect has a destroyTime of 1, so it is gone after the 1.2 second wait.
            // Unity's overloaded == treats a destroyed object as null, which is why the check uses
            // fire == null.
            GameObject fire = EffectManager.SpawnEffect("Fire", point: Vector3.one, destroyTime: 1f);
            Assert.NotNull(fire.GetComponent<ParticleSystem>());
            LensFlare flare = SpotLightController.AddFlare("Miracle", point: Vector3.up);
            SpotLightController.FadeFlare("Miracle", final: 3f, duration: 1f);
            WeatherManager.SetRain(false, 0.5f);
            Engine.RunSeconds(1.2f);
            Assert.True(fire == null);
            Assert.False(weather.rainEffect.gameObject.activeSelf);
            // The flare set to fade to 3 over 1 second has reached exactly 3 after 1.2 seconds.
            Assert.Equal(3f, flare.brightness);
        }

        [Fact]
        public void ASceneLoadedAgainGetsNewLightsUnderTheIdsItsLastLoadUsed()
        {
            // Both passes use the id "Again", so the second load must create new lights under an
            // id the first load already used.
            for (int load = 0; load < 2; load++)
            {
                Load<Game>("Game");
                var holder = new GameObject("Holder").transform;
                SpotLightController.AddConeLight("Again", target: holder);
                // The cone light is parented under its target, so the holder gains exactly one
                // child.
                Assert.Equal(1, holder.childCount);
                Assert.True(SpotLightController.AddFlare("Again") != null);
                Assert.True(SpotLightController.AddLight("Again") != null);
            }
        }

        [Fact]
        public void TheStagesEndClearsTheWeatherForTheNextStage()
        {
            Load<Game>("Game");
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != null, 3000));
            Stage first = StageManager.instance.currentStageInstance;
            var weather = WeatherManager.instance;
            WeatherManager.FadeSky("SoftNight", 0);
            WeatherManager.SetRain(true, 0);
            WeatherManager.SetHail(true);
            WeatherManager.SetLighting(true, time: 0);

            // The wait allows up to 30000 for the first stage to be replaced.
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance != first, 30000));
            SkyData day = Resources.Load<WeatherData>("Weathers/Sunny").sky;
            // After the stage change, fog is back to the Sunny asset's colour, with no rain, hail
            // or lightning left over.
            Assert.Equal(day.fogColor, RenderSettings.fogColor);
            Assert.False(weather.rainEffect.gameObject.activeSelf);
            Assert.False(weather.hailEffect.gameObject.activeSelf);
            Assert.False(weather.lightningEffect.gameObject.activeSelf);
        }
    }
}
