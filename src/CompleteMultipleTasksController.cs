/*
 * Runs a "reach several places" task as a coroutine. GameplayCompleteTaskNearObjects first
 * resolves a set of world points from one of many sources. SetupTargets then turns each point into
 * a trigger sphere with an optional map location, and GameplayManager.ExecutingGameplay waits
 * until completed equals tasks or a loss check fires. Entering a sphere stores it in nearest and
 * enables the action button. Pressing that button or holding Space calls OnActionRequested, which
 * runs the callback and WaitingOncompleteCoroutine and, if autoCompleteTask is set, calls
 * IncreaseCompleteTask to count and destroy that target. The oncompletecoroutinerunning flag
 * blocks new actions and holds back the final cleanup until that coroutine ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompleteMultipleTasksController : MonoBehaviour
{
    public MovingRectTransform taskPanel;
    public Button graphics;
    public GameObject counterBackground;
    public Text counter;
    [HideInInspector]
    public List<TriggerSphere> targets = new List<TriggerSphere>();
    [HideInInspector]
    public TriggerSphere nearest;

    private string title;
    private int completed;
    /// <summary>
    /// This is the total for the win check. It is set from targets.Count when the task starts.
    /// </summary>
    int tasks;

    private Action onComplete;
    private string oncompletecoroutine;
    private string onreachhalfcoroutine;

    /// <summary>
    /// While this flag is true, OnActionRequested ignores presses and the end of the task waits
    /// before cleaning up.
    /// </summary>
    bool oncompletecoroutinerunning;

    bool removeLocationOnComplete;
    bool autoCompleteTask;
	bool keepThirdPersonViewDuringComplete;

	private static CompleteMultipleTasksController _instance;

	/// <summary>
	/// Example: with tasks 5 and completed 2, the result is 3.
	/// </summary>
	public int RemainingTaks { get { return tasks-completed; } }
	/// <summary>
	/// Returns -1 when no sphere is entered; otherwise it is the position of nearest in targets.
	/// </summary>
	public int GetNearestIndex
	{
		get 
		{
			if (targets==null)
				return -1;
			
			if (nearest==null)
				return -1;
			
			return targets.IndexOf(nearest);
		}
	}

    /// <summary>
    /// Looked up once and then cached in _instance.
    /// </summary>
    public static CompleteMultipleTasksController instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameplayManager.Get<CompleteMultipleTasksController>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// onClick.Invoke fires the listeners even when the button is not interactable, so only
	/// OnActionRequested's own checks gate this path; GetKey is true on every frame the key is
	/// held.
	/// </summary>
	void Update()
	{
		// Space key triggers the action button
		if (Input.GetKey(KeyCode.Space))
			graphics.onClick.Invoke ();
	}

    /// <summary>
    /// The point sources below are checked in order, and each one that applies overwrites points,
    /// so the last matching source wins. The single point set from spot and spotScenario is used
    /// only as the base for the xz offsets. By the time the targets are created, points must be
    /// non-null.
    /// </summary>
    public static IEnumerator GameplayCompleteTaskNearObjects
        (
		string nickname = "",
		Character character = null,
		Vector3 point = default(Vector3),
		string spot = "",	
		string spotScenario = "",
		Vector3[] points=null,
		string[] spots = null,	
		string[] spots_scenarios = null,
		Vector2[] offset_arrayxz=null,	    
		string toItemPoints = "",		
		string spotsScenario = "",
		string spotArray = "",
		string spotArrayChunk="",
		string propChildren = "",
		string propChildrenScenario = "",
		string[] charactersWithNicknames=null,
        string charactersWithNickname = "",
		string charactersWithTag = "",
		string labelbra = "", 
		string labelusa = "", 
		float radius = 4, 
        string iconId = "", 
		bool showCounter = true,
		bool worldMap = true,
		bool minimap = true,
		bool autoCompleteTask = true,
		Action oncomplete = null,
		string oncompletecoroutine = "", 
		Func<bool> hasLost = null, 
		string hasLostIfNearNickname = "",
		float hasLostIfNeardistance = 10, 
		Action onrestart = null, 
		string onrestartcoroutine = "",
		string onreachhalfcoroutine = "",
		string losebra = "", 
		string loseusa = "", 
		bool startInteractable = false,
		bool hideMoveAtEnd =true,
		bool removeLocationOnComplete = true,
		string helpbra = "", 
		string helpusa = "", 
		bool notification = false,
		bool keepThirdPersonViewDuringComplete = true)
    {
        // Get nickname
        if (nickname != string.Empty)
            character = CharacterManager.FindCharacter(nickname);

        // Help
        if (helpbra != string.Empty && helpusa != string.Empty)
            HelpBook.SetHelpText(LocalizationManager.Get<string>(helpbra, helpusa));

		// Get points
		if (charactersWithNicknames!=null)
		{
			points = CharacterManager.FindCharacters(nicknames: charactersWithNicknames).ToPositionArray();
		}

        if (charactersWithNickname != string.Empty)
        {
			points = CharacterManager.FindCharacters(nickname: charactersWithNickname).ToPositionArray();
        }

        if (toItemPoints!=string.Empty)
			points = ItemManager.GetItemsByName(toItemPoints).ToPositionArray();

		if (charactersWithTag != string.Empty)
			points = CharacterManager.FindCharacters(withTag: charactersWithTag).ToPositionArray();
		
		// Get spot array seq
		if (spotArray!=string.Empty && spotArrayChunk!=string.Empty)	
			points = ScenarioManager.GetSpotsArrayPos(spotArrayChunk, spotArray);

		// Get spot
		if (spots !=null)
		{
            // The spots can come from one shared scenario, from a per-spot scenario array read at
            // the same index, or from a search by spot name alone.
            if (spotsScenario != string.Empty)
			    points = ScenarioManager.GetSpotsPos(spotsScenario, spots);
            else if(spots_scenarios != null)
            {
                points = new Vector3[spots.Length];
                for (int i = 0; i < spots.Length; i++)
                {
                    points[i] = ScenarioManager.GetSpotPos(spots_scenarios[i], spots[i]);
                }
            }
            else
            {
                points = ScenarioManager.FindSpotsPos(spots);
            }
		}

		if (propChildren!=string.Empty)	
			points = ScenarioManager.GetPropChildrenPos(propChildrenScenario, propChildren);
		

		if (spot != string.Empty && spotScenario != string.Empty)
			point=ScenarioManager.GetSpotPos(spotScenario,spot);


		// Each offset adds point + (x, 0, y) to points[i]; for example, with no other points,
		// point (10,0,5) and offset (2,3) give (12,0,8).
		if (offset_arrayxz!=null)
		{
			if (points==null)
				points=new Vector3[offset_arrayxz.Length];
			
			for (int i=0; i<offset_arrayxz.Length; i++)
			{
				points[i] += point + new Vector3(offset_arrayxz[i].x,0,offset_arrayxz[i].y);
			}
		}

		print("CompleteMultipleTasksController points="+points.Length);
		// Create targets
		instance.SetupTargets(points, iconId, worldMap, minimap, radius);

		instance.autoCompleteTask = autoCompleteTask;
        // Build
        instance.tasks = instance.targets.Count;
        instance.completed = 0;
		instance.title = LocalizationManager.Get<string>(labelbra, labelusa);
		instance.keepThirdPersonViewDuringComplete = keepThirdPersonViewDuringComplete;
		instance.oncompletecoroutine = oncompletecoroutine;
		instance.onreachhalfcoroutine = onreachhalfcoroutine;

        if (iconId != string.Empty)
        {
            IconData icon = IconManager.GetIcon(iconId);
            icon.Setup(instance.graphics.image);
        }
        else
            print("___ No icon data in CompleteMultiple TAsks controller");

        // Interactable
        instance.graphics.interactable = startInteractable;
        // Register button
        instance.graphics.onClick.AddListener(instance.OnActionRequested);


        instance.removeLocationOnComplete = removeLocationOnComplete;
        instance.onComplete = oncomplete;

        instance.Show();
        instance.gameObject.SetActive(true);
        // Move
        Singleton<MoveManager>.instance.currentCharacter = character;
		// Skip mode gives the move UI no transition time.
		Singleton<MoveManager>.instance.ShowGameplayMove(helpbra, helpusa, notification, Singleton<PlaybackManager>.instance.skipGameplayMultiTask ? 0 : 0.5f);

        #region LoopGameplay
        // Start task panel
        yield return instance.taskPanel.Showing(Direction.Down, Singleton<PlaybackManager>.instance.skipGameplayMultiTask ? 0 : 0.3f);

		// The loss check is true if the caller's predicate is true or if the named character is
		// within hasLostIfNeardistance.
		System.Func<bool> hasLostOrNear = delegate {

			bool lost = false;

			if (hasLost!=null)
				lost = hasLost();
			
			if (hasLostIfNearNickname != string.Empty)
				lost = lost || MoveManager.IsNear(distance: hasLostIfNeardistance, toNickname: hasLostIfNearNickname, nickname: nickname);

			return lost;
		};

		// In skip mode, the character is moved to the first target that still exists, at the
		// character's own height. Entering that trigger then presses the button automatically.
		// This stops while a completion coroutine is running.
		System.Action skipModeUpdate = delegate {
			if (Singleton<PlaybackManager>.instance.skipGameplayMultiTask && !instance.oncompletecoroutinerunning)
			{
				var t= instance.targets.Find(a=>a!=null);

				if (t!=null)
				{
					var p=t.transform.position;
					p.y=character.transform.position.y;
                    MoveManager.SetCharacterPosRot(character: character, pos: p);
				}
				else
					print("skipGameplayMultiTask target null!");
			}
		};


		System.Func<bool> hasWon = delegate {
			return instance.completed==instance.tasks;
        };

		// The count is reset and the targets are rebuilt. SetupTargets skips any target whose name
		// is still present, so only destroyed targets are recreated.
		System.Action doRestart = delegate {
			instance.completed = 0;
			instance.UpdateCounter();
			instance.SetupTargets(points, iconId, worldMap, minimap, radius);


			if (onrestart!=null)
				onrestart();
			
			if (onrestartcoroutine!=string.Empty)
				StageManager.Execute(method: onrestartcoroutine);
		};

		//Both yields, lose o wintrigger will finish the loop, so the main flow will go on...
		yield return GameplayManager.ExecutingGameplay(losebra, loseusa, haslost:hasLostOrNear, haswon: hasWon, onupdate: skipModeUpdate, onrestart: doRestart);
        #endregion

        // Cleanup everything  

        //remove listeners
        instance.graphics.onClick.RemoveAllListeners();
        // Close panel
        yield return instance.taskPanel.Hiding(Direction.Down, Singleton<PlaybackManager>.instance.skipGameplayMultiTask ? 0 : 0.3f);

        // Wait till task is done for possible destroy actions
        yield return new WaitWhile(() => instance.oncompletecoroutinerunning);

        // Stop move
		if (hideMoveAtEnd)
			Singleton<MoveManager>.instance.HideGameplayMove(Singleton<PlaybackManager>.instance.skipGameplayMultiTask ? 0 : 0.5f);

        // Make all controllers inactive
        instance.gameObject.SetActive(false);

        // The list is cleared so a later call starts with no leftover targets.
        instance.targets.Clear();

    }

    void SetupTargets(Vector3[] points, string iconId, bool worldMap, bool miniMap, float radius)
    {
        // Cleanup
        targets.RemoveAll(i => i == null);

        // New targets
        for (int i = 0; i < points.Length; i++)
        {
            // The id serves as the GameObject name, the existing-target check and the map location
            // id, which lets IncreaseCompleteTask remove the location through nearest.name.
            var id = "Target" + i;
            var point = points[i];

            // If is added already skip            
            if (targets.Exists(t=>t.name==id))
                continue;

            var target = new GameObject(id).GetOrAddComponent<TriggerSphere>();
            target.transform.position = point;

            // Set icon
            IconData icon = IconManager.GetIcon(iconId);
            // The location is added to the world map and the minimap only when an iconId was
            // given.
            icon.color=ColorHelper.ParseColor("lightgreen");
            if (iconId!=string.Empty)
				ScenarioManager.AddLocation(id: id, iconData: icon, target: target.transform,miniMap: miniMap, worldMap: worldMap);

            target.Setup(
                delegate (GameObject trigger, GameObject other) 
                {
                    nearest=trigger.GetComponent<TriggerSphere>();
                    // Enable interactable
					graphics.interactable = true;

					// In skip mode, entering the sphere completes the action at once.
					if (Singleton<PlaybackManager>.instance.skipGameplayMultiTask)
						graphics.onClick.Invoke();
                },
                delegate (GameObject trigger, GameObject other)
                {
					// Leaving the sphere clears nearest and disables the button, so an action
					// elsewhere is ignored.
					nearest=null;
                    // Disable interactable
                    graphics.interactable = false;
                },
                null, 
                radius: radius);

            targets.Add(target);
        }
    }
    
    
    /// <summary>
    /// Requires nearest to be set. When autoCompleteTask is false, the caller completes tasks
    /// through this method.
    /// </summary>
    public void IncreaseCompleteTask()
    {
        completed++;

		print("IncreaseCompleteTask="+completed);

        UpdateCounter();

        // Remove minimap location
        if (removeLocationOnComplete)
			ScenarioManager.RemoveLocation(nearest.name);

        // Destroy task gameobject
        Destroy(nearest.gameObject);

        // The button stays disabled until the player enters another sphere.
        graphics.interactable = false;
		nearest=null;
    }

    void UpdateCounter()
    {
        // Example: "2/5 " followed by the localized title.
        counter.text = completed + "/" + tasks + " " + title;
    }

    /// <summary>
    /// Any of these conditions stops a press from counting: all tasks are done, the panel is
    /// hidden, no sphere is entered, or a completion coroutine is already running.
    /// </summary>
    void OnActionRequested()
    {
        if (completed >= tasks)
            return;

        if (!taskPanel.IsShowing)
            return;

        if (nearest == null)
            return;

		if (oncompletecoroutinerunning)
			return;

        if (onComplete != null)
            onComplete();

        // Execute oncomplete coroutine
        StartCoroutine(WaitingOncompleteCoroutine());

        // Auto complete the task
        if (autoCompleteTask)
        	IncreaseCompleteTask();
    }

    /// <summary>
    /// While a stage method runs, this coroutine hides the panel and stops movement, then restores
    /// both only if tasks remain. tasks/2 is integer division, so with tasks 5 the half mark is 2.
    /// </summary>
    IEnumerator WaitingOncompleteCoroutine()
    {
        oncompletecoroutinerunning = true;

        Debug.Log("Waiting Oncomplete Coroutine Start");

        // Move manager controller, hide panel to do actions
        if (
			oncompletecoroutine!=string.Empty
			||
			(onreachhalfcoroutine!=string.Empty && RemainingTaks>=(tasks/2))
		)
		{
			if (keepThirdPersonViewDuringComplete)
				CameraManager.SetCamSettings (focusCameraOnDialogThirdPerson:false,setCamViewPanoramicOnMoveEnd: false);
			
			// Disable move
			MoveManager.GameplayMoveEnd();

			// Hide task panel
			Hide();
		}
			
        if (oncompletecoroutine != string.Empty)
            yield return StageManager.Executing(method: oncompletecoroutine);

		// The half-way method runs only when RemainingTaks is exactly tasks/2; for example, with
		// tasks 6 it runs when 3 remain.
		if (onreachhalfcoroutine != string.Empty && RemainingTaks==(tasks/2))
			yield return StageManager.Executing(method: onreachhalfcoroutine);
		
		if (
			oncompletecoroutine!=string.Empty
			||
			(onreachhalfcoroutine!=string.Empty && RemainingTaks>=(tasks/2))
		)
		{
			if (keepThirdPersonViewDuringComplete)
				CameraManager.SetCamSettings (focusCameraOnDialogThirdPerson:false,setCamViewPanoramicOnMoveEnd: true);
			
			// After the last task, movement and the panel stay off, and the end of
			// GameplayCompleteTaskNearObjects handles cleanup.
			if (RemainingTaks>0)
			{
				// Enable move
				var c=Singleton<MoveManager>.instance.GetLastCurrentCharacter;
				MoveManager.GameplayMove(character:c);

				// Show task panel
				Show();
			}
		}

        Debug.Log("Waiting Oncomplete Coroutine End");

        // Clearing the flag re-enables presses and lets the WaitWhile in the main coroutine
        // finish.
        oncompletecoroutinerunning = false;
    }
		

	/// <summary>
	/// Show and Hide both hide counterBackground; the only difference between them is whether the
	/// action button is visible.
	/// </summary>
	public void Show()
	{
        graphics.gameObject.SetActive(true);
        counterBackground.SetActive(false);
    }

    public void Hide()
    {
        graphics.gameObject.SetActive(false);
        counterBackground.SetActive(false);
    }

    
}
