using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The static helpers reach this component through Singleton&lt;MoveManager&gt;.instance and start
/// their coroutines on it, so those coroutines stop if this object is deactivated or destroyed.
/// </summary>
public class MoveManager : Singleton<MoveManager>
{
    /// <summary>
    /// Its mobileInput stick value drives MovePlayer, and the active state of its
    /// movementMobileInputUI object decides whether Update moves anything at all.
    /// </summary>
    public MovementUI movementUI;

    /// <summary>
    /// GameplayMoving passes the path to Setup and polls hasReachedDestination; destPoints also
    /// feeds the destination marker in AddMarkers and the check that a skipped move still owns the
    /// area.
    /// </summary>
    public MoveDesetinationArea moveDestinationArea;
    /// <summary>
    /// Active only from ShowGameplayMove until HideGameplayMove or ResetManager turns it off.
    /// </summary>
    public CharactersNearPlayer charactersNearPlayer;

    /// <summary>
    /// Returns the last non-null value assigned to currentCharacter, so it still names the
    /// character after HideGameplayMove has cleared control.
    /// </summary>
    public Character GetLastCurrentCharacter
    {
        get { return _lastCharacterPlayed; }

    }

    /// <summary>
    /// Setting null ends control, so IsControlling turns false, without clearing the last played
    /// character; setting a character also records it as the last played one.
    /// </summary>
    public Character currentCharacter
    {
        get
        {
            return _currentCharacter;
        }
        set
        {
            _currentCharacter = value;
            if (value != null)
            {
                _lastCharacterPlayed = value;
            }
            

        }
    }

    /// <summary>
    /// Reads the controlled character's position directly, so it fails with a null reference when
    /// IsControlling is false; check IsControlling before reading it.
    /// </summary>
    public static Vector3 GetCurrentCharacterPos
    {
        get
        {
            return Singleton<MoveManager>.instance.currentCharacter.transform.position;
        }
    }


    /// <summary>
    /// The waits in WaitingGameplayMove and in the path-less branch of GameplayMoving end when this
    /// turns false, which HideGameplayMove causes by clearing currentCharacter.
    /// </summary>
    public static bool IsControlling
    {
        get
        {
            return Singleton<MoveManager>.instance.currentCharacter != null;
        }
    }

    Character _lastCharacterPlayed = null;
    Character _currentCharacter = null;
    /// <summary>
    /// Stored on OnWorldViewStart and read on OnWorldViewEnd so the UI is brought back only if it
    /// had been showing; the menu flag below works the same way for OnShowMenu and OnHideMenu.
    /// </summary>
    bool wasShowingUIBeforeWorldview;
    bool wasShowingUIBeforeMenu;

    /// <summary>
    /// Runs every frame; all player steering goes through MovePlayer.
    /// </summary>
    void Update()
    {
        MovePlayer();
    }

    void MovePlayer()
    {
        if (!IsControlling)
        {
            return;
        }
        // When the joystick object is inactive in the hierarchy, neither steering nor the debug
        // shortcuts run, so deactivating that object pauses player control without clearing
        // currentCharacter.
        if (!movementUI.movementMobileInputUI.gameObject.activeInHierarchy)
        {
            return;
        }


        Vector2 input = movementUI.movementMobileInputUI.mobileInput;
        // CameraManager.CalculateMove turns the two-axis stick value into the 3D move vector the
        // navmesh agent receives.
        Vector3 move = CameraManager.CalculateMove(input);

        // Called on every frame the stick is active, including frames with zero input.
        currentCharacter.movement.movementNavmesh.MoveAgentUpdate(move);

        // Debug.isDebugBuild is true in the editor and in development builds, so the key shortcuts
        // never run in release builds.
        if (Debug.isDebugBuild)
        {
            MoveShortcuts();
        } 
    }

    /// <summary>
    /// Input.GetKey is true on every frame the key is held, so each shortcut repeats per frame
    /// while held; with M held at 60 frames per second the character jumps 15 units each frame, 900
    /// units in one second.
    /// </summary>
    void MoveShortcuts()
    {
        if (Input.GetKey(KeyCode.M))
        {
            // A point 15 units straight ahead along the character's forward axis.
            Vector3 pos = currentCharacter.transform.forward * 15f + currentCharacter.transform.position;

            currentCharacter.transform.LookAt(pos);
            currentCharacter.transform.position = pos;
        }

        // N jumps to the first particle of the shown path; the Count check keeps
        // GetFirstDestParticle from being read when the path is empty.
        if (Input.GetKey(KeyCode.N) && moveDestinationArea.particlesPath.Count > 0)
        {
            Vector3 pos = moveDestinationArea.GetFirstDestParticle.transform.position;

            currentCharacter.transform.LookAt(pos);
            currentCharacter.transform.position = pos;
        }

        // B jumps straight to the final destination point and then calls CameraFollow.CamFollow
        // with the character.
        if (Input.GetKey(KeyCode.B))
        {
            currentCharacter.transform.position = moveDestinationArea.GetFinalDestPoint;
            CameraFollow.CamFollow(true, currentCharacter);
        }
    }

    /// <summary>
    /// Deactivates the destination area, joystick, nickname labels and near-player object; unlike
    /// HideGameplayMove it does not clear currentCharacter, remove the Rigidbody or raise
    /// OnMoveEnd.
    /// </summary>
    public void ResetManager()
    {
        moveDestinationArea.gameObject.SetActive(false);
        movementUI.movementMobileInputUI.gameObject.SetActive(false);
        movementUI.nicknamesController.gameObject.SetActive(false);
        charactersNearPlayer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Needs currentCharacter to be set already, as GameplayMoving does just before calling it,
    /// since the character's movement and id are read below. The time value goes to ShowMobileUI;
    /// GameplayMoving passes 0 instead of 0.5 while skipping.
    /// </summary>
    public void ShowGameplayMove(string helpbra = "", string helpusa = "", bool notification = false, float time = 0.5f)
    {
        // Help text changes only when both localization keys are given; with either one empty the
        // previous help text stays.
        if (helpbra != string.Empty && helpusa != string.Empty)
        {
            HelpBook.SetHelpText(LocalizationManager.Get<string>(helpbra, helpusa));
        }

        movementUI.ShowMobileUI(true, time);
        movementUI.nicknamesController.gameObject.SetActive(true);
        currentCharacter.movement.OnShowGameplayMove();

        // Adds a kinematic, gravity-free Rigidbody for the duration of the move; HideGameplayMove
        // destroys it again.
        AddRigidbodyToCharacter(currentCharacter);
        charactersNearPlayer.gameObject.SetActive(true);

        // Arguments alternate key and value; OnEventRaised below reacts to the OnMoveStart name by
        // adding the map markers one second later.
        RaiseEvent("event", "OnMoveStart", "characterid", currentCharacter.id, "notification", notification);

    }

    /// <summary>
    /// A nickname, when given, replaces the character argument. A speed of 0 keeps the current
    /// moveSpeed; otherwise it is replaced, and speedModifier then multiplies the result, so speed
    /// 4 with speedModifier 1.5 gives 6. Both modifiers multiply the stored value, so repeated
    /// calls compound: two calls with animationSpeedModifier 2 leave animator.speed at four times
    /// its starting value.
    /// </summary>
    public static void SetCharacterAttributes(string nickname = "", Character character = null, float speed = 0f, float animationSpeedModifier = 1f, float speedModifier = 1f, float obstacle_size = 0f, bool set_obstacle_disable = false)
    {
        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (character == null)
        {
            Debug.Log("SetCharacterAttributes failed character not found!");
            return;
        }

        if (speed != 0) { character.movement.moveSpeed = speed; }

        if (speedModifier != 1f) { character.movement.moveSpeed *= speedModifier; }
        if (animationSpeedModifier != 1f) { character.animator.speed *= animationSpeedModifier; }

        // The flag can only disable the NavMeshObstacle; false leaves it as it was.
        if (set_obstacle_disable) { character.movement.movementNavmesh.navMeshObstacle.enabled = false; }
    }

    /// <summary>
    /// A nickname, when given, replaces the character argument. The body gets no gravity and is
    /// kinematic, so physics forces do not move it, and its Y position and all three rotation axes
    /// are frozen.
    /// </summary>
    public static void AddRigidbodyToCharacter(Character character = null, string nickname = "")
    {
        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        Rigidbody rigidbody = character.GetOrAddComponent<Rigidbody>();
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        // The Collider on the same object is made solid rather than a trigger, so it takes part in
        // contacts alongside the kinematic body.
        Collider collider = rigidbody.GetOrAddComponent<Collider>();
        collider.isTrigger = false;
    }

    /// <summary>
    /// Can run with no controlled character: then only the UI and near-player object are hidden and
    /// OnMoveEnd is raised with an empty character id.
    /// </summary>
    public void HideGameplayMove(float time = 0.5f)
    {
        movementUI.HideMobileUI(time);

        string id = string.Empty;

        if (IsControlling)
        {

            id = currentCharacter.id;

            currentCharacter.movement.OnHideGameplayMove();

            // DestroyImmediate removes the Rigidbody added in ShowGameplayMove at once rather than
            // at frame end; the Collider set up alongside it stays.
            DestroyImmediate(currentCharacter.GetComponent<Rigidbody>());

            // Clearing control makes IsControlling false, which stops Update steering this
            // character and releases the waits in WaitingGameplayMove and GameplayMoving.
            currentCharacter = null;
        }

        movementUI.nicknamesController.gameObject.SetActive(false);
        charactersNearPlayer.gameObject.SetActive(false);

        // OnEventRaised removes the map markers when OnMoveEnd arrives.
        RaiseEvent("event", "OnMoveEnd", "characterid", id);
    }

   

    

    /// <summary>
    /// Finishes once the destination area reports arrival or control has ended by other means, then
    /// waits a further 0.2 seconds before returning.
    /// </summary>
    public static IEnumerator WaitingGameplayMove()
    {
        yield return new WaitUntil(() => Singleton<MoveManager>.instance.moveDestinationArea.hasReachedDestination || !IsControlling);
        yield return new WaitForSeconds(0.2f);

    }

    /// <summary>
    /// Ends the current gameplay move from outside through HideGameplayMove, using its default time
    /// of 0.5.
    /// </summary>
    public static void GameplayMoveEnd()
    {
        Singleton<MoveManager>.instance.HideGameplayMove();
    }

    /// <summary>
    /// Starts GameplayMoving on the singleton and returns at once, so the caller cannot wait for
    /// arrival; yield on GameplayMoving directly to wait. Here point becomes GameplayMoving's
    /// destination, the path is always shown, and the chunk-list, spot-array, spot-pair and
    /// chunk-array path selectors are left unset.
    /// </summary>
    public static void GameplayMove(float delay = 0f, Character character = null, string nickname = "", Character toCharacter = null, string toNickname = "", Vector3 point = default, Vector3 offset = default, Transform target = null, string toNearestPropChild = "", string toNearestPropChildScenario = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string[] spots = null, string spotsScenario = "", Vector3[] path = null, Transform pathParent = null, float destArea = 8f, string helpbra = "", string helpusa = "", string followerNickname = "", bool notification = false)
    {
        Singleton<MoveManager>.instance.StartCoroutine(GameplayMoving(delay, character, nickname, toCharacter, toNickname, toNearestPropChild, toNearestPropChildScenario, spot, spotScenario, toChunkPosition, null, point, offset, target, path, pathParent, string.Empty, string.Empty, spots, spotsScenario, null, null, destArea, helpbra, helpusa, true, followerNickname, notification));
    }

    /// <summary>
    /// Resolves the moving character, then a destination and a path, each by overwriting in order:
    /// destination comes from toCharacter, then target, nearest prop child, spot and finally
    /// toChunkPosition; path comes from spotScenario_array, then spots, chunksPosAndSpotScenario,
    /// spotArray and finally chunkArray. When a path is set, destination is ignored and only offset
    /// reaches the path's last point. With neither, the character is controlled freely until
    /// control ends elsewhere.
    /// </summary>
    public static IEnumerator GameplayMoving(float delay = 0f, Character character = null, string nickname = "", Character toCharacter = null, string toNickname = "", string toNearestPropChild = "", string toNearestPropChildScenario = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string[] chunksPosAndSpotScenario = null, Vector3 destination = default, Vector3 offset = default, Transform target = null, Vector3[] path = null, Transform pathParent = null, string spotArray = "", string spotArrayScenario = "", string[] spots = null, string spotsScenario = "", string[] spotScenario_array = null, string[] chunkArray = null, float destArea = 8f, string helpbra = "", string helpusa = "", bool showPath = true, string followerNickname = "", bool notification = false)
    {
        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (toNickname != string.Empty)
        {
            toCharacter = CharacterManager.FindCharacter(toNickname);
        }

        if (toCharacter != null)
        {
            destination = toCharacter.transform.position;
        }

        if (target != null)
        {
            destination = target.position;
        }

        if (toNearestPropChild != string.Empty)
        {
            // Uses the character's current position to pick the nearest prop child, so the
            // character must already be resolved here.
            destination = ScenarioManager.GetNearestPropChild(toNearestPropChild, toNearestPropChildScenario, character.transform.position, false).position;
        }

        if (character == null)
        {
            // Only prints; the method carries on with the null character.
            print("GameplayDestination Recevinng null character!");
        }

        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
            {
                destination = ScenarioManager.GetSpotPos(spotScenario, spot);
            }
            else
            {
                destination = ScenarioManager.FindSpotPos(spot);
            }
        }

        // The array holds spot and scenario names in pairs, spot first: with four entries the path
        // gets two points, from GetSpotPos(entry 1, entry 0) and GetSpotPos(entry 3, entry 2).
        if (spotScenario_array != null)
        {
            path = new Vector3[spotScenario_array.Length / 2];
            int count = 0;     
            for (int i = 0; i < spotScenario_array.Length; i += 2)
            {
                path[count++] = ScenarioManager.GetSpotPos(spotScenario_array[i + 1], spotScenario_array[i]);

            }
        }

        if (toChunkPosition != string.Empty)
        {
            destination = ScenarioManager.GetChunkPosition(toChunkPosition);
        }

        if (spots != null)
        {
            if (spotsScenario != string.Empty)
            {
                path = ScenarioManager.GetSpotsPos(spotsScenario, spots);
            }
            else
            {
                path = ScenarioManager.FindSpotsPos(spots);
            }
        }

        // All entries except the last two name chunks, and the last two together name one spot
        // through GetSpotPos. With four entries the path has three points: chunk positions for
        // entries 0 and 1, then that spot as the final point.
        if (chunksPosAndSpotScenario != null)
        {
            path = new Vector3[chunksPosAndSpotScenario.Length - 1];

            for(int i = 0; i < chunksPosAndSpotScenario.Length - 2; i++)
            {
                path[i] = ScenarioManager.GetChunkPosition(chunksPosAndSpotScenario[i]);
            }

           path.SetLast(ScenarioManager.GetSpotPos(chunksPosAndSpotScenario.GetLast(0), chunksPosAndSpotScenario.GetLast(1)));

        }

        if (spotArray != string.Empty)
        {
            if (spotArrayScenario != string.Empty)
            {
                path = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray);
            }
            else
            {
                path = ScenarioManager.FindSpotsArrayPos(spotArray);
            }
        }

        if (chunkArray != null)
        {
            path = ScenarioManager.GetChunkPositions(chunkArray);
        }

        destination = destination + offset;


        // A destination of exactly Vector3.zero counts as none, so a target at the world origin
        // with no offset leaves path null and falls into the free-control branch below; any path
        // set above always wins over destination.
        if (destination != default && path == null)
        {
            path = new Vector3[] { destination };
            offset = default;
        }

        // Control begins here, before the delay, so IsControlling is already true while the delay
        // runs.
        Singleton<MoveManager>.instance.currentCharacter = character;

        // The delay is dropped while playback is skipping gameplay moves.
        if (delay > 0f && !Singleton<PlaybackManager>.instance.skipGameplayMoving)
        {
            yield return new WaitForSeconds(delay);
        }


        Singleton<MoveManager>.instance.ShowGameplayMove(helpbra, helpusa, notification, Singleton<PlaybackManager>.instance.skipGameplayMoving ? 0f: 0.5f);

        if (path != null)
        {

            // The offset is added to the last point here. A one-point path built from destination
            // already holds it, so offset was cleared there and it is applied only once.
            path.SetLast(path.GetLast(0) + offset);

            // Taken after the offset has been added, so the follower and the skip placement both
            // use the final end point.
            Vector3 lastPoitToSend = path.GetLast(0);

            if (followerNickname != string.Empty)
            {
                // Sends the follower along the navmesh to the same end point, walking, with a
                // stopping distance of 2; Move returns at once, so the follower travels in
                // parallel with the player.
                MoveManager.Move(0f, null, string.Empty, followerNickname, lastPoitToSend, null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, default, string.Empty, default, 0, default, Space.World, null, false, true, false, 2f, false);

            }

            // The area keeps this exact array; the skip check below compares destPoints to it by
            // reference, not by contents.
            Singleton<MoveManager>.instance.moveDestinationArea.Setup(showPath, path, destArea);

            // This polls every 0.05 s until the destination area reports arrival. While skipping,
            // the character and any follower are placed near the last point on each pass while the
            // area still shows this path: a move ended by GameplayMoveEnd keeps polling, and must
            // not pull the character back from the next move's area.
            while (true)
            {
                yield return new WaitForSeconds(0.05f);

                if (Singleton<MoveManager>.instance.moveDestinationArea.hasReachedDestination)
                {
                    break;
                }

                // The jitter radius below is destArea * 0.1, which is 0.8 units for the default
                // destArea of 8.
                if (Singleton<PlaybackManager>.instance.skipGameplayMoving && Singleton<MoveManager>.instance.moveDestinationArea.destPoints == path)
                {
                    if (followerNickname != string.Empty)
                    {
                        MoveManager.SetCharacterPosRot(followerNickname, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default, lastPoitToSend + RandomUtils.GetRandomPointInCircle(destArea * 0.1f), Vector3.zero, 1f, Vector3.zero, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.zero, 0f, 0f, null, false, false);
                    }


                    MoveManager.SetCharacterPosRot(string.Empty, string.Empty, character, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default, lastPoitToSend + RandomUtils.GetRandomPointInCircle(destArea * 0.1f), Vector3.zero, 1f, Vector3.zero, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.zero, 0f, 0f, null, false, false);
                    CameraFollow.CamFollow(true, character);
                }
            }

            // Hides the destination area once arrival is reported; HideGameplayMove below does not
            // do this.
            Singleton<MoveManager>.instance.moveDestinationArea.gameObject.SetActive(false);

            if (followerNickname != string.Empty)
            {
                // Looks for a direct child of this manager named Follower_Helper and destroys it
                // if present; Destroy takes effect at the end of the frame.
                Transform previousFriend = Singleton<MoveManager>.instance.transform.Find("Follower_Helper");

                if (previousFriend != null)
                    Destroy(previousFriend.gameObject);

                // Passes stopMovement true with a zero position, so the follower's movement is
                // stopped once the player has arrived.
                MoveManager.SetCharacterPosRot(followerNickname, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default, Vector3.zero, Vector3.zero, 1f, Vector3.zero, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.zero, 0f, 0f, null, false, true);
            }

            // Releases control and hides the UI, passing 0 instead of 0.5 while skipping.
            Singleton<MoveManager>.instance.HideGameplayMove(Singleton<PlaybackManager>.instance.skipGameplayMoving ? 0f: 0.5f);
        }
        else
        {
            // With no destination and no path the player roams freely, and this coroutine waits
            // until something else, such as GameplayMoveEnd, clears control; HideGameplayMove is
            // not called from this branch.
            Debug.Log("Waiting Character being controlled=" + Singleton<MoveManager>.instance.currentCharacter.name);

            yield return new WaitWhile(() => IsControlling);
        }

    }

    /// <summary>
    /// Places characters[i] at points[i]. The loop runs over points, so the character list needs at
    /// least as many entries as there are points, and extra characters stay where they are.
    /// nicknameThem and spotArray, when given, replace the list and the points.
    /// </summary>
    public static void SetCharactersPosRot(string nicknameThem = "", List<Character> characters = null, string spotArray = "", Vector3[] points = null)
    {
        if (nicknameThem != string.Empty)
        {
            characters = CharacterManager.FindCharacters(nicknameThem);
        }

        if (spotArray != string.Empty)
        {
            points = ScenarioManager.FindSpotsArrayPos(spotArray);
        }

        for (int i = 0; i < points.Length; i++)
        {
            Character character = characters[i];
            Vector3 point = points[i];

            SetCharacterPosRot(string.Empty, string.Empty, character, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default, point, Vector3.zero, 1f, Vector3.zero, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.zero, 0f, 0f, null, false, false);
        }
    }

    /// <summary>
    /// Returns Vector3.zero when the character is missing, which the zero checks in
    /// SetCharacterPosRot and Moving treat as unset. With Space.Self the offset is measured along
    /// the character's own axes: offset (1, 0, 2) lands 2 units ahead of it and 1 to its right.
    /// </summary>
    public static Vector3 GetCharacterPos(string nickname, Vector3 offset = default, Space space = Space.Self)
    {
        Character character = CharacterManager.FindCharacter(nickname);

        if (character == null)
        {
            Debug.Log("GetCharacterPosition failed not found=" + nickname);
            return Vector3.zero;
        }

        Vector3 pos = character.transform.position;

        if (space == Space.Self)
        {
            // forward, right and up are unit vectors, so the offset stays in world units whatever
            // the character's scale.
            pos += character.transform.forward * offset.z;
            pos += character.transform.right * offset.x;
            pos += character.transform.up * offset.y;
        }
        else
        {
            pos += offset;
        }


        return pos;
    }

    /// <summary>
    /// Builds the list of characters to change: nicknameThem, nicknames and charactersWithTag each
    /// replace the list, then a single character from nickname or neasrestFrom is appended. A
    /// shared position comes from toNickname, then spot, then toChunkPosition, each overwriting the
    /// last, and spotArray or toNearestPropChild can replace it per character. Position, rotation,
    /// look direction and parent are then applied to each character in turn.
    /// </summary>
    public static void SetCharacterPosRot(string nickname = "", string neasrestFrom = "", Character character = null, string charactersWithTag = "", string nicknameThem = "", string[] nicknames = null, List<Character> characters = null,
       string spotArray = "", string spotArrayScenario = "", Vector3[] points = null,
       Vector3 offset_indexed = default, Vector3 pos = default, Vector3 pos_add = default, float lerp = 1f, Vector3 rot = default, Vector3 look = default,
       string toNickname = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string toNearestPropChild = "", string toNearestPropChildScenario = "", bool randomLook = false,
       Vector3 offset = default, float randomOffsetRangeMax = 0f, float randomOffsetRangeMin = 0f, Transform parent = null, bool setParentCharacterManager = false, bool stopMovement = false)
    {
        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (neasrestFrom != string.Empty)
        {
            string from = neasrestFrom;
            character = CharacterManager.GetNearestCharacter(new Vector3(), from);

        }

        if (nicknameThem != string.Empty)
        {
            characters = CharacterManager.FindCharacters(nicknameThem);
        }

        if (nicknames != null)
        {
            string[] array = nicknames;
            characters = CharacterManager.FindCharacters(string.Empty, array);
        }

        if (toNickname != string.Empty)
        {
            string from = toNickname;
            pos = GetCharacterPos(from);
        }

        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
            {
                pos = ScenarioManager.GetSpotPos(spotScenario, spot);
            }
            else
            {
                pos = ScenarioManager.FindSpotPos(spot);
            }
        }

        if (toChunkPosition != string.Empty)
        {
            pos = ScenarioManager.GetChunkPosition(toChunkPosition);
        }

        if (charactersWithTag != string.Empty)
        {
            characters = CharacterManager.FindCharacters(string.Empty, null, string.Empty, null, false, string.Empty, charactersWithTag);

        }

        if (characters == null)
        {
            // Gives the loop below a list even when only a single character was given.
            characters = new List<Character>();
        }

        if (character != null)
        {
            // The single character is appended to the list passed in, so a caller-supplied list
            // gains that entry.
            characters.Add(character);
        }

        Vector3 basePos = pos;

        for (int i = 0; i < characters.Count; i++)
        {
            Character targetCharacter = characters[i];
            pos = basePos;

            // Character i takes spot i of the array, so the spot array needs at least as many
            // entries as there are characters.
            if (spotArray != string.Empty)
            {
                if (spotArrayScenario != string.Empty)
                {
                    pos = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray, i);
                }
                else
                {
                    pos = ScenarioManager.FindSpotsArrayPos(spotArray)[i];
                }
            }

            if (toNearestPropChild != string.Empty)
            {
                string scenario = toNearestPropChildScenario;

                // The nearest prop child is chosen from each character's own position, so
                // different characters can end at different children.
                pos = ScenarioManager.GetNearestPropChild(toNearestPropChild, scenario, targetCharacter.transform.position, false).position;
            }

            // offset_indexed spreads characters by index: (2, 0, 0) puts the first three at +0, +2
            // and +4 on x.
            pos += offset_indexed * i;

            pos += offset;

            // pos is reset to its base value each iteration, so offsets and random jitter apply to
            // each character alone.
            pos += RandomUtils.GetRandomPointInCircle(randomOffsetRangeMin, randomOffsetRangeMax);

            // A zero result means no position was given, and the position is left alone. lerp 1
            // jumps there and lerp 0.5 moves halfway: from (0, 0, 0) toward (10, 0, 0) it lands at
            // (5, 0, 0), applied once rather than animated.
            if (pos != default)
            {
                targetCharacter.transform.position = Vector3.Lerp(targetCharacter.transform.position, pos, lerp);
            }

            // pos_add moves the character by a world-space amount after any placement.
            if (pos_add != default)
            {
                targetCharacter.transform.Translate(pos_add, Space.World);
            }

            if (rot != default)
            {
                targetCharacter.transform.eulerAngles = rot;
            }

            // randomLook stays true across iterations, so each character gets its own random
            // direction.
            if (randomLook)
            {
                look = RandomUtils.Direction();
            }

            // Applied after rot, so a look direction overrides rot when both are set.
            if (look != default)
            {
                targetCharacter.transform.eulerAngles = Vector3Utils.DirectionToEuler(look);
            }

            // setParentCharacterManager overrides any parent argument.
            if (setParentCharacterManager)
            {
                parent = CharacterManager.instance.transform;
            }

            if (parent != null)
            {
                // SetParent keeps the world position by default, so reparenting does not move the
                // character.
                targetCharacter.transform.SetParent(parent);
            }

            if (stopMovement)
            {
                targetCharacter.movement.Stop();
            }
        }
    }

    /// <summary>
    /// The pusher walks up behind the pushed object, faces it, plays IsPushing and both slide by
    /// direction together. Without a direction, it runs from other to point: other at (0, 0, 0) and
    /// point (4, 0, 0) give direction (4, 0, 0), the pusher stops at (-1.5, 0, 0) and other ends at
    /// (4, 0, 0). modifierDistance scales the push length. A found otherCharacter replaces the
    /// other argument, and otherIsNearest replaces otherNickname.
    /// </summary>
    public static IEnumerator Pushing(string nickname = "", Character character = null, GameObject other = null, Character otherCharacter = null, string otherNickname = "", bool otherIsNearest = false, Vector3 direction = default, Vector3 point = default, string spot = "", string spotScenario = "", float speed = 6f, float modifierDistance = 1f)
    {
        // The spot needs both names; with only one, point stays as given.
        if (spot != string.Empty && spotScenario != string.Empty)
        {
            point = ScenarioManager.GetSpotPos(spotScenario, spot);
        }

        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (otherNickname != string.Empty)
        {
            otherCharacter = CharacterManager.FindCharacter(otherNickname);
        }

        if (otherIsNearest)
        {
            otherCharacter = CharacterManager.GetNearestCharacter(new Vector3(), string.Empty, character);
        }

        if (otherCharacter != null)
        {
            other = otherCharacter.gameObject;
        }

        if (direction == new Vector3())
        {
            direction = point - other.transform.position;
        }

        direction *= modifierDistance;

        // 1.5 units back from other along the push direction, on the side opposite where it will
        // be pushed.
        Vector3 nearOtherPos = other.transform.position - direction.normalized * 1.5f;

        // A stopping distance of 0 makes the pusher end on that spot; skipMoving makes the walk
        // instant.
        yield return character.movement.movementTween.Moving
        (
            nearOtherPos,
            false,
            0f,
            null,
            Singleton<PlaybackManager>.instance.skipMoving
        );

        yield return character.movement.movementTween.Looking(other.transform.position, Singleton<PlaybackManager>.instance.skipLooking ? 0f : 0.5f);

        CharacterManager.GestureStart(string.Empty, character, string.Empty, string.Empty, null, null, null, "IsPushing", false);

        // iTween takes either a time or a speed: time 0 finishes at once when skipping, otherwise
        // both objects move at the given speed in units per second, and since both travel the same
        // vector at the same speed they keep their distance.
        System.Collections.Hashtable moveHashOther = iTween.Hash("position", other.transform.position + direction, "easetype", iTween.EaseType.linear);
        if (Singleton<PlaybackManager>.instance.skipMoving)
        {
            moveHashOther.Add("time", 0);
        }
        else
        {
            moveHashOther.Add("speed", speed);
        }
        iTween.MoveTo(other.gameObject, moveHashOther);

        System.Collections.Hashtable moveHash = iTween.Hash("position", character.transform.position + direction, "easetype", iTween.EaseType.linear);
        if (Singleton<PlaybackManager>.instance.skipMoving)
        {
            moveHash.Add("time", 0);
        }
        else
        {
            moveHash.Add("speed", speed);
        }
        iTween.MoveTo(character.gameObject, moveHash);


        // Waits on the pushed object's tween only; the pusher's tween covers the same distance at
        // the same speed.
        yield return iTweenUtils.WaitingItween(other, string.Empty);


        CharacterManager.GestureStop(string.Empty, character, string.Empty, string.Empty, null, string.Empty, null, null, false, "IsPushing");
    }


    /// <summary>
    /// A nickname, when given, replaces the character argument; the character must be found, since
    /// its movement is read directly.
    /// </summary>
    public static bool IsMoving(string nickname = "", Character character = null)
    {
        if (nickname != string.Empty )
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        return character.movement.IsMoving; 
    }

    /// <summary>
    /// Polls every 0.2 seconds until no listed character is moving or maxTime passes; a maxTime of
    /// 0 or less means no limit. The first check comes after the first 0.2-second wait, and with
    /// maxTime 3 the loop ends at the first poll past 3 seconds, about 3.2 seconds after starting.
    /// nicknames replaces the list built from nickname when both are given.
    /// </summary>
    public static IEnumerator WaitingToMove(string nickname = "", string[] nicknames = null, List<Character> characters = null, float maxTime = -1f, bool stopAtEnd = false)
    {
        float startTime = Time.timeSinceLevelLoad;

        if (nickname != string.Empty)
        {
            characters = new List<Character> { CharacterManager.FindCharacter(nickname) };
        }

        if (nicknames != null)
        {
            string[] array = nicknames;
            characters = CharacterManager.FindCharacters(string.Empty, array);
        }

        while (true)
        {
            yield return new WaitForSeconds(0.2f);

            bool someoneMoving = false;
            // One moving character is enough to keep waiting.
            for (int i = 0; i < characters.Count; i++)
            {
                Character character = characters[i];

                if (IsMoving("", character))
                {
                    someoneMoving = true;
                    break;
                }
            }

            if (!someoneMoving)
            {
                break;
            }

            if (maxTime > 0)
            {
                if (Time.timeSinceLevelLoad - startTime > maxTime)
                {
                    Debug.Log("maxTime reached for Waiting it maxTime=" + maxTime);

                    break;
                }
            }
        }

        // Stops every listed character, also after a timeout.
        if (stopAtEnd)
        {
            characters.ForEach((c) => { c.movement.Stop(); });
        }
    }

    /// <summary>
    /// Starts Moving on the singleton and returns at once. Its nearestTo goes into Moving's
    /// nearestFrom, which picks the moving character rather than the destination; the prop-child,
    /// effect and chunk-list selectors are left unset.
    /// </summary>
    public static void Move(float delay = 0f, Character character = null, string nearestTo = "", string nickname = "", Vector3 point = default, Transform target = null, Character toCharacter = null, string toNickname = "", string[] toNearestNicknames = null, string spot = "", string spotScenario = "", string toChunkPosition = "", string spotArray = "", string spotArrayScenario = "", int spotArrayIndex = -1, string toNearestSpotArray = "", string toNearestSpotArrayScenario = "", string toNearestSpotArrayNext = "", string toNearestSpotArrayScenarioNext = "", Vector3 toNearestSpotArrayNextReference = default, string toNearestSpotArrayNextReferenceNickname = "", Vector3 offset = default, float randomOffsetRange = 0f, Vector3 dir = default, Space dirSpace = Space.World, Vector3[] path = null, bool running = false, bool navMesh = false, bool avoidObstacles = false, float stoppingDistance = 2f, bool instant = false, System.Action<Character> oncomplete = null, Vector3 lookDirAtEnd = default, bool deactivateAtEnd = false, bool dieAtEnd = false)
    {
        Singleton<MoveManager>.instance.StartCoroutine(Moving(delay, character, false, string.Empty, nearestTo, nickname, point, target, toCharacter, toNickname, toNearestNicknames, spot, spotScenario, toChunkPosition, string.Empty, string.Empty, toNearestSpotArray, toNearestSpotArrayScenario, toNearestSpotArrayNext, toNearestSpotArrayScenarioNext, toNearestSpotArrayNextReference, toNearestSpotArrayNextReferenceNickname, string.Empty, spotArray, spotArrayScenario, spotArrayIndex, offset, randomOffsetRange, dir, dirSpace, path, null, running, navMesh, avoidObstacles, stoppingDistance, instant, string.Empty, oncomplete, lookDirAtEnd, deactivateAtEnd, dieAtEnd));
    }

    /// <summary>
    /// Resolves the moving character from nickname, then nearestFrom, and a destination by
    /// overwriting in order: point, target, toCharacter, toNearestEffect, spot, toNearestPropChild,
    /// the nearest spot-array child, the next spot-array child, a spot-array index and finally
    /// toChunkPosition. spotArray without an index, or chunksPosAndSpotScenario, sets a path
    /// instead. A non-zero destination wins over dir, and dir wins over the path. After the move
    /// completes, the character may die, turn or be deactivated.
    /// </summary>
    public static IEnumerator Moving(float delay = 0f, Character character = null, bool toNearestToMe = false, string toNearestTo = "", string nearestFrom = "", string nickname = "", Vector3 point = default, Transform target = null, Character toCharacter = null, string toNickname = "", string[] toNearestNicknames = null, string spot = "", string spotScenario = "", string toChunkPosition = "", string toNearestPropChild = "", string toNearestPropChildScenario = "", string toNearestSpotArray = "", string toNearestSpotArrayScenario = "", string toNearestSpotArrayNext = "", string toNearestSpotArrayScenarioNext = "", Vector3 toNearestSpotArrayNextReference = default, string toNearestSpotArrayNextReferenceNickname = "", string toNearestEffect = "", string spotArray = "", string spotArrayScenario = "", int spotArrayIndex = -1, Vector3 offset = default, float randomOffsetRange = 0f, Vector3 dir = default, Space dirSpace = Space.World, Vector3[] path = null, string[] chunksPosAndSpotScenario = null, bool running = false, bool navMesh = false, bool avoidObstacles = false, float stoppingDistance = 2f, bool instant = false, string onprogresspath_coroutine_async = "", System.Action<Character> oncomplete = null, Vector3 lookDirAtEnd = default, bool deactivateAtEnd = false, bool dieAtEnd = false)
    {
        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (toNearestToMe)
        {
            toNearestTo = nickname;
        }

        if (toNearestTo != string.Empty)
        {
            string from = toNearestTo;
            toCharacter = CharacterManager.GetNearestCharacter(new Vector3(), from);
        }

        if (nearestFrom != string.Empty)
        {
            string from = nearestFrom;
            character = CharacterManager.GetNearestCharacter(new Vector3(), from);
        }

        Vector3 destination = new Vector3();

        if (point != new Vector3())
        {
            destination = point;
        }

        if (target != null)
        {
            destination = target.position;
        }

        if (toNickname != string.Empty)
        {
            toCharacter = CharacterManager.FindCharacter(toNickname);
        }

        if (toNearestNicknames != null)
        {
            string from = nickname;
            toCharacter = CharacterManager.GetNearestCharacter(new Vector3(), from, null, false, string.Empty, null, string.Empty, toNearestNicknames);
        }

        if (toCharacter != null)
        {
            destination = toCharacter.transform.position;
        }

        // The effect, prop-child and spot-array lookups below read the character's position before
        // the null check further down, so they need a resolved character.
        if (toNearestEffect != string.Empty)
        {
            Vector3 from = character.transform.position;
            string name = toNearestEffect;
            destination = EffectManager.GetNearestEffect(from, string.Empty, name).transform.position;
        }

        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
            {
                destination = ScenarioManager.GetSpotPos(spotScenario, spot);
            }
            else
            {
                destination = ScenarioManager.FindSpotPos(spot);
            }
        }

        if (toNearestPropChild != string.Empty)
        {
            destination = ScenarioManager.GetNearestPropChild(toNearestPropChild, toNearestPropChildScenario, character.transform.position, false).position;
        }

        if (toNearestSpotArray != string.Empty && toNearestSpotArrayScenario != string.Empty)
        {
            destination = ScenarioManager.GetNearestSpotArrayChild(toNearestSpotArray, toNearestSpotArrayScenario, character.transform.position);
        }

        // Picks the spot after the one nearest to a reference point. With five spots and the
        // nearest at index 2 the destination is spot 3; with the nearest at index 4, the last, or
        // an index below 0, it only logs and leaves destination unchanged. The reference comes
        // from the named character when given, otherwise the given vector, and a zero reference
        // falls back to the mover's own position.
        if (toNearestSpotArrayNext != string.Empty && toNearestSpotArrayScenarioNext != string.Empty)
        {
            if (toNearestSpotArrayNextReferenceNickname != string.Empty)
            {
                toNearestSpotArrayNextReference = GetCharacterPos(toNearestSpotArrayNextReferenceNickname);
            }

            if (toNearestSpotArrayNextReference == new Vector3())
            {
                toNearestSpotArrayNextReference = character.transform.position;
            }

            Vector3[] points = ScenarioManager.GetSpotsArrayPos(toNearestSpotArrayScenarioNext, toNearestSpotArrayNext);

            int currentChildIndex = ScenarioManager.GetNearestSpotArrayChildIndex(toNearestSpotArrayNext, toNearestSpotArrayScenarioNext, toNearestSpotArrayNextReference);

            if (currentChildIndex >= 0 && currentChildIndex < points.Length - 1)
            {
                destination = points[currentChildIndex + 1];
            }
            else
            {
                Debug.Log("Moving toNearestSpotArrayNext index overflow");
            }
        }




        if (spotArray != string.Empty && spotArrayScenario != string.Empty)
        {
            if (spotArrayIndex >= 0)
            {
                destination = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray, spotArrayIndex);

            }
            else
            {
                path = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray);
            }
        }

        if (chunksPosAndSpotScenario != null)
        {
            path = new Vector3[chunksPosAndSpotScenario.Length - 1];

            for (int i = 0; i < chunksPosAndSpotScenario.Length - 2; i++)
            {
                path[i] = ScenarioManager.GetChunkPosition(chunksPosAndSpotScenario[i]);
            }

            path.SetLast(ScenarioManager.GetSpotPos(chunksPosAndSpotScenario.GetLast(0), chunksPosAndSpotScenario.GetLast(1)));

        }

        if (toChunkPosition != string.Empty)
        {
            destination = ScenarioManager.GetChunkPosition(toChunkPosition);
        }

        // randomOffsetRange replaces offset instead of adding to it: offset (1, 0, 0) with range 2
        // becomes a random point from GetRandomPointInCircle(2), and the (1, 0, 0) is lost.
        if (randomOffsetRange > 0f)
        {
            offset = RandomUtils.GetRandomPointInCircle(randomOffsetRange);
        }

        // A missing character ends the coroutine without moving anyone or calling oncomplete.
        if (character == null)
        {
            Debug.Log("Moving failed not found nickname=" + nickname);
            yield break;
        }

        // Skipping playback makes every move instant, which also drops the delay.
        if (Singleton<PlaybackManager>.instance.skipMoving)
        {
            instant = true;
        }

        if (delay > 0f && !instant)
        {
            yield return new WaitForSeconds(delay);
        }

        // avoidObstacles alone is enough to choose the navmesh agent.
        bool useNavMeshAgent = navMesh || avoidObstacles;

        // The path is never null after this, so the path branches below always have an array to
        // follow.
        if (path == null)
        {
            path = new Vector3[] { destination };
        }

        if (useNavMeshAgent)
        {
            if (destination != new Vector3())
            {
                yield return character.movement.movementNavmesh.MovingAgent(destination + offset, running, stoppingDistance, avoidObstacles, 60f, instant, oncomplete);
            }
            else if (dir != new Vector3())
            {
                yield return character.movement.movementNavmesh.MovingAgentDir(dir + offset, dirSpace, stoppingDistance, running, avoidObstacles, oncomplete, instant);
            }
            else
            {
                if (path != null)
                {
                    yield return character.movement.movementNavmesh.MovingAgentPath(Vector3Utils.AddOffset(path, offset), running, avoidObstacles, stoppingDistance, null, oncomplete, onprogresspath_coroutine_async, instant);
                }
            }
        }
        else
        {
            if (destination != new Vector3())
            {
                yield return character.movement.movementTween.Moving(destination + offset, running, stoppingDistance, oncomplete, instant);
            }
            else if (dir != new Vector3())
            {
                yield return character.movement.movementTween.MovingDir(dir + offset, dirSpace, running, stoppingDistance, oncomplete, instant);
            }
            else
            {
                if (path != null)
                {
                    yield return character.movement.movementTween.MovingPath(Vector3Utils.AddOffset(path, offset), running, stoppingDistance, oncomplete, null, onprogresspath_coroutine_async, instant);
                }
            }
        }


        // These run only after the chosen movement coroutine has finished, since it is yielded on
        // above.
        if (dieAtEnd)
        {
            character.Die();
        }

        if (lookDirAtEnd != new Vector3())
        {
            // Look starts its own coroutine and is not waited for, so Moving can finish before the
            // turn does.
            Look (character: character, dir: lookDirAtEnd);
        }

        if (deactivateAtEnd && character != null)
        {
            character.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts MovingThem on the singleton and returns at once. nickname becomes MovingThem's
    /// nicknameThem, and each character's stopping distance gets a random extra drawn from a range
    /// of 5; toCharacter, the direction array, the exclusion array and the all-done callback are
    /// left unset.
    /// </summary>
    public static void MoveThem(float delay = 0f, string nickname = "", string around_nickname = "", float around_radius = 5f, string[] nicknames = null, string exceptNickname = "", List<Character> characters = null, Vector3 point = default, Transform target = null, Vector3 offset = default, Vector3[] offset_array = null, Vector2[] offset_arrayxz = null, string toNickname = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string spotArray = "", string spotArrayScenario = "", int spotArrayIndex = -1, string toNearestSpotArray = "", string toNearestSpotArrayScenario = "", string toNearestSpotArrayNext = "", string toNearestSpotArrayScenarioNext = "", Vector3 toNearestSpotArrayNextReference = default, string toNearestSpotArrayNextReferenceNickname = "", Vector3 dir = default, Space dirSpace = Space.World, float randomOffsetRange = 0f, bool isRunning = false, bool navMesh = false, float stoppingDistance = 1f, bool instant = false, bool avoidObstacles = false, System.Action<Character> oncomplete = null, Vector3 lookDirAtEnd = default, bool deactivateAtEnd = false)
    {
        Singleton<MoveManager>.instance.StartCoroutine(MovingThem(delay, nickname, exceptNickname, around_nickname, around_radius, null, nicknames, characters, null, point, offset, offset_array, offset_arrayxz, target, toNickname, spot, spotScenario, toChunkPosition, spotArray, spotArrayScenario, spotArrayIndex, toNearestSpotArray, toNearestSpotArrayScenario, toNearestSpotArrayNext, toNearestSpotArrayScenarioNext, toNearestSpotArrayNextReference, toNearestSpotArrayNextReferenceNickname, dir, null, dirSpace, randomOffsetRange, isRunning, navMesh, avoidObstacles, stoppingDistance, instant, 5f, oncomplete, lookDirAtEnd, null, deactivateAtEnd));
    }

    /// <summary>
    /// Chooses the group by overwriting in order: nicknameThem, nicknames, exceptNicknames,
    /// exceptNickname, then the around_nickname and around_radius query. Each character is sent
    /// with Move at once, so all travel in parallel, each getting offset plus its own offset_array
    /// or offset_arrayxz entry and dir plus its dir_array entry by index; any of those arrays that
    /// is given needs an entry for every character.
    /// </summary>
    public static IEnumerator MovingThem(float delay = 0f, string nicknameThem = "", string exceptNickname = "", string around_nickname = "", float around_radius = 5f, string[] exceptNicknames = null, string[] nicknames = null, List<Character> characters = null, Character toCharacter = null, Vector3 point = default, Vector3 offset = default, Vector3[] offset_array = null, Vector2[] offset_arrayxz = null, Transform target = null, string toNickname = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string spotArray = "", string spotArrayScenario = "", int spotArrayIndex = -1, string toNearestSpotArray = "", string toNearestSpotArrayScenario = "", string toNearestSpotArrayNext = "", string toNearestSpotArrayScenarioNext = "", Vector3 toNearestSpotArrayNextReference = default, string toNearestSpotArrayNextReferenceNickname = "", Vector3 dir = default, Vector3[] dir_array = null, Space dirSpace = Space.World, float randomOffsetRange = 0f, bool isRunning = false, bool navMesh = false, bool avoidObstacles = false, float stoppingDistance = 1f, bool instant = false, float stoppingDistanceRandomRange = 5f, System.Action<Character> oncomplete = null, Vector3 lookDirAtEnd = default, System.Action oncompleteall = null, bool deactivateAtEnd = false)
    {
        if (nicknameThem != string.Empty)
        {
            characters = CharacterManager.FindCharacters(nicknameThem);
        }

        if (nicknames != null)
        {
            string[] array = nicknames;
            characters = CharacterManager.FindCharacters(string.Empty, array);
        }

        if (exceptNicknames != null)
        {
            string[] array = exceptNicknames;
            characters = CharacterManager.FindCharacters(string.Empty, null, string.Empty, array);

        }

        if (exceptNickname != string.Empty)
        {
            string except = exceptNickname;
            characters = CharacterManager.FindCharacters(string.Empty, null, except);
        }

        if (around_nickname != string.Empty)
        {
            string around = around_nickname;
            float radius = around_radius;
            characters = CharacterManager.FindCharacters(string.Empty, null, string.Empty, null, false, string.Empty, string.Empty, around, radius);
        }

        if (characters == null)
        {
            Debug.Log("MoveThem failed characters not found");
            yield break;
        }

        // count is shared with every callback below; each finished Move decrements it, and the
        // wait ends when it reaches 0. An empty list gives 0 at once, so oncompleteall runs right
        // away.
        int count = characters.Count;

        for (int i = 0; i < characters.Count; i++)
        {
            Character character = characters[i];
            // stoppingDistanceRandomRange feeds RandomUtils.Range for an extra stopping distance
            // drawn separately for each character.
            Move(delay, character, string.Empty, string.Empty, point, target, toCharacter, toNickname, null, spot, spotScenario, toChunkPosition, spotArray, spotArrayScenario, spotArrayIndex, toNearestSpotArray, toNearestSpotArrayScenario, toNearestSpotArrayNext, toNearestSpotArrayScenarioNext, toNearestSpotArrayNextReference, toNearestSpotArrayNextReferenceNickname, offset + ((offset_array != null) ? offset_array[i] : new Vector3()) + ((offset_arrayxz != null) ? Vector2Utils.ToVector3XZ(offset_arrayxz[i]) : new Vector3()), randomOffsetRange, dir + ((dir_array != null) ? dir_array[i] : new Vector3()), dirSpace, null, isRunning, navMesh, avoidObstacles, stoppingDistance + RandomUtils.Range(stoppingDistanceRandomRange), instant, delegate (Character c)
            {
                count--;
                if (oncomplete != null)
                {
                    oncomplete(c);
                }
            }, lookDirAtEnd, deactivateAtEnd, false);
        }
        // Ends only once each started Move has called its callback.
        yield return new WaitUntil(() => count == 0);
        if (oncompleteall != null)
        {
            oncompleteall();
        }
    }

    /// <summary>
    /// Builds the circle path once with GetCirclePath(10, middle, radius) and walks it laps times,
    /// each lap a full tweened Moving run that is waited for before the next begins; 10 laps by
    /// default.
    /// </summary>
    public static IEnumerator MovingInCircles(string nickname, Vector3 middle, float radius = 5f, bool isRunning = false, int laps = 10)
    {
        List<Vector3> path = Vector3Utils.GetCirclePath(10, middle, radius);

        for (int i = 0; i < laps; i++)
        {
            yield return Moving(0f, null, false, string.Empty, string.Empty, nickname, new Vector3(), null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0f, new Vector3(), Space.World, path.ToArray(), null, isRunning, false, false, 2f, false, string.Empty, null, new Vector3(), false, false);
        }
    }

    /// <summary>
    /// Starts Looking on the singleton and returns at once; callers that must wait for the turn
    /// yield on Looking instead. nearestTo, toNearestNicknames, fromLastLookHistory,
    /// toNearestPropChild and nearestItemPos are left unset, and offsetLookAngle is 0.
    /// </summary>
    public static void Look(Character character = null, string nickname = "", List<Character> characters = null,
        string nicknameThem = "", string exceptNickname = "", string[] nicknames = null, string[] exceptNicknames = null, string charactersWithTag = "", Vector3 point = default, Transform target = null, bool toNearest = false, Character toCharacter = null, string toNickname = "", string spot = "", string spotScenario = "", string toChunkPosition = "", Vector3 offset = default,
        Vector3 dir = default, Vector3[] dir_array = null, bool randomLook = false, Space dirSpace = Space.World, float duration = .5f, bool both = false)
    {
        Singleton<MoveManager>.instance.StartCoroutine(Looking(character, string.Empty, nickname, characters, nicknameThem, nicknames, exceptNickname, exceptNicknames, charactersWithTag, point, target, toCharacter, toNickname, null, toNearest, -1, string.Empty, string.Empty, spot, spotScenario, toChunkPosition, string.Empty, offset, dir, dir_array, randomLook, dirSpace, 0, duration, both));
    }

    /// <summary>
    /// Turns on automatic looking toward toNickname for one character, a group, or both.
    /// allWithNickname replaces the exceptNickname group when both are given, and nickname replaces
    /// the character argument. The look target also gets AddRigidbodyToCharacter, which
    /// StopAutoLook does not undo.
    /// </summary>
    public static void StartAutoLook(string toNickname = "", string nickname = "", string allWithNickname = "", string exceptNickname = "", Character character = null, List<Character> characters = null)
    {
        if (exceptNickname != string.Empty)
        {
            string except = exceptNickname;
            characters = CharacterManager.FindCharacters(string.Empty, null, except);
        }

        if (allWithNickname != string.Empty)
        {
            characters = CharacterManager.FindCharacters(allWithNickname);
        }

        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (character != null)
        {
            character.movement.StartAutoLook(toNickname, null, 0.4f, 12f);
        }

        if (characters != null)
        {
            foreach (Character c in characters)
            {
                c.movement.StartAutoLook(toNickname, null, 0.4f, 12f);
            }
        }

        if (toNickname != string.Empty) 
        {
            AddRigidbodyToCharacter(nickname: toNickname);
        }
    }

    /// <summary>
    /// Uses the same selection as StartAutoLook: allWithNickname over exceptNickname for the group,
    /// nickname over the character argument.
    /// </summary>
    public static void StopAutoLook(string nickname = "", string allWithNickname = "", string exceptNickname = "", Character character = null, List<Character> characters = null)
    {
        if (exceptNickname != string.Empty)
        {
            string except = exceptNickname;
            characters = CharacterManager.FindCharacters(string.Empty, null, except);
        }

        if (allWithNickname != string.Empty)
        {
            characters = CharacterManager.FindCharacters(allWithNickname);
        }

        if (nickname != string.Empty)
        {
            character = CharacterManager.FindCharacter(nickname);
        }

        if (character != null)
        {
            character.movement.StopAutoLook();
        }

        if (characters != null)
        {
            foreach (Character c in characters)
            {
                c.movement.StopAutoLook();
            }
        }
    }

    /// <summary>
    /// Turns a single character, a group, or both toward a destination, then along a direction,
    /// then optionally the other way round. The destination is taken from toCharacter, target,
    /// point, nearest prop child, spot, chunk position and nearest item in that order, a later one
    /// overwriting an earlier one, and offset is then added. toCharacter itself comes from
    /// toNickname, then toNearestNicknames, then toNearest.
    /// </summary>
    public static IEnumerator Looking(Character character = null, string nearestTo = "", string nickname = "", List<Character> characters = null,
        string nicknameThem = "", string[] nicknames = null, string exceptNickname = "", string[] exceptNicknames = null, string charactersWithTag = "", Vector3 point = default, Transform target = null, Character toCharacter = null, string toNickname = "", string[] toNearestNicknames = null, bool toNearest = false, int fromLastLookHistory = -1, string toNearestPropChild = "", string toNearestPropChildScenario = "", string spot = "", string spotScenario = "", string toChunkPosition = "", string nearestItemPos = "", Vector3 offset = default,
        Vector3 dir = default, Vector3[] dir_array = null, bool randomLook = false, Space dirSpace = Space.World, float offsetLookAngle = 0f, float duration = .5f, bool both = false)
    {
        if (nickname != string.Empty) { character = CharacterManager.FindCharacter(nickname); }

        // nearestTo replaces a character found by nickname.
        if (nearestTo != string.Empty) { character = CharacterManager.GetNearestCharacter(new Vector3(), nearestTo); }

        // Group sources overwrite one another in order: nicknameThem, nicknames, exceptNickname,
        // exceptNicknames, charactersWithTag.
        if (nicknameThem != string.Empty)
        {
            characters = CharacterManager.FindCharacters(nicknameThem);
        }

        if (nicknames != null)
        {
            string[] names = nicknames;
            characters = CharacterManager.FindCharacters(string.Empty, names);
        }

        if (exceptNickname != string.Empty)
        {
            string except = exceptNickname;
            characters = CharacterManager.FindCharacters(string.Empty, null, except);
        }

        if (exceptNicknames != null)
        {
            characters = CharacterManager.FindCharacters(string.Empty, null, string.Empty, exceptNicknames);
        }
        if (charactersWithTag != string.Empty)
        {
            characters = CharacterManager.FindCharacters(string.Empty, null, string.Empty, null, false, string.Empty, charactersWithTag);

        }

        if (toNickname != string.Empty) { toCharacter = CharacterManager.FindCharacter(toNickname); }

        if (toNearestNicknames != null)
        {
            string from = nickname;
            toCharacter = CharacterManager.GetNearestCharacter(new Vector3(), from, null, false, string.Empty, null, string.Empty, toNearestNicknames);
        }
        if (toNearest)
        {
            Character from = character;
            toCharacter = CharacterManager.GetNearestCharacter(new Vector3(), string.Empty, from);
        }

        Vector3 destination = default;

        if (toCharacter != null) { destination = toCharacter.transform.position; }
        if (target != null) { destination = target.position; }
        if (point != default) { destination = point; }

        if (toNearestPropChild != string.Empty)
        {
            destination = ScenarioManager.GetNearestPropChild(toNearestPropChild, toNearestPropChildScenario, character.transform.position, false).position;
        }


        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
            {
                destination = ScenarioManager.GetSpotPos(spotScenario, spot);
            }
            else
            {
                destination = ScenarioManager.FindSpotPos(spot);
            }
        }

        if (toChunkPosition != string.Empty)
        {
            destination = ScenarioManager.GetChunkPosition(toChunkPosition);
        }

        if (nearestItemPos != string.Empty)
        {
            destination = ItemManager.FindNearestItemByName(nearestItemPos, nickname).transform.position;

        }
        destination += offset;

        // A look-history entry replaces dir, and offsetLookAngle then rotates whatever dir holds.
        if (fromLastLookHistory >= 0 ) { dir = character.movement.movementTween.GetLastLookHistory(fromLastLookHistory); }
        if (offsetLookAngle != 0) { dir = Vector3Utils.RotatedBy(dir, offsetLookAngle); }

        // Skipping sets duration to 0, and below it also drops the group waits.
        if (Singleton<PlaybackManager>.instance.skipLooking) { duration = 0f; }

        // The single character's turn is waited on; group members start Look together and one wait
        // of duration covers them all.
        if (destination != default && character != null) { yield return character.movement.movementTween.Looking(destination, duration); }
        if (destination != default && characters != null) 
        { 
            foreach (Character c in characters)
            {
                c.movement.movementTween.Look(destination, duration);
            }

            if (!Singleton<PlaybackManager>.instance.skipLooking)
            {
              yield return new WaitForSeconds(duration);
            }

        }


        // randomLook overrides dir for both the single character and the group.
        if (randomLook) { dir = RandomUtils.Direction(); }

        if (dir != default && character != null) { yield return character.movement.movementTween.LookingDir(dir, dirSpace, duration); }
        // The group step runs whenever a group exists, even with dir zero, and waits another
        // duration unless skipping.
        if (characters != null) 
        { 
            foreach (Character c in characters)
            {
                // Each character adds its dir_array entry by list index; IndexOf returns the first
                // match, so a character listed twice gets the first entry both times.
                c.movement.movementTween.LookDir(dir + ((dir_array != null) ? dir_array[characters.IndexOf(c)] : new Vector3()), dirSpace, duration);
            }

            if (!Singleton<PlaybackManager>.instance.skipLooking)
            {
                yield return new WaitForSeconds(duration);
            }
        }

        // both makes the destination character turn to face the looking character afterwards; it
        // needs both resolved, otherwise it only logs.
        if (both)
        {
            if (toCharacter != null && character != null)
            {
                yield return toCharacter.movement.movementTween.Looking(character.transform.position, duration);
            }
            else
            {
                Debug.Log("Looking both failed");
            }
        }
    }

    /// <summary>
    /// The goal point is taken from spot, which needs both names, then toCharacter, then target,
    /// each overwriting. It is read once here, so a toCharacter or target that moves later does not
    /// move the goal. A missing character ends the wait at once without calling oncomplete.
    /// </summary>
    public static IEnumerator WaitingGetNear(string nickname = "", Character character = null, Transform target = null, string toNickname = "", Character toCharacter = null, Vector3 pos = default, string spot = "", string spotScenario = "", float distance = 1f, float maxTime = 1000f, System.Action oncomplete = null)
    {
        if (nickname != string.Empty) { character = CharacterManager.FindCharacter(nickname); }

        if (spot != string.Empty && spotScenario != string.Empty)
        {
            pos = ScenarioManager.GetSpotPos(spotScenario, spot);
        }

        if (toNickname != string.Empty) { toCharacter = CharacterManager.FindCharacter(toNickname); }
        if (toCharacter != null) { pos = toCharacter.transform.position; }

        if (target != null) { pos = target.position; }
        if (character == null)
        {
            Debug.Log("Waiting Get Near Failed not found=" + nickname);
            yield break;
        }

        yield return character.movement.WaitingGetNear(pos, distance, maxTime, oncomplete);
    }

    /// <summary>
    /// Returns true as soon as the character is within distance of any candidate point. Candidates
    /// are the base point plus offset plus each offset_arrayxz entry: with point (10, 0, 0) and
    /// entries (1, 0, 0) and (-1, 0, 0), (11, 0, 0) and (9, 0, 0) are tested. The base point comes
    /// from toNickname, then spot, then toTarget, each overwriting.
    /// </summary>
    public static bool IsNear(Character character = null, string nickname = "", string spot = "", string spotScenario = "", Vector3 offset = default, string toNickname = "", Transform toTarget = null, Vector3 point = default, Vector3[] offset_arrayxz = null, float distance = 2f, int total = 0)
    {
        if (nickname != string.Empty) { character = CharacterManager.FindCharacter(nickname); }

        if (toNickname != string.Empty) { point = GetCharacterPos(toNickname); }

        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
            {
                point = ScenarioManager.GetSpotPos(spotScenario, spot);
            }
            else
            {
                point = ScenarioManager.FindSpotPos(spot);
            }
        }

        if (toTarget != null) { point = toTarget.position; }

        if (offset_arrayxz != null)
        {
            total = offset_arrayxz.Length;
        }

        // With no array and total 0, a single candidate is tested.
        if (total == 0) { total = 1; }
        for (int i = 0; i < total; i++)
        {
            Vector3 pos = point;
     
            pos += offset;
            if (offset_arrayxz != null) { pos += offset_arrayxz[i]; }
            if (character.movement.IsNear(pos, distance))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each event name is tested separately after the base handler runs. Menu and world view store
    /// whether the movement UI was showing before hiding it, so the matching end event restores it
    /// only in that case; talk events follow flags on movementUI instead.
    /// </summary>
    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);

        if (hash.Get("event") == "OnShowMenu")
        {
            wasShowingUIBeforeMenu = movementUI.IsShowingUI;
            if (wasShowingUIBeforeMenu)
            {
                movementUI.HideMobileUI();
                movementUI.nicknamesController.gameObject.SetActive(false);
            }
        }

        if (hash.Get("event") == "OnHideMenu")
        {
            if (wasShowingUIBeforeMenu)
            {
                movementUI.ShowMobileUI(false);
                movementUI.nicknamesController.gameObject.SetActive(true);
            }
        }

        if (hash.Get("event") == "OnWorldViewStart")
        {
            wasShowingUIBeforeWorldview = movementUI.IsShowingUI;
            if (wasShowingUIBeforeWorldview)
            {
                // World view also hides the destination particles, which come back with the UI at
                // OnWorldViewEnd.
                moveDestinationArea.particlesParent.gameObject.SetActive(false);
                movementUI.nicknamesController.gameObject.SetActive(false);
                movementUI.HideMobileUI();
            }
        }

        if (hash.Get("event") == "OnWorldViewEnd")
        {
            if (wasShowingUIBeforeWorldview)
            {
                moveDestinationArea.particlesParent.gameObject.SetActive(true);
                movementUI.nicknamesController.gameObject.SetActive(true);
                movementUI.ShowMobileUI(false);
            }
        }

        if(hash.Get("event") == "OnStartTalk")
        {
            if (movementUI.hideUIOnStartTalk)
            {
                movementUI.HideMobileUI();
            }
        }

        if (hash.Get("event") == "OnEndTalk")
        {
            if (movementUI.showUIOnEndTalk)
            {
                movementUI.ShowMobileUI(false);
            }
        }

        if (hash.Get("event") == "OnMoveStart")
        {
            // Markers are added one second later through ExecuteIn; AddMarkers checks
            // IsControlling again at that point, since the move may have ended within that second.
            this.ExecuteIn(1f, () => 
            {
                AddMarkers();

            });
        }

        if (hash.Get("event") == "OnMoveEnd")
        {
            RemoveMarkers();
        }
    }

    /// <summary>
    /// Adds a Current marker tied to the controlled character's transform and, when the destination
    /// area holds points, a Destination marker at its last point.
    /// </summary>
    void AddMarkers()
    {
        if (!IsControlling)
        {
            print("__ AddMarkers no current character!");

            return;
        }

        // The local name hides the property of the same name; it holds the transform, not the
        // Character.
        Transform currentCharacter = Singleton<MoveManager>.instance.currentCharacter.transform;

        ScenarioManager.AddLocation("Current", null, "PlayerArrow", currentCharacter, new Vector3(), false, true, false, true);

        if (Singleton<MoveManager>.instance.moveDestinationArea.destPoints.Length > 0)
        {
            ScenarioManager.AddLocation("Destination", null, "Destination", null, Singleton<MoveManager>.instance.moveDestinationArea.destPoints.GetLast(), true, true, true, false);
        }
    }

    /// <summary>
    /// Destination is removed from world view and minimap only where present; Current is removed
    /// from world view without a check.
    /// </summary>
    void RemoveMarkers()
    {
        if (WorldViewLocations.HasMarker("Destination"))
        {
            WorldViewLocations.RemoveMarker("Destination");
        }

        WorldViewLocations.RemoveMarker("Current");

        if (MinimapManager.HasMarker("Destination")) 
        {
            MinimapManager.RemoveMarker("Destination");
        }
    }
}
