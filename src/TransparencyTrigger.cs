/*
 * A trigger area that fades a target object to a set alpha while something is inside and back to
 * opaque afterwards. Scenario events switch its collider on and off, so the effect works only
 * while a character is moving and not during world view.
 */
using System;
using UnityEngine;

/// <summary>
/// Este script faz a capsula que estiver no radius ficar transparente
/// </summary>

public class TransparencyTrigger : TriggerArea
{
    public override void Start()
    {
        base.Start();

        // The collider starts enabled only if control is already active; otherwise it waits for
        // OnMoveStart.
        if (MoveManager.IsControlling)
        {
            boxCollider.enabled = true;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // If there is no ScenarioManager at enable time, no subscription is made, and none is
        // removed on disable.
        if (ScenarioManager.instance != null)
        {
            ScenarioManager.instance.onEventRaisedCallback += OnEventRaised;
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (ScenarioManager.instance != null)
        {
            ScenarioManager.instance.onEventRaisedCallback -= OnEventRaised;
        }
    }

    private void OnEventRaised(CustomHash hash)
    {
        if (hash.Get("event", string.Empty) == "OnMoveStart")
        {
            boxCollider.enabled = true;
        }

        if (hash.Get("event", string.Empty) == "OnMoveEnd")
        {
            boxCollider.enabled = false;
        }

        if (hash.Get("event", string.Empty) == "OnWorldViewStart")
        {
            boxCollider.enabled = false;
        }

        if (hash.Get("event", string.Empty) == "OnWorldViewEnd")
        {
            boxCollider.enabled = true;
        }
    }

    /// <summary>
    /// Fades go to transparency on enter and back to 1 on exit, over duration seconds, with the
    /// area on the Props layer.
    /// </summary>
    public TransparencyTrigger SetupTransparency(float size, GameObject go, Vector3 pos = default(Vector3), Vector3 offset = default(Vector3), float transparency = 0.2f, float duration = 0.5f)
    {
        // A zero pos means go's position is used, so the world origin cannot be chosen explicitly.
        var targetPosition = (pos == new Vector3()) ? go.transform.position : pos;

        // Both callbacks ignore their arguments and always fade go: to 1 on leaving (onFar) and to
        // transparency on entering.
        Action<GameObject, GameObject> transparentCallbackExit = (GameObject me, GameObject other) => { this.FadeAlphaAll(go, 1.0f, duration); };
        Action<GameObject, GameObject> transparentCallback = (GameObject me, GameObject other) => { this.FadeAlphaAll(go, transparency, duration); };

        Setup(string.Empty, targetPosition, new Vector3(), parent: null, onNear: null, onEnter: transparentCallback, onFar: transparentCallbackExit, size: size, sizev: new Vector3(), offset: offset, layer: "Props");

        return this;
    }
}
