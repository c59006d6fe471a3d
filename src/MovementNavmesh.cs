/*
 * Moves a character along the navmesh and keeps its animator in step with how fast it actually
 * travels. Each frame while the agent is on, speed is measured from the change in position and
 * mapped to walk or run. The agent and obstacle are created lazily and swapped: the agent is
 * enabled while moving and the obstacle while standing, so others route around an idle character.
 * MovingAgent prepares the agent, runs the polling loop and restores the standing state, and the
 * direction and path coroutines are built on it. The gameplay calls hand the agent to per-frame
 * velocity control through MoveAgentUpdate.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class MovementNavmesh : MonoBehaviour
{
    #region Variables

    private Movement _moveController;
    public Movement moveController
    {
        get
        {
            // Unity reports a destroyed component as null, so this guard keeps the lookup from
            // adding a Movement to a dead object.
            if (this == null)
                return null;
            return _moveController != null ? _moveController : (_moveController = this.GetOrAddComponent<Movement>());
        }
    }

    //Navmesh
    private NavMeshObstacle _navMeshObstacle;
    public NavMeshObstacle navMeshObstacle => _navMeshObstacle != null ? _navMeshObstacle : InitializeNavmeshObstacle();
    private NavMeshAgent _navMeshAgent;
    public NavMeshAgent navMeshAgent => _navMeshAgent != null ? _navMeshAgent : InitializeNavmeshAgent();

    public bool IsNavmeshRunning => isNavmeshRunning;
    private bool isNavmeshRunning;
    /// <summary>
    /// These use the measured speed, not the agent's setting. With moveSpeed 7 the walk limit is
    /// 8.4, so 7 counts as walking, 14 as running, and anything over 1 as moving.
    /// </summary>
    public bool IsMoving => currentSpeed > 1;
    public bool IsWalking => IsMoving && currentSpeed < moveController.moveSpeed * walkingThreshold;
    public bool IsRunning => IsMoving && currentSpeed > moveController.moveSpeed * walkingThreshold;

    Vector3 lastPos;
    Vector3 velocity;
    float currentSpeed;
    float walkingThreshold = 1.2f;
    /// <summary>
    /// Under direct control the agent moves at 1.4 times the base speed, so a unit input at
    /// moveSpeed 7 gives a velocity of 9.8.
    /// </summary>
    float controlSpeedMultplier = 1.4f;
    #endregion

    #region Updates
    void Update()
    {
        // Velocity is only measured while the agent runs, and OnEnable resets lastPos so the first
        // frame does not see a jump. Moving 0.35 units in 0.05 seconds gives 7.
        if (navMeshAgent.enabled)
        {
            velocity = (transform.position - lastPos) / Time.deltaTime;
            lastPos = transform.position;
            currentSpeed = velocity.magnitude;
            if (moveController.animator != null && moveController.updateAnimator)
                moveController.UpdateMovementAnimator(IsMoving, IsRunning);
        }
    }
    void OnEnable()
    {
        lastPos = transform.position;
    }

    #endregion

    #region Inits
    /// <summary>
    /// Takes its speed from moveSpeed at creation time; later speed changes reach the agent only
    /// when MovingAgent sets speed again. Acceleration and turning are four times the component's
    /// current values.
    /// </summary>
    private NavMeshAgent InitializeNavmeshAgent()
    {
        if (this == null)
            return null;
        _navMeshAgent = this.GetOrAddComponent<NavMeshAgent>();
        _navMeshAgent.speed = moveController.moveSpeed;
        _navMeshAgent.avoidancePriority = 55;
        _navMeshAgent.radius = .3f;
        _navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        _navMeshAgent.stoppingDistance = 2;
        _navMeshAgent.acceleration *= 4;
        _navMeshAgent.angularSpeed *= 4;
        return _navMeshAgent;
    }
    private NavMeshObstacle InitializeNavmeshObstacle()
    {
        _navMeshObstacle = this.GetOrAddComponent<NavMeshObstacle>();
        // A thin upright box one unit tall, centred at half height so it sits on the ground.
        _navMeshObstacle.size = new Vector3(.3f, 1f, .3f); ;
        _navMeshObstacle.center = new Vector3(0, 0.5f, 0);
        return _navMeshObstacle;
    }
    #endregion

    #region Moving/Stopping

    public void MoveAgentUpdate(Vector3 move)
    {
        // Faces the input direction and sets the velocity directly, bypassing any destination.
        transform.LookAt(transform.position + move);
        navMeshAgent.velocity = move * moveController.moveSpeed * controlSpeedMultplier;
    }
    public void StopAgent()
    {
        // isStopped may only be set on an active agent placed on the navmesh, hence the guard.
        // Switching to the obstacle afterwards lets other agents avoid this one.
        if (navMeshAgent.isActiveAndEnabled && navMeshAgent.isOnNavMesh)
            navMeshAgent.isStopped = true;
        navMeshAgent.enabled = false;
        navMeshObstacle.enabled = true;
        moveController.UpdateMovementAnimator(false);
    }
    public IEnumerator MovingAgent(Vector3 point, bool isRunning = false, float stoppingDistance = 2, bool avoidObstacles = true, float maxTime = 60f, bool instant = false, Action<Character> oncomplete = null)
    {
        // Marks a run in progress for Movement.IsMoving. It is cleared only on the normal finish
        // at the end.
        isNavmeshRunning = true;
        if (navMeshAgent == null)
        {
            print("__ null navmesh agent but it trying to set destination name=" + name);
            yield break;
        }
        // An agent left enabled by another move is halted and disabled. A 0.3 second pause then
        // passes before the new move configures it.
        if (navMeshAgent.enabled)
        {
            Debug.Log("Navmesh agent is enabled before starting! disabling");
            navMeshAgent.isStopped = true;
            navMeshAgent.enabled = false;
        }
        yield return new WaitForSeconds(0.3f);
        if (moveController == null)
        {
            yield break;
        }

        moveController.UpdateMovementAnimator(true, isRunning);
        // The obstacle goes off before the agent goes on, since the character must not block its
        // own path.
        navMeshObstacle.enabled = false;
        navMeshAgent.enabled = true;
        navMeshAgent.radius = avoidObstacles ? 0.3f : 0.1f;
        navMeshAgent.obstacleAvoidanceType = avoidObstacles ? ObstacleAvoidanceType.MedQualityObstacleAvoidance : ObstacleAvoidanceType.NoObstacleAvoidance;
        navMeshAgent.stoppingDistance = stoppingDistance;
        // Running doubles the speed, so moveSpeed 7 becomes 14. avoidObstacles also widens the
        // radius from 0.1 to 0.3 and turns on medium avoidance.
        navMeshAgent.speed = (isRunning ? 2 : 1) * moveController.moveSpeed;
        if (!navMeshAgent.isActiveAndEnabled)
        {
            print("Navmesh inactive canceling it npc=" + name);
            yield break;
        }

        // Off the navmesh no destination can be set, so it returns to standing and reports
        // completion at once.
        if (!navMeshAgent.isOnNavMesh)
        {
            print("character not in navmesh character=" + name);
            StopAgent();
            oncomplete?.Invoke(moveController.npc);
            yield break;
        }

        yield return NavmeshLoop(point, isRunning, stoppingDistance, avoidObstacles, maxTime, instant, oncomplete);
        // The object may have been destroyed during the loop, in which case nothing is restored or
        // reported.
        if (navMeshAgent == null ||  navMeshObstacle == null || moveController == null)
        {
            yield break;
        }

        Debug.Log("finishing navmesh movment=" + name);
        navMeshObstacle.enabled = true;
        navMeshAgent.enabled = false;
        moveController.UpdateMovementAnimator(false);
        oncomplete?.Invoke(moveController.npc);
        isNavmeshRunning = false;
    }

    private IEnumerator NavmeshLoop(Vector3 point, bool isRunning = false, float stoppingDistance = 2, bool avoidObstacles = true, float maxTime = 20f, bool instant = false, Action<Character> oncomplete = null)
    {
        float startTimeStamp = Time.timeSinceLevelLoad;

        // Snaps the target to the navmesh within 10 units, so the arrival check below measures
        // against the snapped point.
        point = SamplePos(point);

        navMeshAgent.SetDestination(point);
        while (true)
        {
            // Instant mode teleports each tick to a random navmesh point within half the stopping
            // distance of the target, 1 unit for the default of 2. The arrival check then
            // succeeds.
            if (instant)
            {
                var randomPoint = point + RandomUtils.GetRandomPointInCircle(.5f * stoppingDistance);
                transform.position = SamplePos(randomPoint);
            }
            yield return new WaitForSeconds(0.1f);
            if (this == null || navMeshAgent == null)
            {
                print("NullNavmesh agent canceling moving");
                break;
            }

            if (!navMeshAgent.isActiveAndEnabled)
            {
                Debug.Log("NavMeshAgent was inactivated during movement, canceling it");
                break;
            }

            if (!navMeshAgent.isOnNavMesh)
            {
                Debug.Log("NavMeshAgent not in navmesh anymore, canceling it");
                break;
            }

            // Arrival allows half a unit beyond the stopping distance: 2.5 units with the default
            // of 2.
            if (moveController.IsNear(point: point, distance: stoppingDistance + 0.5f))
            {
                Debug.Log("NavmeshAgent completed path=" + name);
                break;
            }
            
            if (navMeshAgent.isStopped || !navMeshAgent.hasPath)
            {
                Debug.Log("NavmeshAgent isStopped or no path finishing it");
                break;
            }

            // maxTime counts from when this loop started and does not include MovingAgent's 0.3
            // second pause.
            if (Time.timeSinceLevelLoad - startTimeStamp > maxTime)
            {
                Debug.Log("____ NavmeshAgent reached Maxtime npc=" + name);
                break;
            }

            // An invalid path gets its destination set again. Retries wait half a second between
            // them unless moving instantly.
            if (!navMeshAgent.hasPath || navMeshAgent.pathStatus == NavMeshPathStatus.PathInvalid)
            {
                Debug.Log("____Recalculating Path npc=" + name + " isPathStale=" + navMeshAgent.isPathStale + " isStopped=" + navMeshAgent.isStopped + " pathStatus=" + navMeshAgent.pathStatus + " hasPath=" + navMeshAgent.hasPath);
                navMeshAgent.SetDestination(point);
                if (!instant)
                    yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// When no navmesh lies within the radius, the position is returned unchanged.
    /// </summary>
    private Vector3 SamplePos(Vector3 pos, float radius = 10)
    {
        bool foundSample = NavMesh.SamplePosition(pos, out NavMeshHit hit, radius, NavMesh.AllAreas);
        if (foundSample)
            pos = (hit.position);
        else
            print("__ MovingAgent failed to NavMesh.SamplePosition name=" + name);
        return pos;

    }

    public IEnumerator MovingAgentDir(Vector3 dir, Space space = Space.World, float stoppingDistance = 2, bool isRunning = false, bool avoidObstacles = true, Action<Character> oncomplete = null, bool instant = false){
        // A local direction is converted to world space, and the target becomes the current
        // position plus that offset.
        if (space == Space.Self)
            dir = transform.TransformDirection(dir);
        yield return MovingAgent(transform.position + dir, isRunning, stoppingDistance, avoidObstacles, instant: instant, oncomplete: oncomplete);
    }
    public IEnumerator MovingAgentPath(Vector3[] path, bool isRunning = false, bool avoidObstacles = false, float stoppingDistance = 2, Action<Character, int> oncompleteStep = null, Action<Character> oncomplete = null, string onprogresspath_coroutine_async = "", bool instant = false)
    {
        // Points are walked one after another, each as its own MovingAgent run. The step callback
        // receives the index, and the named stage step is awaited before the next point.
        for (int i = 0; i < path.Length; i++)
        {
            var point = path[i];
            yield return MovingAgent(point, isRunning, stoppingDistance, avoidObstacles, instant: instant);
            oncompleteStep?.Invoke(moveController.npc, i);
            if (onprogresspath_coroutine_async != string.Empty)
                yield return StageManager.Executing(onprogresspath_coroutine_async);

        }
        oncomplete?.Invoke(moveController.npc);
    }
    #endregion
    #region Gameplay
    public void OnShowGameplayMove()
    {
        // Direct control enables the agent with zero velocity and priority 20, lower than the 55
        // set at creation, so other agents give way to it.
        navMeshAgent.enabled = true;
        navMeshObstacle.enabled = false;
        navMeshAgent.velocity = Vector3.zero;
        navMeshAgent.avoidancePriority = 20;
    }

    public void OnHideGameplayMove()
    {
        // Returns to standing with the obstacle on. The avoidance priority set when showing stays
        // as it is.
        navMeshAgent.enabled = false;
        navMeshObstacle.enabled = true;
        navMeshAgent.velocity = Vector3.zero;
    }
    #endregion


}
