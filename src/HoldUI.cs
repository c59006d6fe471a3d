/*
 * Tracks press-and-hold on a UI element. Pointer down records the start time, calls pointerDown
 * and scales the object to 1.5 times its size over 0.2 s. While the element is held, onUpdateHold
 * gets the elapsed seconds every frame. Releasing the pointer or leaving the element reports the
 * hold length to onPointerUp and clears the pressed flag. All times are measured with
 * Time.timeSinceLevelLoad, and only a release scales the object back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoldUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler , IPointerExitHandler{

    private Vector3 originalScale;
    private bool pressed = false;
    private float timeStampBeginHold;

    #region DELEGATES
    public delegate void PointerUp(float time);
    public delegate void OnUpdateHold(float time);
    public delegate void PointerDown();
    public PointerDown pointerDown;
    public PointerUp onPointerUp;
    public OnUpdateHold onUpdateHold;
    #endregion
    
    private RectTransform _rectTransform;
    public RectTransform rectTransform {
        get {
            if(_rectTransform == null) { _rectTransform = GetComponent<RectTransform>(); }
            return _rectTransform;
        }
    }

    public bool IsPressed {
        get {
            return pressed;
        }
    }

    private void Start() {        
        // Captured once, so repeated presses always scale relative to the same base instead of
        // compounding.
        originalScale = transform.localScale;	
    }

    private void Update() {
        if(pressed && onUpdateHold != null) {
            onUpdateHold(Time.timeSinceLevelLoad - timeStampBeginHold);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {        
        pressed = true;
        timeStampBeginHold = Time.timeSinceLevelLoad;
        if(pointerDown != null) {
            pointerDown();
        }
        iTween.ScaleTo(gameObject, originalScale * 1.5f, 0.2f);
    }

    public void OnPointerUp (PointerEventData eventData) {
        if(pressed && onPointerUp != null) {
            onPointerUp(Time.timeSinceLevelLoad - timeStampBeginHold);
        }        
        iTween.ScaleTo(gameObject, originalScale, 0.2f);        
        pressed = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Because pressed is cleared here, a later pointer-up finds it false and does not report
        // the same hold a second time.
        if(pressed && onPointerUp != null) 
        {
            onPointerUp(Time.timeSinceLevelLoad - timeStampBeginHold);
        }        
        pressed = false;	    
    }
}
