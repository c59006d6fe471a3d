using UnityEngine;

/// <summary>
/// Measures the frame rate over a few seconds at a time and steps the quality level down while the
/// game runs slower than minFps. It never raises the level, so the player's choice stays the
/// ceiling.
/// </summary>
public class QualityAdaption : MonoBehaviour
{
    public float minFps = 25f;

    public float sampleTime = 5f;

    float time;

    int frames;

    void Update()
    {
        // Unscaled, so a paused menu still counts its frames.
        time += Time.unscaledDeltaTime;
        frames++;

        if (time < sampleTime)
            return;

        float fps = frames / time;
        time = 0f;
        frames = 0;

        int level = QualitySettings.GetQualityLevel();
        if (fps < minFps && level > 0)
        {
            Debug.Log("QualityAdaption fps=" + fps.ToString("0") + " lowering quality to=" + QualitySettings.names[level - 1]);
            QualitySettings.SetQualityLevel(level - 1, true);
        }
    }
}
