using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A zoom lens on screen: a second camera stands where the game camera is and looks, with a narrow
/// field of view, at a character, one of its bones, or the camera's focus point.
/// </summary>
public class MagnifierManager : Singleton<MagnifierManager>
{
    public Camera magnifierCamera;

    public RawImage lens;

    Transform target;

    Vector3 direction;

    bool isShowing;

    void LateUpdate()
    {
        if (!isShowing)
            return;

        // Without a target the lens follows whatever the game camera is focused on.
        var focus = target != null ? target.position : CameraManager.GetFocusPoint();

        magnifierCamera.transform.position = CameraManager.GetCam.transform.position;
        magnifierCamera.transform.LookAt(focus + direction);
    }

    /// <summary>
    /// A nickname overrides character, and a character overrides target; bone names a
    /// HumanBodyBones value of the character, e.g. "LeftFoot". direction is added to the looked-at
    /// point. A positive duration hides the lens by itself after that many seconds.
    /// </summary>
    public static void MagnifierShow(float fovValue = 2f, string nickname = "", string bone = "", Character character = null, Transform target = null, Vector3 direction = new Vector3(), float duration = -1f)
    {
        if (nickname != string.Empty)
            character = CharacterManager.FindCharacter(nickname);

        if (character != null)
        {
            target = character.transform;

            if (bone != string.Empty)
                target = character.animator.GetBoneTransform(bone.ToEnum<HumanBodyBones>());
        }

        instance.isShowing = true;
        instance.target = target;
        instance.direction = direction;
        instance.magnifierCamera.fieldOfView = fovValue;
        instance.magnifierCamera.enabled = true;

        instance.lens.transform.localScale = Vector3.one;
        instance.lens.CrossFadeAlpha(1f, 0f, true);
        instance.lens.gameObject.SetActive(true);

        if (duration > 0)
            instance.ExecuteIn(duration, () => MagnifierHide());
    }

    /// <summary>
    /// The lens fades out over time, or with popOut shrinks away over time, and then the
    /// magnifier camera stops.
    /// </summary>
    public static void MagnifierHide(float time = 0.3f, bool popOut = false)
    {
        instance.StartCoroutine(instance.Hiding(time, popOut));
    }

    IEnumerator Hiding(float time, bool popOut)
    {
        if (!popOut)
            lens.CrossFadeAlpha(0f, time, true);

        var current = 0f;
        while (current < time)
        {
            current += Time.deltaTime;
            if (popOut)
                lens.transform.localScale = Vector3.one * Mathf.Lerp(1f, 0f, current / time);
            yield return null;
        }

        lens.gameObject.SetActive(false);
        magnifierCamera.enabled = false;
        isShowing = false;
    }
}
