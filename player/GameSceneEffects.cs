using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's statistics and reports, sound and music, weather and effects, and
    /// the loading screen.</summary>
    public static partial class Scenes
    {
        static void BuildEffectsParts(Transform game)
        {
            Get<SoundManager>(game).soundDatas = new System.Collections.Generic.List<SoundData>(Resources.LoadAll<SoundData>("Sounds"));
            // The report buttons, each tinted through its own Image.
            foreach (System.Type reporter in new[] { typeof(ErrorReporter), typeof(PerfomanceReporter) })
            {
                var button = UI(reporter.Name, game, typeof(Image), typeof(Button), reporter).GetComponent<Button>();
                button.targetGraphic = button.GetComponent<Image>();
            }
        }

        static void FinishEffectsParts(Transform game)
        {
            Get<SoundManager>(game).backgroundMusic.gameObject.AddComponent<AudioSource>();
            var statistics = Get<StatisticsManager>(game);
            statistics.fpsCounter.gameObject.AddComponent<Text>();
            statistics.performanceCounter.gameObject.AddComponent<Text>();
            var weather = Get<WeatherManager>(game);
            // Rain and hail fall as particles.
            foreach (Component effect in new Component[] { weather.rainEffect, weather.hailEffect })
                effect.gameObject.AddComponent<ParticleSystem>();
            foreach (Component effect in new Component[] { weather.rainEffect, weather.hailEffect, weather.lightningEffect })
                effect.gameObject.SetActive(false);
            // The effects' sounds: rain and hail loop while their effect is on, thunder plays once.
            foreach (AudioSource sound in new[] { weather.rainEffect.rainSound, weather.hailEffect.hailSound, weather.lightningEffect.lightningSound })
            {
                sound.clip = new AudioClip { name = sound.name };
                sound.loop = sound != weather.lightningEffect.lightningSound;
            }
            // A bolt's line, and what the effects copy: prefabs, not objects of the scene.
            var lightning = weather.lightningEffect;
            new GameObject("Bolt", typeof(LineRenderer)).transform.SetParent(lightning.worldLightning.transform, false);
            lightning.particlesStrikePrefab = EffectPrefab(lightning.particlesStrikePrefab, typeof(ParticleSystem));
            weather.cloudsEffect.cloudPrefab = EffectPrefab(weather.cloudsEffect.cloudPrefab, typeof(ParticleSystem));
            var lights = weather.spotLightController;
            lights.spotLightPrefab = EffectPrefab(lights.spotLightPrefab.gameObject, typeof(Light)).GetComponent<Light>();
            lights.coneLightOPrefab = EffectPrefab(lights.coneLightOPrefab, typeof(MeshRenderer));
            lights.flare = EffectPrefab(lights.flare.gameObject, typeof(LensFlare)).GetComponent<LensFlare>();
        }

        static GameObject EffectPrefab(GameObject filled, System.Type component)
        {
            string name = filled.name;
            Object.DestroyImmediate(filled);
            return Engine.BuildPrefab(name, component);
        }
    }
}
