/*
 * Drives the settings panel. Sliders and buttons update cached fields and labels live, while Apply
 * writes them to PlayerPrefs and then applies quality, resolution and language. The static getters
 * and setters wrap each PlayerPrefs key with its default and can be used without a panel.
 * SetupResolution and GetScreenResolution turn the stored screen value into a real resolution.
 * UpdateUI reloads every control from stored or current settings, so it runs on enable and after
 * Apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MovingRectTransform
{
    public Button closeButton;

    public AudioSource cancel, confirm;

    
    [Header("Localization")]
    public Button bra;
    public Button usa;

    
    [Header("Data")]
    public Button clearDataButton;
    public Text clearDataTitle;

    [Header("Volume")]
    public Slider soundSlider;
    public Text soundTitle, soundText;

    public static string minimapPlayerPrefsKey = "MinimapOn";
    public static string cameraRotationPlayerPrefsKey = "CameraRotationOn";
    public static string soundPlayerPrefsKey = "SoundVolume";
    public static string qualityPlayerPrefsKey = "Quality";
    public static string fullscreenPlayerPrefsKey = "Fullscreen";
    public static string screenPlayerPrefsKey = "Screen";
    public static string aspectPlayerPrefsKey = "Aspect";
    public static string countryPlayerPrefsKey = "Language";

    [Header("Quality")]
    public Slider qualitySlider;
    public Text qualityText, qualityTitle;

    [Header("Resolution")]
    public Slider screenSlider;
    public Text screenTitle, screenValueText;

    [Header("Fullscreen")]
    public Toggle fullScreenButton;
    public Text fullScreenTitle;

    [Header("Aspect")]
    public Image aspectIcon;
    public Slider aspectSlider;
    public Text aspectTitle, aspectValueText;
    /// <summary>
    /// A new array is built on each access; the aspect slider value indexes it, so that value has
    /// to stay between 0 and 4.
    /// </summary>
    public Vector2Int[] aspects { get {return new Vector2Int[]{
            new Vector2Int(4, 3), new Vector2Int(5, 4),
            new Vector2Int(3, 2), new Vector2Int(16, 10), new Vector2Int(16, 9)
        };}}

    [Header("Confirm")]
    public Button applyButton;
    public Text applyTitle;

    private int quality;
    private float screen;
    private int aspect;
    private bool fullScreen;
    private Country country;

    /// <summary>
    /// Passed together with QualitySettings.names to LocalizationManager.Get and indexed by the
    /// same quality level.
    /// </summary>
    public static string[] qualityBra
    {
        get
        {
            return new[]{"Muito Rápido", "Rápido", "Simples", "Bom", "Ótimo", "Fantástico"};
        }
    }

    void Start()
    {
        fullScreenButton.onValueChanged.AddListener(delegate(bool on)
        {
            fullScreen = on;
        });

        // Fullscreen is not offered on mobile, though its cached value is still written on Apply.
        fullScreenButton.gameObject.SetActive(!Application.isMobilePlatform);
        fullScreenTitle.gameObject.SetActive(!Application.isMobilePlatform);

        soundSlider.onValueChanged.AddListener(delegate(float v)
        {
            // The volume is applied live, and OnDisable stores it, so a slider change persists
            // even without Apply. The label uses the format 00: 0.5 gives 50% and 0.05 gives 05%.
            AudioListener.volume = v;
            soundText.text = (v * 100).ToString("00") + "%";

            if (!confirm.isPlaying)
            {
                confirm.Play();
            }
        });

        // Quality, screen and aspect only update their fields and labels here; they take effect on
        // Apply.
        qualitySlider.onValueChanged.AddListener(delegate(float q)
        {
            quality = ((int) q);
            var qualities = LocalizationManager.Get(qualityBra, QualitySettings.names);
            qualityText.text = qualities[quality];
        });

        screenSlider.onValueChanged.AddListener(delegate(float s)
        {
            screen = s;
            var r = GetScreenResolution(screen);
            screenValueText.text = ((int)r.x) + "x" + ((int)r.y);
        });

        aspectSlider.onValueChanged.AddListener(delegate(float a)
        {
            aspect = (int) a;
            aspectValueText.text = aspects[aspect].x + ":" + aspects[aspect].y;
        });

        applyButton.onClick.AddListener(OnClickApplySettings);
        bra.onClick.AddListener(delegate
        {
            country = Country.Brazil;
            confirm.Play();
            
            // Both flags are recoloured so the chosen language shows white and the other gray; the
            // choice is stored only on Apply.
            bra.image.color = country == Country.Brazil ? Color.white : Color.gray;
            usa.image.color = country == Country.USA ? Color.white : Color.gray;
        });

        usa.onClick.AddListener(delegate
        {
            country = Country.USA;
            confirm.Play();
            
            bra.image.color = country == Country.Brazil ? Color.white : Color.gray;
            usa.image.color = country == Country.USA ? Color.white : Color.gray;
        });

        clearDataButton.onClick.AddListener((OnClickClearData));
        closeButton.onClick.AddListener(OnClickClose);
    }

    private void OnClickClose()
    {
        cancel.Play();
        // Hides upward over 0.3 s and shows the parent StartPanel's settings button again, so the
        // panel must sit under a StartPanel.
        Hide(Direction.Up, 0.3f, null);
        GetComponentInParent<StartPanel>().settingsButton.gameObject.SetActive(true);
    }

    void OnClickApplySettings()
    {
        // Values are written to PlayerPrefs first because SetupResolution and UpdateUI read them
        // back from there.
        SetSound(AudioListener.volume);
        SetQuality((int) qualitySlider.value);
        SetFullscreen(fullScreen);
        SetScreenValue(screen);
        SetAspectValue(aspect);

        // Passing true also applies the expensive quality changes, such as anti-aliasing, right
        // away.
        QualitySettings.SetQualityLevel(quality, true);
        SetupResolution();
        SetCountry(country);

        UpdateUI();

        confirm.Play();
    }

    void OnEnable()
    {
        // Records the real fullscreen state before UpdateUI, so the toggle shows the window as it
        // is rather than an older stored value.
        SetFullscreen(Screen.fullScreen);
        UpdateUI();
    }

    void OnDisable()
    {
        SetSound(AudioListener.volume);
    }

    public static void SetupResolution()
    {
        // Mobile is capped at 30 fps and does not run in the background; other platforms get 60
        // fps and keep running.
        Application.targetFrameRate = Application.isMobilePlatform ? 30 : 60;
        Debug.Log("targetFrameRate=" + Application.targetFrameRate);

        Application.runInBackground = !Application.isMobilePlatform;
        Debug.Log("runInBackground=" + Application.runInBackground);
        
        var screen = GetScreenValue();
        var fullscreen = GetFullscreen();

        // In the editor the stored values are ignored, and GetScreenResolution returns the editor
        // view size anyway.
        if (Application.isEditor)
        {
            fullscreen = true;
            screen = 1;
        }

        var resolution = GetScreenResolution(screen);
        Screen.SetResolution((int)resolution.x, (int)resolution.y, fullscreen);

    }

    void SetShowMinimap(bool on)
    {
        PlayerPrefs.SetInt(minimapPlayerPrefsKey, on ? 1 : 0);
    }

    void SetAllowCameraControl(bool on)
    {
        PlayerPrefs.SetInt(cameraRotationPlayerPrefsKey, on ? 1 : 0);
    }

    void UpdateUI()
    {
        country = GetCountry();
        bra.image.color = country == Country.Brazil ? Color.white : Color.gray;
        usa.image.color = country == Country.USA ? Color.white : Color.gray;

        // Quality comes from the engine's current level, not from the stored key, so GetQuality's
        // default of 3 does not reach the UI here.
        quality = QualitySettings.GetQualityLevel();
        var qualities = LocalizationManager.Get(qualityBra, QualitySettings.names);
        qualityText.text = qualities[quality];
        qualitySlider.value = quality;

        AudioListener.volume = GetSound();
        soundSlider.value = AudioListener.volume;
        soundText.text = (AudioListener.volume * 100).ToString("00") + "%";

        screen = GetScreenValue();
        screenSlider.value = screen;
        var resolution = GetScreenResolution(screen);
        screenValueText.text = resolution.x + "x" + resolution.y;

        aspect = GetAspectValue();
        aspectSlider.value = aspect;
        aspectValueText.text = aspects[aspect].x + ":" + aspects[aspect].y;

        fullScreen = GetFullscreen();
        fullScreenButton.isOn = fullScreen;

        clearDataTitle.text = LocalizationManager.Get("Limpar Dados", "Clear Data");
        soundTitle.text = LocalizationManager.Get("Volume", "Volume");
        applyTitle.text = LocalizationManager.Get("Aplicar", "Apply");
        qualityTitle.text = LocalizationManager.Get("Qualidade", "Quality");
        screenTitle.text = LocalizationManager.Get("Resolução", "Resolution");
        fullScreenTitle.text = LocalizationManager.Get("Tela Cheia", "Fullscreen");
        aspectTitle.text = LocalizationManager.Get("Tela", "Ratio");
    }

    void OnClickClearData()
    {
        confirm.Play();
        // Removes every key, including the language, so later getters fall back to their defaults:
        // Brazil, volume 0.5 and quality 3.
        PlayerPrefs.DeleteAll();
        Debug.Log("Delete all player prefs");
    }

    public static float GetSound()
    {
        return PlayerPrefs.GetFloat(soundPlayerPrefsKey, 0.5f);
    }

    public static void SetSound(float newVaule)
    {
        PlayerPrefs.SetFloat(soundPlayerPrefsKey, newVaule);
    }

    public static int GetQuality()
    {
        return PlayerPrefs.GetInt(qualityPlayerPrefsKey, 3);
    }

    public static void SetQuality(int quality)
    {
        PlayerPrefs.SetInt(qualityPlayerPrefsKey, quality);
    }
    
    public static bool GetFullscreen()
    {
        return PlayerPrefs.GetInt(fullscreenPlayerPrefsKey, 1) == 1;
    }

    public static void SetFullscreen(bool on)
    {
        PlayerPrefs.SetInt(fullscreenPlayerPrefsKey, on ? 1 : 0);
    }

    public static float GetScreenValue()
    {
        return PlayerPrefs.GetFloat(screenPlayerPrefsKey, 0.8f);
    }

    public static void SetScreenValue(float screen)
    {
        PlayerPrefs.SetFloat(screenPlayerPrefsKey, screen);
    }

    public static int GetAspectValue()
    {
        // No default is passed, so a missing key yields 0, which is the 4:3 entry of aspects.
        return PlayerPrefs.GetInt(aspectPlayerPrefsKey);
    }

    public static void SetAspectValue(int aspect)
    {
        PlayerPrefs.SetInt(aspectPlayerPrefsKey, aspect);
    }

    public static Vector2 GetScreenResolution(float screen)
    {
        // On mobile and WebGL the value is a fraction of the current screen, clamped to 0.2..1.
        // For example, 0.8 on 1920x1080 gives 1536x864.
        if (Application.isMobilePlatform || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            var minScreenPercent = 0.2f;
            var newScreenValue = Mathf.Clamp(screen, minScreenPercent, 1.0f);
            var maxResolution = new Vector2(((int)(newScreenValue * Screen.width)), ((int) (newScreenValue * Screen.height)));

            return maxResolution;
        }

        if (Application.isEditor || Screen.resolutions.Length == 0)
        {
            return new Vector2(Screen.width, Screen.height);
        }
        
        // On other platforms the value is an index into Screen.resolutions, truncated and clamped,
        // so the default 0.8 becomes index 0.
        var resolutionIndex = Mathf.Clamp((int) screen, 0, Screen.resolutions.Length - 1);
        var resolution = Screen.resolutions[resolutionIndex];
        return new Vector2(resolution.width, resolution.height);
    }

    public static void SetCountry(Country country)
    {
        PlayerPrefs.SetString(countryPlayerPrefsKey, country.ToString());
    }

    public static Country GetCountry()
    {
        var value = PlayerPrefs.GetString(countryPlayerPrefsKey, "Brazil");
        // Enum.Parse throws if the stored string is not the name of a Country member.
        var result = (Country) System.Enum.Parse(typeof (Country), value);
        return result;
    }
}
