/*
 * Shows a one-line subtitle with the speaker's name in bold for a set time, closing early when
 * DialogManager's clickedNext is set; clicking it advances the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DialogSubtitle : MonoBehaviour, IPointerClickHandler
{
	public Text text;

	public IEnumerator Showing(string speakerName, string content, float contentDuration)
	{
		this.gameObject.SetActive(true);
		this.text.text = "<b>" + speakerName + "</b>: " + content;

		yield return new WaitForSeconds(0.5f * PlaybackManager.GetFastModeModifier);

		float time = 0f;
		DialogManager.instance.clickedNext = false;

		for (; ; )
		{
			// Time advances by 0.1 per poll, so a 2 s duration ends after about 20 polls, once
			// time passes 2.
			time += 0.1f;
			if (DialogManager.instance.clickedNext)
			{
				break;
			}

			if (time > contentDuration)
			{
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.5f * PlaybackManager.GetFastModeModifier);
		this.gameObject.SetActive(false);
	}

	public void OnPointerClick(PointerEventData data)
	{
		DialogManager.instance.NextDialog();
	}
}
