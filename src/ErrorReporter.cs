/*
 * Turns a UI Button on the same GameObject into a one-press error report. The click tints the
 * button red and locks it until the ExecuteIn(5, ...) callback unlocks it, then sends an
 * "ErrorReporter" analytics event. The event carries the stage id, time since scene load, whether
 * the player is being moved, the current scenario chunk's name and the device name and model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ErrorReporter : MonoBehaviour
{
    Button _button;

    /// <summary>
    /// Fetches the Button once and caches it, so the click handler and the delayed callback both
    /// reach the same component.
    /// </summary>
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

            string eventName = "ErrorReporter";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("StageId", StageManager.GetCurrentStageId);
            dict.Add("TimeSinceLevelLoad", Time.timeSinceLevelLoad);
            dict.Add("IsMovingPlayer", MoveManager.IsControlling);
            dict.Add("Scenario", ScenarioManager.instance.chunkController.GetCurrentChunk.name);
            dict.Add("deviceName", SystemInfo.deviceName);
            dict.Add("deviceModel", SystemInfo.deviceModel);

            Analytics.CustomEvent(eventName, dict);
        });
    }
}
