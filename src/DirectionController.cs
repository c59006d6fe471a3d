/*
 * Shows two direction buttons and sends clicks to callbacks set by Show, with the arrow keys or
 * A/D as keyboard equivalents; Hide clears the callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DirectionController : MonoBehaviour {

public Button rightButton, leftButton;

System.Action<Button> _onRight, _onLeft;

void Start() {
 leftButton.onClick.AddListener(OnClickLeft);
 rightButton.onClick.AddListener(OnClickRight);
}

void Update() {
 // GetKey is true for every frame a key is held, so holding a key clicks again each frame; a key
 // only counts while its button is interactable.
 if (Input.GetKey(KeyCode.LeftArrow) && leftButton.IsInteractable()) leftButton.onClick.Invoke();
 if (Input.GetKey(KeyCode.RightArrow) && rightButton.IsInteractable()) rightButton.onClick.Invoke();
 if (Input.GetKey(KeyCode.A) && leftButton.IsInteractable()) leftButton.onClick.Invoke();
 if (Input.GetKey(KeyCode.D) && rightButton.IsInteractable()) rightButton.onClick.Invoke();
}

public void Show(Action<Button> onright = null, Action<Button> onleft = null) {
 gameObject.SetActive(true);

 _onRight = onright;
 _onLeft = onleft;
}

public void Hide() {
 gameObject.SetActive(false);

 _onRight = null;
 _onLeft = null;
}

void OnClickRight() {
if (_onRight != null) _onRight(rightButton);
}

void OnClickLeft() {
if (_onLeft != null) _onLeft(leftButton);
}
}
