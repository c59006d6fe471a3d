/*
 * Sends a one-press performance snapshot to Unity Analytics from a UI Button on the same
 * GameObject. The click tints the button red and locks it until the ExecuteIn(5, ...) callback
 * unlocks it. It then builds a "PerfomanceReporter" custom event from stage and scenario context,
 * CPU, memory and GPU details from SystemInfo, Profiler memory and the FPS reading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Profiling;

public class PerfomanceReporter : MonoBehaviour
{
    Button _button;

    Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            return _button;
        }
    }

    void Start()
    {
        button.onClick.AddListener(() =>
        {
            button.image.color = Color.red;
            button.interactable = false;

            this.ExecuteIn(5, () =>
            {
                button.image.color = Color.white;
                button.interactable = true;
            });

            string eventName = "PerfomanceReporter";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("StageId", StageManager.GetCurrentStageId);
            // Sent as text with at least three digits and rounded, so 7.6 seconds becomes "008".
            dict.Add("TimeSinceLevelLoad", Time.timeSinceLevelLoad.ToString("000"));
            dict.Add("IsMovingPlayer", MoveManager.IsControlling);
            dict.Add("Scenario", ScenarioManager.instance.chunkController.GetCurrentChunk.name);
            dict.Add("deviceName", SystemInfo.deviceName);
            dict.Add("deviceModel", SystemInfo.deviceModel);
            dict.Add("processorFrequency", SystemInfo.processorFrequency);
            dict.Add("processorCount", SystemInfo.processorCount);
            dict.Add("processorType", SystemInfo.processorType);
            dict.Add("SystemMemorySize", SystemInfo.systemMemorySize);
            // A raw byte count from the Profiler, unlike SystemInfo.systemMemorySize above, which
            // is in megabytes.
            dict.Add("Memory", Profiler.GetTotalAllocatedMemoryLong());
            dict.Add("graphicsShaderLevel", SystemInfo.graphicsShaderLevel);
            dict.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize);
            dict.Add("graphicsDeviceType", SystemInfo.graphicsDeviceType);
            // Read from the first FPSCounter under the StatisticsManager's hierarchy and sent as a
            // rounded two-digit string, so 59.6 becomes "60".
            dict.Add("FPS", StatisticsManager.instance.GetComponentInChildren<FPSCounter>().fps.ToString("00"));

            Analytics.CustomEvent(eventName, dict);
        });
    }
}
