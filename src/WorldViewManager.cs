/*
 * Switches the game into and out of a world map view. Show and the back button each start one
 * coroutine behind a loading screen, and the startShowing and startHiding flags refuse a new
 * request while either runs. Showing stores the scenarios loaded at that moment and swaps in wide,
 * lighter chunk settings. Hiding hands the stored list to ScenarioManager.UnloadAllScenarios and
 * restores the default chunk settings, so it relies on an earlier Showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class WorldViewManager : Singleton<WorldViewManager>
{
    public WorldViewLocations worldMapLocationController;
    public WorldViewCamera worldMapCameraController;
    public Button backButton;
    public GameObject windowLegend;
    public GameObject worldMap;

    private bool startShowing, startHiding;

    /// <summary>
    /// Reads the locations controller's object, not worldMap, which Showing and Hiding toggle.
    /// </summary>
    public bool IsShowing => worldMapLocationController.gameObject.activeSelf;

    private List<string> memoryScenarios;

    public override void Awake()
    {
        backButton.onClick.AddListener(OnClickBack);
        base.Awake();
    }

    public void ResetManager()
    {
        worldMap.SetActive(false);
        WorldViewLocations.RemoveAllMarkers();
    }

    public void Show()
    {
        if (startShowing || startHiding) return;
        // Opening is also refused unless MoveManager.IsControlling is true; the back button has no
        // such check.
        if (!MoveManager.IsControlling) return;
        StartCoroutine(Showing());
    }

    void OnClickBack()
    {
        if (startShowing || startHiding) return;
        StartCoroutine(Hiding());
    }

    IEnumerator Showing()
    {
        startShowing = true;
        SoundManager.PlayAudio("Confirm");
        yield return LoadingManager.ShowingLoading();

        memoryScenarios = ScenarioManager.instance.chunkController.GetCurrentLoadedScenarios;

        var chunkUpdateSettings = new ChunkUpdaterSettings();
        chunkUpdateSettings.updateRadiusFar = 300;
        chunkUpdateSettings.allowInteriorsToLoad = false;
        chunkUpdateSettings.useWorldViewCamera = true;
        chunkUpdateSettings.allowNearObjects = false;
        // Scales the fresh settings object's default update speed down to 30 percent.
        chunkUpdateSettings.updateSpeed *= 0.3f;
        RenderSettings.fog = false;
        ScenarioManager.instance.chunkController.settings = chunkUpdateSettings;
        RaiseEvent("event", "OnWorldViewStart");

        worldMap.SetActive(true);

        Analytics.CustomEvent("ShowWorldView", new Dictionary<string, object>
        {
            {"StageId", StageManager.GetCurrentStageId}            
        });

        yield return LoadingManager.HidingLoading();
        startShowing = false;
    }

    IEnumerator Hiding()
    {
        startHiding = true;
        SoundManager.PlayAudio("Cancel");
        yield return LoadingManager.ShowingLoading();

        ScenarioManager.UnloadAllScenarios(memoryScenarios);
        ChunkController.RestoreDefault();
        RaiseEvent("event", "OnWorldViewEnd");

        worldMap.SetActive(false);
        RenderSettings.fog = true;
        // Runs after the scenarios are unloaded and the map is turned off.
        Resources.UnloadUnusedAssets();

        yield return LoadingManager.HidingLoading(0.7f);
        startHiding = false;
    }

}
