/*
 * Slides a UI RectTransform in from, or out to, a point one full width or height away from its
 * resting anchored position, using iTween value tweens on unscaled time. The resting position is
 * captured once, on Awake or on the first move, and every slide starts or ends there. Show
 * activates the object before sliding in. Hide slides out and then deactivates it, or snaps out at
 * once when the time is zero or the object is inactive. The coroutine wrappers only wait out the
 * transition time.
 */
using System;
using UnityEngine;
using System.Collections;

/// use RectTransformExtensions.cs
public class MovingRectTransform : MonoBehaviour
{ // 이 UI를 set활성했을 때 보일 위치와, set비활성할 때 반대로 벗어날 위치를 지정할 수 있다
    private RectTransform _rectTransform;
    public RectTransform rectTransform
    {
        get
        {
            // The lazy lookup lets this work before Awake has run, for example when Hide is called
            // on an inactive object.
            if (_rectTransform == null)
                _rectTransform = GetComponent<RectTransform>();
            return _rectTransform;
        }
    }

    public bool IsShowing
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }

    public bool IsMoving
    {
        get { return iTweenUtils.HasITween(this, string.Empty); }
    }

    // 한 번만 초기화해야 한다
    private Vector2 originalPos;
    private bool initialized;

    public virtual void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        // This guard keeps the first captured position as the rest point, because reading it again
        // in the middle of a slide would record an offset position.
        if (initialized)
            return;

        originalPos = rectTransform.anchoredPosition;
        initialized = true;
    }

    public IEnumerator Showing(Direction direction, float transitionTime = 0.3f, bool lastSimbling = false, Action onComplete = null)
    {
        Show(direction, transitionTime, lastSimbling, onComplete);
        // This waits in real time to match the tween's ignoretimescale setting, so the coroutine
        // ends when the slide does even while time is scaled or paused.
        yield return new WaitForSecondsRealtime(transitionTime);
    }

    // 목표지점으로(어느 방향으로던) 움직이고 set Active(false)
    public IEnumerator Hiding(Direction direction, float transitionTime = 0.3f, Action onComplete = null)
    {
        Hide(direction, transitionTime, onComplete);
        yield return new WaitForSecondsRealtime(transitionTime);
    }

    public virtual void Show(Direction dir, float transitionTime = 0.3f, bool lastSimbling = false, Action onComplete = null)
    {
        gameObject.SetActive(true); // 일단 활성화하고 origin에서 얼마나 떨어져있는 지 확인.

        if (lastSimbling)
            transform.SetAsLastSibling();

        float dirLen = 0;
        // Vertical directions use the rect's height and horizontal ones use its width. For
        // example, a width of 300 moving Left gives an offset of ToVector2(Left) * 300 from the
        // rest position.
        if (dir == Direction.Up || dir == Direction.Down)
            dirLen = rectTransform.GetHeight();
        else
            dirLen = rectTransform.GetWidth();

        MoveFrom(transitionTime, DirectionUtils.ToVector2(dir) * dirLen, onComplete);
    }

    public virtual void Hide(Direction dir, float transitionTime = 0.3f, Action onComplete = null)
    {
        float dirLen = 0;
        if (dir == Direction.Up || dir == Direction.Down)
            dirLen = rectTransform.GetHeight();
        else
            dirLen = rectTransform.GetWidth();

        var targetPos = DirectionUtils.ToVector2(dir) * dirLen;

        // The tween needs an active object to run on, so an inactive object or a zero-time hide
        // snaps straight to the end state instead.
        if (transitionTime > 0 && gameObject.activeInHierarchy)
        {
            Action disableObject = () =>
            {
                gameObject.SetActive(false);

                if (onComplete != null)
                    onComplete();
            };

            MoveTo(transitionTime, targetPos, disableObject);
        }
        else
        {
            Initialize();
            rectTransform.anchoredPosition = originalPos + targetPos;
            gameObject.SetActive(false);

            if (onComplete != null)
                onComplete();
        }
    }

    private void MoveFrom(float time, Vector2 targetPosition, Action onComplete = null)
    {
        // The callback is stored in one shared field, so starting a new move replaces the callback
        // of a move that has not finished.
        this.onComplete = onComplete;

        Initialize();
        // The rect is placed at the start point before the tween's first update, so it is not
        // drawn at rest before sliding.
        rectTransform.anchoredPosition = originalPos + targetPosition;

        // https://github.com/itween/iTween/wiki/ValueTo
        iTween.ValueTo(rectTransform.gameObject, iTween.Hash(
            "name", "MovingRectTransform",
            "from", originalPos + targetPosition,
            "to", originalPos,
            "time", time,
            "easetype", iTween.EaseType.easeOutQuad,
            "oncomplete", "OnCompleteMove",
            "oncompletetarget", gameObject,
            "ignoretimescale", true,
            "onupdatetarget", gameObject,
            "onupdate", "ChangeAnchoredPosition"
        ));
    }

    private Action onComplete;

    private void MoveTo(float time, Vector2 targetPosition, Action onComplete = null)
    {
        this.onComplete = onComplete;

        Initialize();
        // https://github.com/itween/iTween/wiki/ValueTo
        iTween.ValueTo(rectTransform.gameObject, iTween.Hash(
            "name", "MovingRectTransform",
            "from", originalPos,
            "to", originalPos + targetPosition,
            "time", time,
            "ignoretimescale", true,
            "easetype", iTween.EaseType.easeOutQuad,
            "oncomplete", "OnCompleteMove",
            "oncompletetarget", gameObject,
            "onupdatetarget", gameObject,
            "onupdate", "ChangeAnchoredPosition"
        ));
    }

    /// <summary>
    /// iTween calls this method and ChangeAnchoredPosition by name through the oncomplete and
    /// onupdate settings, so renaming either one breaks the slide.
    /// </summary>
    private void OnCompleteMove()
    {
        if (onComplete != null)
            onComplete();
    }

    private void ChangeAnchoredPosition(Vector2 position)
    {
        rectTransform.anchoredPosition = position;
    }
}
