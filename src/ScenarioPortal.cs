/*
 * Reports portal crossings to the parent ScenarioChunk. When the currently controlled character
 * enters or leaves the box trigger, the chunk is told which portal it was and whether the
 * character is on the portal's forward side. Entry is detected in OnTriggerStay and latched per
 * character, so the chunk gets one enter call per visit until the exit clears the latch.
 */
using UnityEngine;

public class ScenarioPortal : MonoBehaviour
{
    public static ScenarioPortal currentPortal;

    public string destinationName;

    public ScenarioChunk GetDestination { get { return ScenarioManager.GetChunk(destinationName); } }

    private BoxCollider myCollider;
    /// <summary>
    /// Uses the collider's local z size, read through the lazily cached BoxCollider.
    /// </summary>
    public float GetSizeCollider { get { return GetMyBoxCollider.size.z; } }
    public BoxCollider GetMyBoxCollider
    {
        get
        {
            if (myCollider == null)
            {
                myCollider = GetComponent<BoxCollider>();
            }

            return myCollider;
        }
    }


    private ScenarioChunk _scenarioChunk;
    public ScenarioChunk GetMyScenarioChunk
    {
        get
        {
            if (_scenarioChunk == null)
            {
                _scenarioChunk = GetComponentInParent<ScenarioChunk>();
            }

            return _scenarioChunk;
        }
    }

    void Awake()
    {
        gameObject.layer = LayerMask.NameToLayer("ScenarioPortal");
    }

    /// <summary>
    /// The character whose first OnTriggerStay was latched, so the chunk is told once per visit;
    /// cleared on exit and on disable so a disabled portal does not stay latched.
    /// </summary>
    private Character enteredCharacter;

    void OnDisable()
    {
        enteredCharacter = null;
    }

    public void OnTriggerStay(Collider other)
    {
        Character ch = other.GetComponent<Character>();

        if (ch == null)
        {
            return;
        }

        // Other characters passing through are ignored, both on entry and on exit.
        if (ch != MoveManager.instance.currentCharacter)
        {
            return;
        }

        if (enteredCharacter == ch)
        {
            return;
        }

        enteredCharacter = ch;

        // A positive dot product means the character is on the side the portal's forward axis
        // points to. For example, forward (0,0,1) and offset (0,0,-2) give -2, so isFront is
        // false.
        Vector3 toTargetDir = other.transform.position - transform.position;
        float dot = Vector3.Dot(transform.forward, toTargetDir);
        bool isFront = dot > 0;

        OnEnterContinuos(isFront);
    }

    public void OnTriggerExit(Collider other)
    {
        Character ch = other.GetComponent<Character>();

        if (ch == null)
        {
            return;
        }

        if (ch != MoveManager.instance.currentCharacter)
        {
            return;
        }

        // The exit is reported even if no enter was latched, and the side is measured at the
        // moment of leaving.
        enteredCharacter = null;

        Vector3 toTargetDir = other.transform.position - transform.position;
        float dot = Vector3.Dot(transform.forward, toTargetDir);
        bool isFront = dot > 0;

        OnExitContinuos(isFront);
    }


    void OnEnterContinuos(bool isFront)
    {
        GetMyScenarioChunk.OnEnterScenarioPortal(this, isFront);
    }

    void OnExitContinuos(bool isFront)
    {
        GetMyScenarioChunk.OnExitScenarioPortal(this, isFront);
    }
}
