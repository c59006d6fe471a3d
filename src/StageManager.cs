/*
 * Builds the ordered chapter list from JSON text assets, picks the stage to play from
 * StagePersistence and drives each stage through one coroutine. It loads and activates the stage,
 * shows loading and preloads its region and start chunk, lets the stage initialize, raises
 * OnStageInitialized and runs the stage. It then waits for narrative and dialog, raises
 * OnFinishedStage, destroys the stage and chooses the next one. Stages are matched across these
 * steps by their runtime type name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class StageManager : Singleton<StageManager>
{
	public string currentStageName = string.Empty;
	public Text currentStageTestText;

	/// <summary>
	/// The running stage; LoadStage sets it, and the coroutine steps, Execute and Send read it.
	/// </summary>
	[HideInInspector]
	public Stage currentStageInstance;

	static GameObject chaptersGO;
	static List<Chapter> _chapters;

	/// <summary>
	/// One-based chapter and stage numbers, each padded to two digits: chapter index 0 and stage
	/// index 4 give "01-05". Empty while no stage is loaded.
	/// </summary>
	public static string GetCurrentStageId
	{
		get
		{
			if (instance.currentStageInstance == null)
			{
				return string.Empty;
			}
			int chapter = instance.currentStageInstance.GetMyChapter.GetMyChapterIndex + 1;
			int stage = instance.currentStageInstance.GetMyStageIndex + 1;
			string id = chapter.ToString("00") + "-" + stage.ToString("00");
			return id;
		}
	}

	public static GameObject GetChaptersGO
	{
		get
		{
			return chaptersGO;
		}
	}

	public static List<Chapter> chapters
	{
		get
		{
			if (chaptersGO == null)
			{
                InitializeChapters();
			}
			return _chapters;
		}
	}

    /// <summary>
    /// Spawns one Chapter child per ChapterData. It then reorders the children by following
    /// nextChapter links backwards from the chapter whose nextChapter is empty, and rereads the
    /// list in hierarchy order.
    /// </summary>
    static void InitializeChapters()
    {
        chaptersGO = new GameObject("Chapters");
        if (instance != null)
        {
            chaptersGO.transform.SetParent(instance.transform);
        }

        List<ChapterData> chapterDBs = LoadChaptersData();
        foreach (ChapterData data in chapterDBs)
        {
            Chapter chapter = chaptersGO.SpawnChildComponent<Chapter>(data.name);
            chapter.chapterData = data;
            chapter.chapterData.name = data.name;
        }

        _chapters = chaptersGO.GetComponentsInChildren<Chapter>().ToList();
        Chapter lastChapter = _chapters.Find(c => c.nextChapter == string.Empty);

        // Each pass puts the chapter in the next slot from the end, then finds the chapter whose
        // nextChapter names it. For links A to B to C, C goes to index 2, B to 1 and A to 0.
        for (int i = 0; i < _chapters.Count; i++)
        {
            lastChapter.transform.SetSiblingIndex(_chapters.Count - 1 - i);
            lastChapter = _chapters.Find(c => c.nextChapter == lastChapter.name);
        }
        _chapters = chaptersGO.GetComponentsInChildren<Chapter>().ToList();
    }

	/// <summary>
	/// Parses every TextAsset in a Resources folder named Chapters as ChapterData and names each
	/// entry after its file. InitializeChapters then orders the result by its links.
	/// </summary>
	public static List<ChapterData> LoadChaptersData()
	{
		List<ChapterData> chaptersDBs = new List<ChapterData>();
		TextAsset[] files = Resources.LoadAll<TextAsset>("Chapters");
		Debug.Log("Loaded chaptersData=" + files.Length);
		foreach(TextAsset file in files)
		{
			ChapterData data = JsonUtility.FromJson<ChapterData>(file.text);
			data.name = file.name;
			chaptersDBs.Add(data);
		}
		return chaptersDBs;
	}

	void Start()
	{
		// The loading screen is skipped only when the stored progress is chapter 0, stage 0.
		RunCurrentStage(!StagePersistence.IsFirtStage || !StagePersistence.IsFirtChapter);
    }

	public static Sprite GetChapterBackground(int chapterIndex)
	{
		Chapter chapter = chapters[chapterIndex];
		string chapterKeyname = chapter.chapterData.name;
		string spriteName = "Chapter" + chapterKeyname;
		IconData icon = IconManager.GetIcon(spriteName);
		if (icon == null)
        {
			Debug.Log("failed to find chapter icon=" + chapterKeyname);
            return null;
        }
		return icon.sprite;
	}

	/// <summary>
	/// Orders by chapter index, then by stage index; a negative result means a comes first.
	/// </summary>
	public static int CompareStage(Stage a, Stage b)
	{
		int compareChapters = Comparer<int>.Default.Compare(a.GetMyChapter.GetMyChapterIndex, b.GetMyChapter.GetMyChapterIndex);
		if (compareChapters != 0)
		{
			return compareChapters;
		}
		return Comparer<int>.Default.Compare(a.GetMyStageIndex, b.GetMyStageIndex);
	}

	/// <summary>
	/// Clamps a stored index past the end to the last chapter or stage and writes the clamped value
	/// back. For example, a stored chapter 5 with 3 chapters becomes 2.
	/// </summary>
	public static Stage GetCurrentStage()
	{
        int chapterIndex = StagePersistence.GetPersistentCurrentChapter();
        int stageIndex = StagePersistence.GetPersistentCurrentStage();

        if (chapterIndex >= chapters.Count)
        {
            print("_ GetCurrentStage wrong chapter index=" + chapterIndex);
            chapterIndex = chapters.Count - 1;
			StagePersistence.SetPersistentCurrentChapter(chapterIndex);
        }

		Chapter chapter = chapters[chapterIndex];
		if (stageIndex >= chapter.stages.Count)
		{
			print("_ GetCurrentStage wrong stage index=" + stageIndex);
			stageIndex = chapter.stages.Count - 1;
			StagePersistence.SetPersistentCurrentStage(stageIndex);
		}

		return chapter.stages[stageIndex];
    }

	public static Stage GetLastPlayedStage()
	{
		int chapterIndex = StagePersistence.GetPersistentLastPlayedChapter();
        int stageIndex = StagePersistence.GetPersistentLastPlayedStage();
		return chapters[chapterIndex].stages[stageIndex];
    }

	public static Chapter GetLastPlayedChapter()
	{
		if (StagePersistence.GetPersistentLastPlayedChapter() > chapters.Count - 1)
		{
			return null;
		}
		return chapters[StagePersistence.GetPersistentLastPlayedChapter()];
	}

	public static List<Stage> GetAllStages()
	{
		List<Stage> stages = new List<Stage>();
        for (int i = 0; i < chapters.Count; i++)
        {
            for (int j = 0; j < chapters[i].stages.Count; j++)
            {
                stages.Add(chapters[i].stages[j]);
            }
        }
		return stages;
    }

	/// <summary>
	/// Walks chapters 0 through the current chapter. In the current chapter it returns right after
	/// adding the first stage whose index is above the current stage. So current chapter 1, stage 2
	/// yields all of chapter 0 and stages 0 to 3 of chapter 1.
	/// </summary>
	public static List<Stage> GetAllPassedStages()
	{
		List<Stage> stages = new List<Stage>();
		for (int i = 0; i < StagePersistence.GetPersistentCurrentChapter() + 1; i++)
		{
			for (int j = 0; j < chapters[i].stages.Count; j++)
			{
				stages.Add(chapters[i].stages[j]);
                if (i == StagePersistence.GetPersistentCurrentChapter() && j > StagePersistence.GetPersistentCurrentStage())
				{
					return stages;
				}
			}
		}
		return stages;
	}

	/// <summary>
	/// Passing -1 for either argument keeps the stored last-played value. The pair is saved to
	/// PlayerPrefs before the Game scene loads.
	/// </summary>
	public static void LoadGame(int chapter = -1, int stage = -1)
	{
		if (chapter == -1)
        {
			chapter = StagePersistence.GetPersistentLastPlayedChapter();
        }
		if (stage == -1)
        {
			stage = StagePersistence.GetPersistentLastPlayedStage();
        }

		Debug.Log("LoadGame stage=" + stage + " chapter=" + chapter);
		StagePersistence.SetPersistentLastPlayedChapter(chapter);
        StagePersistence.SetPersistentLastPlayedStage(stage);
		SettingsMenu.SetupResolution();
		SceneManager.LoadScene("Game");
	}

    /// <summary>
    /// In fast mode, every advance reloads the Game scene. After a chapter's last stage it moves to
    /// stage 0 of the next chapter, and after the last chapter it quits. Otherwise, a chapter's
    /// last stage leads to the EndChapter scene and any other stage starts the next one in place.
    /// </summary>
    public void InitNextStage(bool showLoading = true)
    {
		if (Singleton<PlaybackManager>.instance.fastMode)
		{
			if (StagePersistence.IsLastPlayedStage)
			{
				if (StagePersistence.IsLastPlayedChapter)
				{
					Debug.Log("Finish game Quit!");
					Application.Quit();
				}
				else
				{
					StagePersistence.SetPersistentLastPlayedStage(0);
					StagePersistence.SetPersistentLastPlayedChapter(StagePersistence.GetPersistentLastPlayedChapter() + 1);
					LoadGame(-1, -1);
				}
			}
			else
			{
				StagePersistence.SetPersistentLastPlayedStage(StagePersistence.GetPersistentLastPlayedStage() + 1);
				LoadGame(-1, -1);
			}
		}
		else
		{
			if (StagePersistence.IsLastPlayedStage)
			{
				SceneManager.LoadScene("EndChapter");
			}
			else
			{
				StagePersistence.SetPersistentLastPlayedStage(StagePersistence.GetPersistentLastPlayedStage() + 1);
				RunCurrentStage(showLoading);
			}
		}
    }

	/// <summary>
	/// Falls back to the Start scene when the stored last-played chapter or stage is out of range;
	/// otherwise runs that stage by its type name.
	/// </summary>
	public static void RunCurrentStage(bool showLoading = true)
	{
		if (StagePersistence.GetPersistentLastPlayedChapter() >= chapters.Count)
		{
			Debug.Log("InitCurrentStage failed index overlflow currentChapter" + StagePersistence.GetPersistentCurrentChapter());
			SceneManager.LoadScene("Start");
			return;
		}

		if (StagePersistence.GetPersistentLastPlayedStage() >= chapters[StagePersistence.GetPersistentLastPlayedChapter()].stages.Count)
		{
			Debug.Log("InitCurrentStage failed index overflow lastPlayedStage=" + StagePersistence.GetPersistentLastPlayedStage() + " lastPlayedChapter=" + StagePersistence.GetPersistentLastPlayedChapter());
			SceneManager.LoadScene("Start");
			return;
		}

		Stage currentStage = GetLastPlayedStage();
		string typeName = currentStage.GetType().Name;
		Singleton<StageManager>.instance.RunStage(typeName, showLoading);
    }

	public void RunStage(string stageName, bool showLoadingScreen = true)
	{
		// Runs on the singleton rather than the stage, because PostStage destroys the stage object
		// and the loop must keep going afterwards.
		Singleton<StageManager>.instance.StartCoroutine(MainLoop(stageName, showLoadingScreen));
	}

	/// <summary>
	/// Each step is awaited in order. PostStage ends in InitNextStage, which in normal mode starts
	/// a fresh MainLoop for the following stage.
	/// </summary>
	IEnumerator MainLoop(string stage, bool showLoadingScreen = true)
	{
        yield return PreStaging(stage, showLoadingScreen);

	    yield return currentStageInstance.Initializing();

        yield return PostStageInitialize(stage, showLoadingScreen);

        yield return currentStageInstance.Staging();
	    
	    yield return PostStage();
    }

	IEnumerator PreStaging(string stage, bool showLoadingScreen = true)
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	    // Has to come first, because every later step reads currentStageInstance.
	    LoadStage(stage);
	    
		if (showLoadingScreen)
	    {
	        yield return LoadingManager.ShowingLoading(0.3f);
	    }

        yield return PreloadingScenario();
		yield return WorldMapManager.ShowingLocation(currentStageInstance);
		yield return ScenarioManager.WaitingToLoad(currentStageInstance.StartChunk);

		InitializePreloadChunk();
	    RaiseEvent(new object[] { "event", "OnPreStage" });
	    Debug.Log("Initializing Stage=" + currentStageInstance .GetTitleLocalized);
    }

    IEnumerator PostStageInitialize(string stage, bool showLoadingScreen = true)
	{
		RaiseEvent(new object[] {
			"event", "OnStageInitialized",
			"title", currentStageInstance.GetTitleLocalized,
			"id", GetCurrentStageId
		});

        // Chunk updating starts only for stages that ask for it; PostStage stops it again.
        if (currentStageInstance.initChunkUpdater)
        {
            ChunkController.StartUpdating();
        }

		if (LoadingManager.IsShowing)
		{
			yield return LoadingManager.HidingLoading(0.5f);
		}

		Resources.UnloadUnusedAssets();
	}

	IEnumerator PostStage()
	{
	    Debug.Log("Waiting Narrative to end stage");
	    // The stage ends only once narrative and dialog are both finished, and the loading screen
	    // is up before teardown.
	    yield return new WaitWhile(() => Singleton<NarrativeManager>.instance.IsShowing);

	    Debug.Log("Waiting Dialog to end stage");
	    yield return new WaitWhile(() => Singleton<DialogManager>.instance.IsSaying);
	    
		yield return LoadingManager.ShowingLoading(0.5f);
	    
        // Raised before the stage object is destroyed, so listeners reading GetCurrentStageId,
        // such as the StageEnd analytics, still get the finishing stage's id.
        RaiseEvent(new object[]
        {
			"event", "OnFinishedStage",
			"title", currentStageInstance.GetTitleLocalized,
			"id", GetCurrentStageId
		});
	    
        Debug.Log("Finishing Stage=" + currentStageInstance.GetTitle.usa);    

	    Destroy(currentStageInstance.gameObject);
	    ChunkController.StopChunkUpdating();

		Singleton<StageManager>.instance.InitNextStage();
	}

	private IEnumerator PreloadingScenario()
	{
	    string regionName = currentStageInstance.GetLocation.ToString();
	    Debug.Log("PreloadingScenario Loading Region=" + regionName + " scenario=" + currentStageInstance.StartChunk);
	    yield return ScenarioManager.LoadingRegion(regionName, false);
	    
		if (ScenarioManager.currentRegion == null)
	    {
	        Debug.Log("Error failed to load region=" + regionName);
	        SceneManager.LoadScene("Start");
	    }

	    // Load Scenario
	    ScenarioManager.LoadScenario(currentStageInstance.StartChunk, false, null);
	}

    void InitializePreloadChunk()
    {
        ScenarioChunk startChunk = ScenarioManager.GetChunk(currentStageInstance.StartChunk);

		if (startChunk != null)
        {
            Debug.Log("Initialize Items/Scenario from chunk=" + startChunk.name);
            startChunk.Initialize();
        }
        else
        {
            Debug.Log("no start chunk for stage=" + currentStageInstance.name);
        }
    }

	/// <summary>
	/// Swaps in the stage whose type name matches, activates it and records it as last played. It
	/// moves the current-progress pair forward when the new stage lies beyond it.
	/// </summary>
	void LoadStage(string stageName)
	{
		if (currentStageInstance != null)
		{
			print("Destroying last stage=" + currentStageInstance.name);
			Destroy(currentStageInstance.gameObject);
		}

		// Every stage is checked, so if several share a type name the last one in chapter order is
		// chosen.
		chapters.ForEach(c => c.stages.ForEach(s =>
		{
			if (s.GetType().Name == stageName)
			{
				currentStageInstance = s;
			}
		}));

		currentStageInstance.gameObject.SetActive(true);

		StagePersistence.SetPersistentLastPlayedStage(currentStageInstance.GetMyStageIndex);
		StagePersistence.SetPersistentLastPlayedChapter(currentStageInstance.GetMyChapter.GetMyChapterIndex);

		// Progress only moves forward. With current progress at chapter 0, stage 2, loading
		// chapter 1, stage 0 compares greater and becomes the new current pair. Replaying chapter
		// 0, stage 1 leaves it unchanged.
		if (CompareStage(GetLastPlayedStage(), GetCurrentStage()) > 0)
        {
			StagePersistence.SetPersistentCurrentStage(currentStageInstance.GetMyStageIndex);
			StagePersistence.SetPersistentCurrentChapter(currentStageInstance.GetMyChapter.GetMyChapterIndex);
        }

        CharacterManager.instance.allowSpawnCharactersFromScenario = currentStageInstance.allowScenarioCharacters;
    }

	public static IEnumerator Waiting(float duration)
	{
	    if (PlaybackManager.instance.skipWaiting)
	        yield break;
	    yield return new WaitForSeconds(duration);
	}

	/// <summary>
	/// Runs on the stage object, so the work is tied to that stage's lifetime; an empty name does
	/// nothing.
	/// </summary>
	public static void Execute(string method, CustomHash args = null, int loop = 1, Action oncomplete = null)
    {
        if (method == string.Empty)
        {
            return;
        }

        instance.currentStageInstance.StartCoroutine(Executing(method, args, loop, oncomplete));
    }

    /// <summary>
    /// Starts the named coroutine loop times in sequence, waiting for each run to finish, then
    /// calls oncomplete. With loop 0 the callback runs at once.
    /// </summary>
    public static IEnumerator Executing(string method, CustomHash args = null, int loop = 1, Action oncomplete = null)
	{
        if (method == string.Empty)
        {
            yield break;
        }

		for (int i = 0; i < loop; i++)
        {
            yield return instance.currentStageInstance.StartCoroutine(method, args);
        }
        if (oncomplete != null)
        {
            oncomplete();
        }	
	}

    public static void Send(string method, CustomHash args = null)
    {
        if (method == string.Empty)
        {
            return;
        }

        instance.currentStageInstance.SendMessage(method, args);
    }

    /// <summary>
    /// On OnStageInitialized it stores the stage name and shows the stage id in the test label. The
    /// name comes from the current-progress pair via GetCurrentStage, not from
    /// currentStageInstance. Both OnStageInitialized and OnMoveStart make sure Game has a
    /// QualityAdaption component.
    /// </summary>
    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);

        string eventValue = hash.Get("event", string.Empty);
        if (eventValue == "OnStageInitialized")
        {
			currentStageName = GetCurrentStage().name;
			currentStageTestText.text = GetCurrentStageId;
			currentStageTestText.enabled = true;

			Game.instance.GetOrAddComponent<QualityAdaption>();
        }

        if (eventValue == "OnMoveStart")
        {
            Game.instance.GetOrAddComponent<QualityAdaption>();
        }
	}
}
