/*
 * Keeps an on-screen readout of the stage id, seconds since scene load, reserved memory in
 * megabytes and FPS, one key=value per line. A coroutine started from OnEnable refreshes it every
 * half second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Text))]
public class PerformanceCounter : MonoBehaviour
{
	Text text;

	void Start()
    {
		text = GetComponent<Text>();
	}

	void OnEnable()
    {
		StartCoroutine(Updating());
	}

	IEnumerator Updating()
    {
        for (;;)
        {
			// Waiting first means the first refresh comes after Start, which runs after OnEnable,
			// has set text.
			yield return new WaitForSeconds(0.5f);

			Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("StageId", StageManager.GetCurrentStageId);
			dict.Add("Time", Time.timeSinceLevelLoad.ToString("000"));
			// Integer division by 1048576, so 157286400 reserved bytes shows as "150 MB".
			dict.Add("Allocated", Profiler.GetTotalReservedMemoryLong()  / (1 << 20) + " MB");
			dict.Add("FPS", StatisticsManager.instance.fpsCounter.fps.ToString("00"));

			string result = string.Empty;
			foreach (KeyValuePair<string, object> entry in dict)
			{
				result += entry.Key + "=" + entry.Value.ToString() + "\n";
			}
			text.text = result;
		}
	}
}
