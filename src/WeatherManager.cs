using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the weather effects as children and switches sky, rain, hail and lightning. The sky of
/// each weather is a WeatherData asset under Resources/Weathers, named by its id.
/// </summary>
public class WeatherManager : Singleton<WeatherManager>
{
    public CloudsEffect cloudsEffect;

    public LightningEffect lightningEffect;

    public RainEffect rainEffect;

    public HailEffect hailEffect;

    public SpotLightController spotLightController;

    IEnumerator fadingSky;

    /// <summary>
    /// Full volume of each effect sound, taken the first time it is faded, so a fade that was cut
    /// short cannot lower it for later fades.
    /// </summary>
    Dictionary<AudioSource, float> soundVolumes = new Dictionary<AudioSource, float>();

    /// <summary>
    /// Searches inactive children too, because the effects are switched off by deactivating them.
    /// </summary>
    public static T Get<T>() where T : Component
    {
        return instance.GetComponentInChildren<T>(true);
    }

    /// <summary>
    /// Not awaited: the fade runs on this manager. A newer fade stops the one still running and
    /// starts from the values it reached.
    /// </summary>
    public static void FadeSky(string skyId, float time = 2f)
    {
        var weatherData = Resources.Load<WeatherData>("Weathers/" + skyId);
        if (weatherData == null)
        {
            Debug.Log("WeatherData not found skyId=" + skyId);
            return;
        }

        if (instance.fadingSky != null)
            instance.StopCoroutine(instance.fadingSky);

        instance.fadingSky = instance.FadingSky(weatherData.sky, time);
        instance.StartCoroutine(instance.fadingSky);
    }

    /// <summary>
    /// The skybox changes at once; ambient colour, ambient intensity and fog colour lerp to the
    /// sky's values over time. Skipping the fade sets them at once.
    /// </summary>
    IEnumerator FadingSky(SkyData sky, float time)
    {
        if (PlaybackManager.instance.skipFadingSky)
            time = 0;

        RenderSettings.skybox = sky.skybox;

        var initialAmbientColor = RenderSettings.ambientLight;
        var initialFogColor = RenderSettings.fogColor;
        var initialAmbientIntensity = RenderSettings.ambientIntensity;
        var finalAmbientColor = sky.ambientColor * sky.ambientColorBrightness;

        var current = 0f;
        while (current < time)
        {
            current += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(initialAmbientColor, finalAmbientColor, current / time);
            RenderSettings.fogColor = Color.Lerp(initialFogColor, sky.fogColor, current / time);
            RenderSettings.ambientIntensity = Mathf.Lerp(initialAmbientIntensity, sky.ambientLight, current / time);
            yield return null;
        }

        RenderSettings.ambientLight = finalAmbientColor;
        RenderSettings.fogColor = sky.fogColor;
        RenderSettings.ambientIntensity = sky.ambientLight;
        fadingSky = null;
    }

    public static void SetRain(bool on, float time = 2f)
    {
        instance.StartCoroutine(instance.SwitchingEffect(instance.rainEffect.gameObject, instance.rainEffect.rainSound, on, time));
    }

    public static void SetHail(bool on)
    {
        instance.hailEffect.gameObject.SetActive(on);
    }

    /// <summary>
    /// rays are the bolts struck at the lightning spots, screen the flash in front of the camera,
    /// lightRealtime the realtime light flash. The modes are set only when enabling.
    /// </summary>
    public static void SetLighting(bool enable, bool rays = false, bool screen = true, bool lightRealtime = true, float time = 2f)
    {
        var lightning = instance.lightningEffect;

        if (enable)
        {
            lightning.SetWorld(rays);
            lightning.SetScreen(screen);
            lightning.SetLightRealtime(lightRealtime);
        }

        instance.StartCoroutine(instance.SwitchingEffect(lightning.gameObject, lightning.lightningSound, enable, time));
    }

    /// <summary>
    /// After delay, the sky fades to night while lightning and rain fade in, all over time.
    /// </summary>
    public static void StartStorm(float time, float delay)
    {
        instance.ExecuteIn(delay, () =>
        {
            FadeSky("SoftNight", time);
            SetLighting(true, time: time);
            SetRain(true, time);
        });
    }

    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);

        if (hash.Get<string>("event") == "OnFinishedStage")
        {
            SetRain(false, 0);
            SetHail(false);
            SetLighting(false, time: 0);
            FadeSky("Sunny", 0);
        }
    }

    /// <summary>
    /// Switching on starts the effect at once and raises its sound from silence over time;
    /// switching off lowers the sound to silence first and then stops the effect.
    /// </summary>
    IEnumerator SwitchingEffect(GameObject effect, AudioSource sound, bool on, float time)
    {
        if (!soundVolumes.ContainsKey(sound))
            soundVolumes.Add(sound, sound.volume);

        var volume = soundVolumes[sound];
        var initial = on ? 0f : sound.volume;
        var final = on ? volume : 0f;

        if (on)
            effect.SetActive(true);

        var current = 0f;
        while (current < time)
        {
            current += Time.deltaTime;
            sound.volume = Mathf.Lerp(initial, final, current / time);
            yield return null;
        }

        sound.volume = final;

        if (!on)
        {
            effect.SetActive(false);
            sound.volume = volume;
        }
    }
}
