/*
 * Turns stage lifecycle events into Unity Analytics events and toggles the performance readout.
 * OnStageInitialized stores real-time and scene-time stamps and sends StageInit. OnFinishedStage
 * sends StageEnd with the times elapsed since those stamps and shows the performance counter.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class StatisticsManager : Singleton<StatisticsManager>
{
    public FPSCounter fpsCounter;
    public PerformanceCounter performanceCounter;

    /// <summary>
    /// Set only on OnStageInitialized; before any stage starts both are 0, so the totals then count
    /// from startup and from scene load.
    /// </summary>
    float realtimeStampStageStart;
    float timeStampStageStart;
    public float GetTotalRealtimeStage
    {
        get { return Time.realtimeSinceStartup - realtimeStampStageStart; }
    }
    /// <summary>
    /// Scene time since the stage started, which follows Time.timeScale unlike the real-time total
    /// above. For example, a stamp at 10 and an end at 70 give 60.
    /// </summary>
    public float GetTotalTimeStage
    {
        get { return Time.timeSinceLevelLoad - timeStampStageStart; }
    }

    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);
        
        if (hash.Get("event", string.Empty) == "OnStageInitialized")
        {
            realtimeStampStageStart = Time.realtimeSinceStartup;
            timeStampStageStart = Time.timeSinceLevelLoad;

            string eventName = "StageInit";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("StageId", StageManager.GetCurrentStageId);
            Analytics.CustomEvent(eventName, dict);
        }

        if (hash.Get("event", string.Empty) == "OnFinishedStage")
        {
            string eventName = "StageEnd";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("StageId", StageManager.GetCurrentStageId);
            dict.Add("Duration", GetTotalRealtimeStage);
            dict.Add("PlayedTime", GetTotalTimeStage);
            Analytics.CustomEvent(eventName, dict);

            performanceCounter.gameObject.SetActive(true);
        }

        // The readout is hidden while a menu is open and shown again when the menu closes or a
        // stage ends.
        if (hash.Get("event", string.Empty) == "OnShowMenu")
        {
            performanceCounter.gameObject.SetActive(false);
        }
        if (hash.Get("event", string.Empty) == "OnHideMenu")
        {
            performanceCounter.gameObject.SetActive(true);
        }
    }
}
