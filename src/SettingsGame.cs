/*
 * Settings panel for volume, camera rotation speed and the third-person view. OnEnable loads the
 * current values into the controls, and the listeners added in Start apply each change at once and
 * store it. Camera speed and view mode are saved in PlayerPrefs through public static accessors
 * that need no instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsGame : MonoBehaviour {

	public Button closeButton;

	[Header("Volume")]
	public Slider soundSlider;
	public Text soundTitle, soundText;

	[Header("Control Cam")]
	public Slider controlCam;
	public Text controlCamTitle, controlCamText;

	public static string camViewModePlayerPrefsKey = "CamViewMode";
	public static string controlCamPlayerPrefsKey = "CameraRotationOn";

	public Toggle toggle3rdPerson;

	// ----------------------- START AND ENABLE
	void Start()
	{
		// Close
		closeButton.onClick.AddListener(() => {
		SoundManager.PlayAudio("Cancel");
		gameObject.SetActive(false);
		Singleton<MenuManager>.instance.RaiseEvent("event", "OnHideSettingsGame");
		});

		// Sound
		soundSlider.onValueChanged.AddListener((float v) => {
		// Setting a slider's value in code also fires this listener when the value changes, as
		// OnEnable does.
		AudioListener.volume = v;
		// The "00" format gives 0.5 → "50%", 0.05 → "05%" and 1 → "100%".
		soundText.text = ((v * 100f).ToString("00") + "%");

		SoundManager.PlayAudio("Confirm");

		SettingsMenu.SetSound(v);
		});

		// Camera Control
		controlCam.onValueChanged.AddListener((float v) =>
		{
			// Both rotation axes get the same speed.
			Singleton<CameraManager>.instance.cameraUI.rotateMobileInputUI.mouseForceX = v;
			Singleton<CameraManager>.instance.cameraUI.rotateMobileInputUI.mouseForceY = v;
			controlCamText.text = v.ToString("0.0");
			SetControlCam(v);
		});

		// TOGGLE 3RD PERSON
		toggle3rdPerson.onValueChanged.AddListener(on =>{
			if(on){
				CameraManager.SetCamViewMode(CamViewMode.ThirdPerson);
				SetCamViewMode(CamViewMode.ThirdPerson);
			}else{
				CameraManager.SetCamViewMode(CamViewMode.Panoramic);
				SetCamViewMode(CamViewMode.Panoramic);
			}
		});
	}

	public static void SetCamViewMode(CamViewMode camViewMode) {
		PlayerPrefs.SetInt(camViewModePlayerPrefsKey, (int)camViewMode);
	}

	public static CamViewMode GetCamViewMode() {
		// When nothing has been saved yet, the mode falls back to enum value 1.
		return (CamViewMode)PlayerPrefs.GetInt(camViewModePlayerPrefsKey, 1);
	}

	// Assign IDIOMS
	void OnEnable()
	{
		// Set Slider
		soundSlider.value = AudioListener.volume;
		soundText.text = ((soundSlider.value * 100f).ToString("00") + "%");

		// Control Cam
		controlCam.value = GetControlCam();
		controlCamText.text = controlCam.value.ToString("0.0");

		soundTitle.text = LocalizationManager.Get("Volume", "Volume");
		controlCamTitle.text = LocalizationManager.Get("Velocidade Câmera", "Camera Speed");

		// Cam Mode
		toggle3rdPerson.isOn = GetCamViewMode() == CamViewMode.ThirdPerson;
	}

	// CAMERA
	public static void SetControlCam(float value) {
		PlayerPrefs.SetFloat(controlCamPlayerPrefsKey, value);
	}

	public static float GetControlCam() {
		// Defaults to 2 when no speed has been saved.
		return PlayerPrefs.GetFloat(controlCamPlayerPrefsKey, 2f);
	}
}
