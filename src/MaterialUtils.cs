/*
 * Animates Unity material values over time through extension methods. The IEnumerator methods are
 * coroutine bodies: each writes an interpolated value per step and finishes by writing the exact
 * end value. The void Lerp… and Fade… methods only start those bodies on a MonoBehaviour, so they
 * run only while it lets coroutines run. Values are written by shader property name through
 * SetFloat or SetColor, or as the alpha of a copied color. Two queries report whether a material,
 * or the scene skybox, has a given set of properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MaterialUtils
{
    /// <summary>
    /// Example with time 0.35: current takes 0.1, 0.2 and 0.3, giving alpha about 0.714, 0.429 and
    /// 0.143. At 0.4 it passes time and alpha becomes 0. The first visible step is therefore
    /// already below 1.
    /// </summary>
    public static IEnumerator FadingOut(this Material material, float time)
    {
        // Steps in fixed 0.1 s waits; once current passes time, alpha is set to 0.
        float current = 0;
        while (true)
        {
            current += .1f;
            if (current > time)
            {
                material.SetAlpha(0);
                break;
            }
            var temp = material.color;
            temp.a = Mathf.Lerp(1, 0, current / time);
            material.color = temp;
            yield return new WaitForSeconds(.1f);
        }
    }
    public static IEnumerator FadingAlpha(this Material material, float initial, float end, float duration)
    {
        float currentTime = 0;

        while (true)
        {
            // The first pass uses t = 0, so the initial alpha is written before any time passes.
            // Mathf.Lerp clamps t to 0..1.
            material.SetAlpha(Mathf.Lerp(initial, end, currentTime / duration));

            currentTime += Time.deltaTime;
            // The frame that reaches duration writes the end value instead of the value at the
            // partial time. Without this, a large last deltaTime would leave the alpha short of
            // end.
            if (currentTime >= duration)
            {
                material.SetAlpha(Mathf.Lerp(initial, end, 1));
                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
    public static void SetAlpha(this Material material, float a)
    {
        // Color is a struct, so its alpha must be changed on a copy and assigned back. Writing
        // material.color.a directly does not compile.
        var c = material.color;
        c.a = a;
        material.color = c;
    }
    public static void LerpFloat(this MonoBehaviour mono, Material material, string property, float initial, float final, float duration)
    {
        // The coroutine is owned by mono. It stops if mono is destroyed or its GameObject is
        // deactivated, which can leave the property partway.
        mono.StartCoroutine(material.LerpingFloat(property, initial, final, duration));
    }
    public static IEnumerator LerpingFloat(this Material material, string property, float initial, float final, float duration)
    {
        float currentTime = 0;

        while (true)
        {
            material.SetFloat(property, Mathf.Lerp(initial, final, currentTime / duration));

            currentTime += Time.deltaTime;
            if (currentTime >= duration)
            {
                material.SetFloat(property, Mathf.Lerp(initial, final, 1));
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    public static void LerpColor(this MonoBehaviour mono, Material material, string property, Color initial, Color final, float duration, float lerp = 1)
    {
        mono.StartCoroutine(material.LerpingColor(property, initial, final, duration, lerp));
    }
    public static void LerpColorTo(this MonoBehaviour mono, Material material, string property, Color final, float duration, float lerp = 1)
    {
        mono.StartCoroutine(material.LerpingColorTo(property, final, duration, lerp));
    }
    /// <summary>
    /// lerp shortens the target. With lerp 0.5 the animation stops halfway between initial and
    /// final. Color.Lerp clamps it to 0..1.
    /// </summary>
    public static IEnumerator LerpingColor(this Material material, string property, Color initial, Color final, float duration, float lerp = 1)
    {
        float currentTime = 0;
        final = Color.Lerp(initial, final, lerp);

        while (true)
        {
            // A duration of 0 gives t = 1. The check below then passes on the first pass, so final
            // is written once and the coroutine ends without yielding.
            float currentLerp = duration == 0 ? 1 : currentTime / duration;
            material.SetColor(property, Color.Lerp(initial, final, currentLerp));

            if (currentTime >= duration)
            {
                material.SetColor(property, Color.Lerp(initial, final, 1));
                break;
            }

            yield return new WaitForEndOfFrame();
            // Time is added after the yield, so the first frame shows t = 0. The check runs on
            // time gathered before the current frame's delta.
            currentTime += Time.deltaTime;
        }
    }
    public static IEnumerator LerpingColorTo(this Material material, string property, Color final, float duration, float lerp = 1)
    {
        float currentTime = 0;
        // The start color is read when the coroutine first runs, which StartCoroutine does at
        // once. Changes made to the property before then are taken as the start.
        Color initial = material.GetColor(property);
        final = Color.Lerp(initial, final, lerp);

        while (true)
        {
            float l = duration == 0 ? 1 : currentTime / duration;
            material.SetColor(property, Color.Lerp(initial, final, l));

            if (currentTime >= duration)
            {
                material.SetColor(property, Color.Lerp(initial, final, 1));
                break;
            }
            yield return new WaitForEndOfFrame();
            currentTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// Samples every listed property of from and target before the loop, so later edits to target
    /// have no effect. It then steps from toward those values every step seconds, writing only into
    /// from.
    /// </summary>
    public static IEnumerator FadingMatProps(Material from, Material target, List<string> propsFloat = null, List<string> propsColor = null, float duration = 0, float step = .1f)
    {
        Dictionary<string, float> initialPropsFloat = new Dictionary<string, float>();
        Dictionary<string, float> finalPropsFloat = new Dictionary<string, float>();
        Dictionary<string, Color> initialPropsColor = new Dictionary<string, Color>();
        Dictionary<string, Color> finalPropsColor = new Dictionary<string, Color>();

        foreach (var p in propsFloat)
        {
            initialPropsFloat.Add(p, from.GetFloat(p));
        }
        foreach (var p in propsColor)
        {
            initialPropsColor.Add(p, from.GetColor(p));
        }
        foreach (var p in propsFloat)
        {
            finalPropsFloat.Add(p, target.GetFloat(p));
        }
        foreach (var p in propsColor)
        {
            finalPropsColor.Add(p, target.GetColor(p));
        }

        float current = 0;
        while (true)
        {
            // Example with duration 0.25 and step 0.1: passes at current 0, 0.1, 0.2 and 0.3 give
            // t = 0, 0.4, 0.8 and 1.2. Lerp clamps 1.2 to 1, and the check below then ends the
            // loop.
            float lerp = duration == 0 ? 1 : current / duration;
            foreach (var p in propsFloat)
            {
                float lerpValue = Mathf.Lerp(initialPropsFloat[p], finalPropsFloat[p], lerp);
                from.SetFloat(p, lerpValue);
            }
            foreach (var p in propsColor)
            {
                Color lerpValue = Color.Lerp(initialPropsColor[p], finalPropsColor[p], lerp);
                from.SetColor(p, lerpValue);
            }

            if (current >= duration)
            {
                foreach (var p in propsFloat)
                {
                    float lerpValue = Mathf.Lerp(initialPropsFloat[p], finalPropsFloat[p], 1);
                    from.SetFloat(p, lerpValue);
                }
                foreach (var p in propsColor)
                {
                    Color lerpValue = Color.Lerp(initialPropsColor[p], finalPropsColor[p], 1);
                    from.SetColor(p, lerpValue);
                }
                break;
            }
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the wait does not end.
            yield return new WaitForSeconds(step);
            current += step;
        }
    }
    /// <summary>
    /// Reads RenderSettings.skybox and returns true only when it has all seven listed properties.
    /// The &amp;&amp; chain stops at the first missing one.
    /// </summary>
    public static bool IsProceduralMaterial(this Material material)
    {
        return RenderSettings.skybox.HasProperty("_SunDisk") &&
        RenderSettings.skybox.HasProperty("_SunSize") &&
        RenderSettings.skybox.HasProperty("_SunSizeConvergence") &&
        RenderSettings.skybox.HasProperty("_AtmosphereThickness") &&
        RenderSettings.skybox.HasProperty("_SkyTint") &&
        RenderSettings.skybox.HasProperty("_GroundColor") &&
        RenderSettings.skybox.HasProperty("_Exposure");
    }

    public static bool HasProperties(this Material material, List<string> props)
    {
        // TrueForAll returns true for an empty list.
        return props.TrueForAll(prop => material.HasProperty(prop));
    }

    /// <summary>
    /// Fades the alpha of every material of every renderer under go, from its present alpha to
    /// alpha over duration seconds, on coroutines of mono.
    /// </summary>
    public static void FadeAlphaAll(this MonoBehaviour mono, GameObject go, float alpha, float duration)
    {
        foreach (var renderer in go.GetComponentsInChildren<Renderer>())
        {
            foreach (var material in renderer.materials)
            {
                // renderer.materials gives per-renderer material instances, so the fade does not
                // change shared material assets. Each material gets its own coroutine, starting
                // from its own current alpha.
                mono.StartCoroutine(material.FadingAlpha(material.color.a, alpha, duration));
            }
        }
    }
    /// <summary>
    /// Starts FadingAlphaFromDecalColor on a coroutine of mono.
    /// </summary>
    public static void FadeAlphaFromDecalColor(this MonoBehaviour mono, SkinnedMeshRenderer[] renderers, float firstAlphaBefore, float firstAlphaAfter, float duration)
    {
        mono.StartCoroutine(mono.FadingAlphaFromDecalColor(renderers, firstAlphaBefore, firstAlphaAfter, duration));
    }
    /// <summary>
    /// Lerps the alpha of the "_DecalColor" of each renderer's first material from
    /// firstAlphaBefore to firstAlphaAfter over duration seconds, so marks drawn as a decal fade in
    /// or out. The last step sets firstAlphaAfter exactly.
    /// </summary>
    public static IEnumerator FadingAlphaFromDecalColor(this MonoBehaviour mono, SkinnedMeshRenderer[] renderers, float firstAlphaBefore, float firstAlphaAfter, float duration)
    {
        float currentTime = 0;

        while (true)
        {
            // Follows the same per-frame pattern as FadingAlpha: t = 0 on the first pass, then
            // time is added and compared before yielding.
            SetDecalAlpha(renderers, Mathf.Lerp(firstAlphaBefore, firstAlphaAfter, currentTime / duration));

            currentTime += Time.deltaTime;
            if (currentTime >= duration)
            {
                SetDecalAlpha(renderers, Mathf.Lerp(firstAlphaBefore, firstAlphaAfter, 1));
                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
    private static void SetDecalAlpha(SkinnedMeshRenderer[] renderers, float a)
    {
        foreach (var renderer in renderers)
        {
            // renderer.material makes an instance of the first material on first access and
            // returns that same instance afterwards. The read and the write therefore hit one
            // material.
            var c = renderer.material.GetColor("_DecalColor");
            c.a = a;
            renderer.material.SetColor("_DecalColor", c);
        }
    }
}
