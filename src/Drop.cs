/*
 * Acts as a UI drop target: entering it with the pointer tints its lazily fetched Image green and
 * makes it the controller's currentDrop, and leaving restores the gray tint and clears
 * currentDrop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Drop : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public Draggable myDraggable;
	public DragDropController controller;

	Image _image;
	public Image image {
		get {
			if (_image == null) {
				_image = GetComponent<Image>();
			}
			return _image;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		image.color = Color.gray / 3 + Color.green / 2;
		controller.currentDrop = this;
	}

	public void OnPointerExit(PointerEventData eventData) {
		image.color = Color.gray / 3;
		controller.currentDrop = null;
	}

}
