/*
 * Creates, looks up and removes lights, cone lights and lens flares by string id, and animates
 * flare brightness and a growing point light. The three dictionaries are static, so ids are shared
 * by every controller and outlive any one instance. Prefabs come from the controller that
 * WeatherManager returns. Add methods return the existing object for an id that is still alive,
 * while an entry whose object was destroyed compares equal to null and is replaced. FadeFlare runs
 * its coroutine on WeatherManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpotLightController : MonoBehaviour
{
    public Light spotLightPrefab;

    public GameObject coneLightOPrefab;

    public LensFlare flare;

    private static Dictionary<string, Light> spotLights = new Dictionary<string, Light>();

    private static Dictionary<string, GameObject> coneLights = new Dictionary<string, GameObject>();

    private static Dictionary<string, LensFlare> flares = new Dictionary<string, LensFlare>();

    /// <summary>
    /// Looked up through WeatherManager on every access, not cached.
    /// </summary>
    public static SpotLightController instance
    {
        get { return WeatherManager.Get<SpotLightController>(); }
    }

    public static void AddConeLight(string id, string toNickname = "", Transform target = null, Vector3 offset = new Vector3(), Vector3 sizev = new Vector3())
    {
        // A nickname replaces any target passed in.
        if (toNickname != string.Empty)
            target = CharacterManager.FindCharacter(toNickname).transform;

        if (coneLights.ContainsKey(id) && coneLights[id] != null)
        {
            Debug.Log("ConeLight Already Exists id=" + id);
            return;
        }

        var obj = GameObject.Instantiate(WeatherManager.Get<SpotLightController>().coneLightOPrefab);
        // Indexer assignment rather than Add, so an id whose earlier cone was destroyed is
        // overwritten without throwing.
        coneLights[id] = obj;
        obj.gameObject.SetActive(true);
        // After parenting, offset is a local position relative to the target. With no target it is
        // a world position.
        obj.transform.SetParent(target);
        obj.transform.localPosition = offset;
        // A zero sizev means unspecified and gives unit scale.
        obj.transform.localScale = sizev == new Vector3() ? Vector3.one : sizev;
    }

    public static LensFlare AddFlare(string id = "", string toNickname = "", Vector3 point = new Vector3(), Transform target = null, Vector3 offset = new Vector3(), float brightness = 1)
    {
        // An existing live flare is returned unchanged, and the new arguments are ignored.
        if (flares.ContainsKey(id) && flares[id] != null)
        {
            Debug.Log("SpotLight Already Exists id=" + id);
            return flares[id];
        }
        if (toNickname != string.Empty)
            target = CharacterManager.FindCharacter(toNickname).transform;

        // The target's position replaces point, and then offset is added, so offset is in world
        // axes here.
        if (target != null)
            point = target.position;

        point += offset;

        var flarePrefab = WeatherManager.Get<SpotLightController>().flare;
        var flare = GameObject.Instantiate(flarePrefab);
        flare.gameObject.SetActive(true);
        flare.transform.position = point;

        // Parenting after placement keeps the world position and makes the flare follow the
        // target.
        if (target != null)
            flare.transform.SetParent(target);

        flare.name = id;
        flare.brightness = brightness;
        flares[id] = flare;

        return flare;
    }

    public static void FadeFlare(string id = "", float initial = -1, float final = 2, float duration = 2)
    {
        WeatherManager.instance.StartCoroutine(FadingFlare(id, initial, final, duration));
    }

    public static IEnumerator FadingFlare(string id = "", float initial = -1, float final = 2, float duration = 2)
    {
        if (!flares.ContainsKey(id))
        {
            print("flare does not exist! id=" + id);
            yield break;
        }

        var flare = flares[id];

        // -1 means start from the flare's present brightness.
        if (initial == -1)
            initial = flare.brightness;

        // Fast playback makes the duration zero, which skips the loop and jumps straight to the
        // final brightness.
        if (PlaybackManager.instance.fastMode)
            duration = 0;

        var current = duration;
        while (current > 0)
        {
            yield return new WaitForEndOfFrame();
            current -= Time.deltaTime;
            // current / duration falls from 1 to 0, moving brightness from initial to final. With
            // initial 1, final 2 and duration 2, after 0.5 s t is 0.75 and brightness is 1.25.
            // Mathf.Lerp clamps t, so an overshoot below zero gives final.
            flare.brightness = Mathf.Lerp(final, initial, current / duration);
        }
        // Ensures the final value even when the loop never ran, as with a zero duration.
        flare.brightness = Mathf.Lerp(initial, final, 1);
    }

    public static Light AddLight(string id = "", string spot = "", string spotScenario = "", Transform target = null, Vector3 point = new Vector3(), Vector3 rotation = new Vector3(), bool followTarget = false, string toNicknameTarget = "", float angle = 60, Vector3 offset = new Vector3(), LightType lightType = LightType.Spot, float intensity = 5, float range = 10, string color = "", LightRenderMode lightRenderMode = LightRenderMode.Auto)
    {
        // An existing live light is returned as is, and none of the new settings are applied.
        if (spotLights.ContainsKey(id) && spotLights[id] != null)
        {
            Debug.Log("SpotLight Already Exists id=" + id);
            return spotLights[id];
        }

        // The scenario spot position is used only when both names are given.
        if (spot != string.Empty && spotScenario != string.Empty)
            point = ScenarioManager.GetSpotPos(spotScenario, spot);

        if (toNicknameTarget != string.Empty)
            target = CharacterManager.FindCharacter(toNicknameTarget).transform;

        var light = GameObject.Instantiate(instance.spotLightPrefab);
        spotLights[id] = light;
        light.gameObject.SetActive(true);
        light.gameObject.name = id;
        light.spotAngle = angle;
        light.type = lightType;
        light.intensity = intensity;
        light.range = range;
        light.renderMode = lightRenderMode;

        if (color != string.Empty)
            light.color = ColorHelper.ParseColor(color);

        if (target != null)
        {
            light.transform.position = target.position;

            if (followTarget)
                light.transform.SetParent(target);
        }
        // A zero vector means unset, so a non-zero point overrides the target's position. Offset
        // is then added to whichever position won, and a zero rotation leaves the prefab's
        // rotation.
        if (point != new Vector3())
            light.transform.position = point;

        light.transform.position += offset;

        if (rotation != new Vector3())
            light.transform.eulerAngles = rotation;

        return light;
    }

    public static void ModifyLight(string id = "", Light light = null, float intensity = -1)
    {
        // A non-empty id takes precedence over the light argument, and an intensity of -1 leaves
        // the light unchanged.
        if (id != string.Empty)
            light = Get(id);

        if (light == null)
            return;

        if (intensity != -1)
            light.intensity = intensity;
    }

    public static Light Get(string id)
    {
        if (!spotLights.ContainsKey(id))
        {
            Debug.Log("SpotLight Dont Exists id=" + id);
            return null;
        }

        return spotLights[id];
    }

    public static void RemoveAll()
    {
        // Keys are copied first because Remove changes the dictionary during the loop.
        var array = spotLights.Keys.ToArray();
        foreach (var id in array)
        {
            Remove(id);
        }
    }

    public static void Remove(string id)
    {
        if (!spotLights.ContainsKey(id))
        {
            Debug.Log("SpotLight.Remove failed, Dont Exists id=" + id);
            return;
        }

        // The id of a destroyed light is still removed.
        if (spotLights[id] != null)
            GameObject.Destroy(spotLights[id].gameObject);

        spotLights.Remove(id);
    }

    public static IEnumerator LightingEverything(string nickname = "", Vector3 offset = new Vector3(), float duration = 5, float initialIntensity = 10, float initialRange = 5, float finalIntensity = 200, float finalRange = 200)
    {
        // Registers a point light under "LightEverything" plus the nickname, placed at that
        // character plus offset. A second call with the same nickname gets the existing light
        // back.
        var light = AddLight($"LightEverything{nickname}", string.Empty, string.Empty, null, new Vector3(), new Vector3(), false, nickname, 60, offset, LightType.Point, initialIntensity, initialRange);

        if (PlaybackManager.instance.fastMode)
            duration = 0;

        var time = 0f;
        while (true)
        {
            // With the defaults, after 2.5 of 5 seconds the intensity is Lerp(10, 200, 0.5) = 105
            // and the range is 102.5. Once time passes duration, the final values are set and the
            // loop ends.
            if (time > duration)
            {
                light.intensity = Mathf.Lerp(initialIntensity, finalIntensity, 1);
                light.range = Mathf.Lerp(initialRange, finalRange, 1);
                break;
            }

            time += Time.deltaTime;
            // With a zero duration in fast mode, a positive time divided by zero is infinite and
            // Mathf.Lerp clamps it to 1, so the first frame already shows the final values.
            light.intensity = Mathf.Lerp(initialIntensity, finalIntensity, time / duration);
            light.range = Mathf.Lerp(initialRange, finalRange, time / duration);
            yield return new WaitForEndOfFrame();
        }
    }
}
