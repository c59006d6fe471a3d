/*
 * Lets a UI item be dragged with the pointer, linked to a Drop slot, and eased back to its slot or
 * origin while not held. Drag events update the controller's currentDragging and, on release,
 * place the item in the controller's currentDrop if there is one. SetAnswer shows a correct or
 * wrong icon on the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public bool moveHome;
    public DragDropController controller;

    Image _image;
    public Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            return _image;
        }
    }

	bool dragging;
    public bool IsDragging { get { return dragging; } }

    public Vector3 origin;

    public Drop mySlot;

    public bool IsInASlot() {
        return mySlot != null;
    }

    // UNITY

    void Update() {
      // Easing runs only when the item is not held and the controller has turned on moveHome.
      if (!IsDragging && moveHome) {
        MoveToHome();
      }
    }

    void MoveToHome() {
        var target = transform.position;

        if (mySlot == null) {
            target = origin;
        } else {
            target = mySlot.transform.position;
        }

        var lerpspeed = Time.deltaTime * 6f;

        // In fast mode a lerp factor of 1 makes the item jump straight to its target.
        if (PlaybackManager.instance.fastMode) {
            lerpspeed = 1f;
        }

        transform.position = Vector3.Lerp(transform.position, target, lerpspeed);
    }

    public void SetAnswer(bool correct) {
        // The item keeps at most one result icon: a matching icon already present is left alone,
        // and an opposite one is destroyed before the new one is created.
        var localImage = this.GetComponentInChildByName<Image>("Correct");

        if (localImage != null) {
            if (correct) {
                return;
            } else {
                Destroy(localImage.gameObject);
            }
        }

        localImage = this.GetComponentInChildByName<Image>("Wrong");

        if (localImage != null) {
            if (correct) {
                Destroy(localImage.gameObject);
            } else {
                return;
            }
        }

        var name = correct ? "Correct" : "Wrong";

        var icon = IconManager.GetIcon(name);

        var image = this.GetOrSpawnChildComponent<Image>(true, name);
        image.transform.localScale = Vector3.one;
        image.transform.localPosition = Vector3.right * 130f;
        icon.size = 60f;
        icon.Setup(image);
    }

    // IMPLEMENTATION OF EVENT HANDLERS

    public void OnBeginDrag (PointerEventData eventData){
        dragging = true;

        var canvasGroup = this.GetOrAddComponent<CanvasGroup>();

        canvasGroup.interactable = true;
        // Raycasts go through the item while it is dragged, so pointer events reach the slot under
        // it.
        canvasGroup.blocksRaycasts = false;

        controller.currentDragging = this;
    }

    public void OnDrag (PointerEventData eventData){
        transform.position = eventData.position;

        dragging = true;
    }

    public void OnEndDrag (PointerEventData eventData){
        dragging = false;

        var canvasGroup = this.GetOrAddComponent<CanvasGroup>();

        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        controller.currentDragging = null;

        // A release with no current drop leaves the slot link as it was, so the item eases back to
        // its old slot or to its origin.
        if (controller.currentDrop != null) {
         Drop(controller.currentDrop);
        }
    }

    public void Drop(Drop drop) {
        // The old slot's link is cleared before the new two-way link is set, so moving an item
        // empties the slot it left.
        if (mySlot != null) mySlot.myDraggable = null;

        mySlot = drop;
        mySlot.myDraggable = this;
    }
}
