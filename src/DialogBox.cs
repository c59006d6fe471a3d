/*
 * Displays a speech bubble anchored over DialogManager's current speaker, grows it open, types its
 * text out character by character and waits for the player or a reading timer before shrinking it
 * away. Update repositions it every frame, while ShowingDialogBox drives the show, type, wait and
 * hide sequence, sharing clickedNext and the skip timer with DialogManager. Clicks first finish
 * the typing, then advance the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;

public class DialogBox : MonoBehaviour, IPointerClickHandler
{
	[HideInInspector]
	public bool isFillingDialogText = false;
	public Text speakerText;
	public Text dialogText;
	public Button dialogBoxButton;
	public float speedFillDialogText = 30f;
	public Vector3 dialogBoxButtonOffset = new Vector3(1f, 1f, 0f);

	private Vector2 originalSizeDialogBox;

	void Awake()
	{
		// Captures the full bubble size before ShowingAnimation shrinks it to zero, so it can grow
		// back to that size.
		this.originalSizeDialogBox = this.dialogBoxButton.image.rectTransform.GetSize();
	}

	void Update()
	{
		if (DialogManager.instance.currentSpeaker == null)
		{
			Debug.Log("DialogBox: no transform speaker in DialogManager");
			return;
		}

		Vector3 positiveOffset = CameraManager.GetCam.transform.TransformVector(this.dialogBoxButtonOffset);

		// In third-person view the offset's x is mirrored and turned by the speaker's own
		// orientation rather than the camera's.
		if (CameraManager.instance.currentCamViewMode == CamViewMode.ThirdPerson)
		{
			Vector3 negativeOffset = this.dialogBoxButtonOffset;
			negativeOffset.x *= -1f;
			positiveOffset = DialogManager.instance.currentSpeaker.TransformDirection(negativeOffset);
		}

		this.dialogBoxButton.transform.position = RectTransformUtility.WorldToScreenPoint(CameraManager.GetCam, DialogManager.instance.currentSpeaker.position + positiveOffset);
		// The screen point marks the bubble's center, so the bubble is shifted by half its
		// original size, scaled by the Game transform's x scale; e.g. 200x100 at scale 0.5 shifts
		// it by (50, 25).
		Vector3 pivotDisplacement = new Vector3(this.originalSizeDialogBox.x / 2f, this.originalSizeDialogBox.y / 2f, 0f);
		pivotDisplacement *= Game.instance.transform.localScale.x;
		this.dialogBoxButton.transform.position += pivotDisplacement;
	}

	public IEnumerator ShowingDialogBox(string speakerName, string content, float contentDuration)
	{
		yield return this.ShowingAnimation(0.5f);
		// Typing runs on DialogManager as a separate coroutine while this loop polls every 0.1 s
		// until typing ends or the player clicks.
		DialogManager.instance.StartCoroutine(this.FillingDialogText(speakerName, content));
		DialogManager.instance.clickedNext = false;
		for (; ; )
		{
			if (DialogManager.instance.clickedNext)
			{
				break;
			}

			if (this.isFillingDialogText == false)
			{
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}

		yield return DialogManager.WaitingPlayerSkip(content, contentDuration);
		yield return this.Hiding();
	}

	public IEnumerator FillingDialogText(string speaker, string contentText)
	{
		this.isFillingDialogText = true;
		StringBuilder builder = new StringBuilder(100);
		this.speakerText.text = speaker;

		for (int i = 0; i < contentText.Length; i++)
		{
			if (DialogManager.instance.clickedNext)
			{
				break;
			}

			if (isFillingDialogText == false)
			{
				break;
			}

			builder.Append(contentText[i]);
			dialogText.text = builder.ToString();

			// At the default speed of 30, each character waits about 0.033 s.
			yield return new WaitForSeconds(1f / speedFillDialogText);
		}
		// Whether typing completed or was cut short by a click, the full text is shown.
		dialogText.text = contentText;

		this.isFillingDialogText = false;
	}

	private IEnumerator ShowingAnimation(float duration)
	{
		this.gameObject.SetActive(true);
		this.speakerText.text = string.Empty;
		this.dialogText.text = string.Empty;
		this.dialogBoxButton.image.rectTransform.SetSize(Vector2.zero);
		yield return this.dialogBoxButton.image.rectTransform.ChangingSizeOverTime(this.originalSizeDialogBox, duration);
	}

	public IEnumerator Hiding()
	{
		this.dialogText.text = string.Empty;
		yield return this.dialogBoxButton.image.rectTransform.ChangingSizeOverTime(Vector2.zero, 0.3f);
		this.gameObject.SetActive(false);
	}

	public void OnPointerClick(PointerEventData data)
	{
		// A click during typing only clears the flag, which stops FillingDialogText and reveals
		// the whole text; a later click advances.
		if (this.isFillingDialogText)
		{
			this.isFillingDialogText = false;
		}
        else
        {
			DialogManager.instance.NextDialog();
        }
	}
}
