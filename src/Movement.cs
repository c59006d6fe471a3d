/*
 * Positions, orients and configures a character at spawn from a keyed argument list. It also gives
 * callers helpers to wait until the character nears a point, to stop all motion, to face a target
 * automatically and to drive its walk and run animator flags. Navmesh pathing and tween motion
 * live on sibling components that the lazy properties fetch or add on first use, and IsMoving
 * combines both. Setup runs its position sources in a fixed order so later ones override earlier
 * ones, then applies offsets, rotation, collision settings and parenting. The gameplay show and
 * hide calls hand the agent over to direct control and back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Movement : MonoBehaviour
{
    private MovementNavmesh _movementNavmesh;
    /// <summary>
    /// These cached accessors look their component up once and reuse the reference until Unity
    /// reports it destroyed. The two movement parts are added when missing; the animator and
    /// character are only looked up.
    /// </summary>
    public MovementNavmesh movementNavmesh => _movementNavmesh != null ? _movementNavmesh : (_movementNavmesh = this.GetOrAddComponent<MovementNavmesh>());
    private MovementTween _movementTween;
    public MovementTween movementTween => _movementTween != null ? _movementTween : (_movementTween = this.GetOrAddComponent<MovementTween>());
    private Animator _animator;
    public Animator animator => _animator != null ? _animator : (_animator = GetComponent<Animator>());
    private Character _npc;
    public Character npc => _npc != null ? _npc : (_npc = GetComponent<Character>());
    private SphereCollider _sphereCollider;
    public SphereCollider sphereCollider
    {
        get
        {
            // The collider is configured only when first created here: a trigger of radius 0.6
            // centred one unit above the pivot. Setup later switches it on or off through
            // triggerOn.
            if (_sphereCollider == null)
            {
                _sphereCollider = this.GetOrAddComponent<SphereCollider>();
                _sphereCollider.center = Vector3.up;
                _sphereCollider.radius = 0.6f;
                _sphereCollider.isTrigger = true;
            }
            return _sphereCollider;
        }
    }
    [HideInInspector]
    public float moveSpeed = 7;
    public bool updateAnimator = true;

    /// <summary>
    /// True only while MoveManager reports control and its current character's Movement is this
    /// very component.
    /// </summary>
    public bool IsBeingControlled => MoveManager.IsControlling && Singleton<MoveManager>.instance.currentCharacter.movement == this;
    public bool IsMoving => movementNavmesh.IsNavmeshRunning || movementTween.IsMoving;

    /// <summary>
    /// Clears the walk and run flags so a disabled character is not left in a moving pose.
    /// </summary>
    void OnDisable()
    {
        if (animator != null)
            UpdateMovementAnimator(false, false);
    }
    
    public void Setup(params object[] input)
    {
        // Each value is read with a default. The checks below treat an empty string, a zero vector
        // or a null as "not given", so a zero-vector look or scale cannot be requested.
        CustomHash hash = new CustomHash(input);
        //position
        Vector3 position = hash.Get("position", new Vector3());
        //__specials:
        string toNickname = hash.Get("toNickname", string.Empty);
        Character toCharacter = hash.Get<Character>("toCharacter", null);
        string spot = hash.Get("spot", string.Empty);
        string spotScenario= hash.Get("spotScenario", string.Empty);
        string spotArray = hash.Get("spotArray", string.Empty);
        string spotArrayScenario = hash.Get("spotArrayScenario", string.Empty);
        int spotArrayIndex = hash.Get("spotArrayIndex", 0);
        bool spotArrayRot = hash.Get("spotArrayRot", false);
        string itemPos = hash.Get("itemPos", string.Empty);
        string itemOwner = hash.Get("itemOwner", string.Empty);
        bool useItemRot = hash.Get("useItemRot", false);
        string propPos = hash.Get("propPos", string.Empty);
        string propChunk = hash.Get("propChunk", string.Empty);
        string chunkPos = hash.Get("chunkPos", string.Empty);
        Vector3 offset = hash.Get("offset", new Vector3());
        Vector2 offsetxz = hash.Get("offsetxz", new Vector2());
        float randomOffsetRangeMin = hash.Get("randomOffsetRangeMin", 0f);
        float randomOffsetRangeMax = hash.Get("randomOffsetRangeMax", 0f);
        //__rotation
        float rotation = hash.Get("rotation", 0f);
        Vector3 look = hash.Get("look", new Vector3());
        Vector3[] randomLooks = hash.Get<Vector3[]>("randomLooks", null);
        bool randomLook = hash.Get("randomLook", false);
        //__scale
        Vector3 scale = hash.Get("scale", new Vector3());
        //__others
        bool stickToMoveArea = hash.Get("stickToMoveArea", false);
        bool startCollisionOn = hash.Get("startCollisionOn", false);
        float moveSpeedMultiplier = hash.Get("moveSpeedMultiplier", 1f);
        bool triggerOn = hash.Get("triggerOn", false);
        float navmeshObstacleSize = hash.Get("navmeshObstacleSize", 1f);
        bool useMeshBoxAsNavmeshObstacle = hash.Get("useMeshBoxAsNavmeshObstacle", false);
        bool navMeshObstacleCarve = hash.Get("navMeshObstacleCarve", false);
        string chunkParent = hash.Get("chunkParent", string.Empty);
        
        //__toNearestSpotArrayNext
        string toNearestSpotArrayNext = hash.Get("toNearestSpotArrayNext", string.Empty);
        string toNearestSpotArrayScenarioNext =  hash.Get("toNearestSpotArrayScenarioNext", string.Empty);
        string toNearestSpotArrayNextReferenceNickname = hash.Get("toNearestSpotArrayNextReferenceNickname", string.Empty);
        Vector3 toNearestSpotArrayNextReference =  hash.Get("toNearestSpotArrayNextReference", new Vector3());


        // Position sources run in this order, and each one that applies overwrites the last:
        // character, spot, spot array, nearest-next spot, item, prop, then chunk. A character
        // found by nickname replaces one passed in directly.
        if (toNickname != string.Empty)
            toCharacter = CharacterManager.FindCharacter(toNickname);
        if (toCharacter != null)
            position = toCharacter.transform.position;
        if (spot != string.Empty)
        {
            if (spotScenario != string.Empty)
                position = ScenarioManager.GetSpotPos(spotScenario, spot);
            else
                position = ScenarioManager.FindSpotPos(spot);
        }
        // A negative index skips this source. With spotArrayRot, only the yaw of the spot is kept.
        if (spotArray != string.Empty && spotArrayScenario != string.Empty && spotArrayIndex >= 0)
        {
            position = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray, spotArrayIndex);
            if (spotArrayRot)
            {
                rotation = ScenarioManager.GetSpotsArrayRot(spotArrayScenario, spotArray, spotArrayIndex).y;
            }
        }
        //___toNearestSpotArrayNext
        if (toNearestSpotArrayNext != string.Empty && toNearestSpotArrayScenarioNext != string.Empty)
        {
            if (toNearestSpotArrayNextReferenceNickname != string.Empty)
                toNearestSpotArrayNextReference =

                    MoveManager.GetCharacterPos(toNearestSpotArrayNextReferenceNickname);
            Vector3[] all = ScenarioManager.GetSpotsArrayPos(toNearestSpotArrayScenarioNext, toNearestSpotArrayNext);
            int nearest = ScenarioManager.GetNearestSpotArrayChildIndex(toNearestSpotArrayNext, toNearestSpotArrayScenarioNext, toNearestSpotArrayNextReference);
            if (nearest >= 0 && nearest < all.Length - 1)
                position = all[nearest + 1];
            else
                Debug.Log("CharacterManager.Spawn toNearestSpotArrayNext index overflow");
        }
        if (itemPos != string.Empty && itemOwner != string.Empty)
        {
            position = ItemManager.GetCharacterItemPos(itemOwner, itemPos);
            if (useItemRot)
                look = ItemManager.GetCharacterItemRot(itemOwner, itemPos);
        }
        ////chunk
        if (propPos != string.Empty && propChunk != string.Empty)
            position = ScenarioManager.GetPropPos(propChunk, propPos);
        if (chunkPos != string.Empty)
            position = ScenarioManager.GetChunkPosition(chunkPos);

        // Offsets stack on the chosen position: offset (1,0,0) plus offsetxz (2,3) moves it by
        // (3,0,3). A random point in the ring between the min and max ranges is then added.
        position += offset;
        position += new Vector3(offsetxz.x, 0, offsetxz.y);
        position +=RandomUtils.GetRandomPointInCircle(randomOffsetRangeMin, randomOffsetRangeMax);
        
        // A list of looks overrides randomLook, and any non-zero look replaces the rotation value.
        // The plain rotation is therefore used only when no look is set.
        if (randomLook)
            look = RandomUtils.Direction();
        if (randomLooks != null) 
            look = RandomUtils.Decide(randomLooks);
        if (look != new Vector3()) 
            rotation = Vector3Utils.GetAngleY(look);

        moveSpeed *= moveSpeedMultiplier;
        // The agent starts disabled, and the obstacle stands in for the character until a move
        // begins. startCollisionOn decides whether the obstacle blocks others right away.
        movementNavmesh.navMeshAgent.enabled = false;
        movementNavmesh.navMeshObstacle.enabled = startCollisionOn;
        sphereCollider.enabled = triggerOn;
        // The mesh option replaces the obstacle size with a fifth of the first child renderer's
        // bounds, and the multiplier then scales whatever size is in place. Bounds (2,4,2) with
        // navmeshObstacleSize 2 gives (0.8,1.6,0.8).
        if (useMeshBoxAsNavmeshObstacle)
        {
            Renderer mesh = movementNavmesh.GetComponentInChildren<Renderer>();
            if (mesh != null)
                movementNavmesh.navMeshObstacle.size = mesh.bounds.size / 5;
        }
        movementNavmesh.navMeshObstacle.size *= navmeshObstacleSize;
        movementNavmesh.navMeshObstacle.carving = navMeshObstacleCarve;

        // Snaps to the nearest navmesh point within 5 units. If none is found, it logs and keeps
        // the raw position.
        if (stickToMoveArea)
        {
            bool foundSample = NavMesh.SamplePosition(position, out NavMeshHit hit, 5, NavMesh.AllAreas);
            if (foundSample)
            {
                transform.position = hit.position;
            }
            else
            {
                print("Spawn No move area found npc=" + npc.nickname);
                transform.position = position;
            }
        }
        else
            transform.position = position;

        // Only yaw is set. The scale multiplies the current local scale per axis rather than
        // replacing it.
        transform.eulerAngles = Vector3.up * rotation;
        if (scale != new Vector3())
            transform.localScale = new Vector3(scale.x * transform.localScale.x, scale.y * transform.localScale.y,
                scale.z * transform.localScale.z);
        if (chunkParent != string.Empty)
        {
            // Parenting happens after positioning, so the world position set above is kept. The
            // chunk name is also recorded on the character.
            transform.SetParent(ScenarioManager.GetChunk(chunkParent).transform);
            npc.chunkParent = chunkParent;
        }
    }

    public void WaitGetNear(Vector3 point, float distance = 5, float maxTime = 100, Action oncomplete = null)
    {
       StartCoroutine(WaitingGetNear(point, distance, maxTime, oncomplete));
    }

    /// <summary>
    /// Checks every frame until the character is within distance or maxTime seconds of level time
    /// have passed. oncomplete runs in both cases, so the callback cannot tell arrival from
    /// timeout.
    /// </summary>
    public IEnumerator WaitingGetNear(Vector3 point, float distance = 5, float maxTime = 100, Action oncomplete = null)
    {
        Debug.Log("WaitingGetNear Start");
        var start = Time.timeSinceLevelLoad;
        yield return new WaitUntil(() => Vector3.Distance(point, transform.position) < distance || Time.timeSinceLevelLoad > start + maxTime);

        Debug.Log( "WaitingGetNear End");
        oncomplete?.Invoke();
    }
    
    /// <summary>
    /// Same wait as the point version, but it reads the target's live position on each check.
    /// </summary>
    public IEnumerator WaitingGetNear(Transform target, float distance = 5, float maxTime = 100, Action oncomplete = null)
    {
        var start = Time.timeSinceLevelLoad;
        yield return new WaitUntil(() => Vector3.Distance(target.position, transform.position) < distance || (start + maxTime) < Time.timeSinceLevelLoad);
        oncomplete?.Invoke();
    }
    /// <summary>
    /// Starts the point version with the target's position taken at call time, so a target that
    /// moves afterwards is not followed.
    /// </summary>
    public void WaitGetNear(Transform target, float distance = 1f, float maxTime = 1000f, Action oncomplete = null)
    {
        StartCoroutine(WaitingGetNear(target.position, distance, maxTime, oncomplete));
    }

    /// <summary>
    /// When several are given, the transform wins over the nickname, which wins over the point. The
    /// comparison is strict, so a character exactly at distance is not near.
    /// </summary>
    public bool IsNear(Vector3 point=default, float distance = 1, Transform target = null, string nickname =  "")
    {
        if (nickname !=  string.Empty)
            point = MoveManager.GetCharacterPos(nickname);
        if (target != null)
            point = target.position;
        return Vector3.Distance(point, transform.position) < distance;
    }
    /// <summary>
    /// Checks every 0.05 seconds instead of every frame, breaks out after maxTime, and calls
    /// oncomplete either way.
    /// </summary>
    public IEnumerator WaitingGetNearTarget(Transform target, float distance = 1f, float maxTime = 1000f, Action oncomplete = null)
    {
         var start = Time.timeSinceLevelLoad;
        while (!IsNear(target: target, distance: distance))
        {
            if (start + maxTime < Time.timeSinceLevelLoad)
                break;
            yield return new WaitForSeconds(0.05f);
        }
        oncomplete?.Invoke();
    }

    /// <summary>
    /// Removes every iTween on the object and parks the navmesh agent. It then stops coroutines
    /// started on this component, so pending waits end without running their callbacks.
    /// </summary>
    public void Stop()
    {
        foreach (var iTweens in GetComponents<iTween>())
        {
            Destroy(iTweens);
        }
        movementNavmesh.StopAgent();
        StopAllCoroutines();
    }

    /// <summary>
    /// Creates a named trigger area that StopAutoLook can find later. While the target is inside
    /// the radius, the character turns toward it at lerpSpeed.
    /// </summary>
    public void StartAutoLook(string toNickname = "", Transform target = null, float lerpSpeed = .4f, float radius = 12)
    {
        if (toNickname != string.Empty)
            target = CharacterManager.FindCharacter(toNickname).transform;
        TriggerArea ta = new GameObject("AutoLook_TriggerArea").AddComponent<TriggerArea>();
        ta.Setup("", transform.position, new Vector3(), transform, delegate (GameObject me, GameObject other) {
            if (other.transform == target)
            {
                transform.LookAtLerp(target.position, lerpSpeed, true);
            }
        }, null, null, radius, new Vector3(), new Vector3(), "Props");
    }
    public void StopAutoLook()
    {
        // Finds the area only as a direct child with that exact name; otherwise it just logs.
        Transform ta = transform.Find("AutoLook_TriggerArea");
        if (ta != null)
            Destroy(ta.gameObject);
        else
        {
            Debug.Log("auto look not found! npc=" + name);

        }
    }
    /// <summary>
    /// Returns early when there is no animator, no controller or a disabled animator, since setting
    /// parameters needs all three.
    /// </summary>
    public void UpdateMovementAnimator(bool isMoving, bool running = false)
    {
        if (animator == null) //may not be carried out high up in the hierarchy
            return;
        if (animator.runtimeAnimatorController == null) //may not be assigned in the click to move avatar
            return;
        if (!animator.enabled)
            return;

        // With an IsRunning parameter, walking and running are exclusive. Without one, IsWalking
        // is overwritten to cover running too, so a running call shows the walk state.
        animator.SetBool("IsWalking", isMoving && !running);
        if (AnimUtils.ContainsParam(animator, "IsRunning"))
            animator.SetBool("IsRunning", isMoving && running);
        else
            animator.SetBool("IsWalking", isMoving);
        
    }

    public void OnShowGameplayMove()
    {
        // Stopping first ends any scripted move before the agent is handed to direct control.
        Stop();
        movementNavmesh.OnShowGameplayMove();
    }

    public void OnHideGameplayMove()
    {
        movementNavmesh.OnHideGameplayMove();
        UpdateMovementAnimator(false);
    }
}
