/*
 * Turns player input into a 2D move vector, mobileInput, each frame. On mobile platforms, a drag
 * on the joystick background sets the vector from the pointer's offset to the background, and the
 * front image moves to match. On other platforms both images are hidden, and the keyboard,
 * point-and-click and right-mouse-drag readers run in that order, each able to overwrite what the
 * previous one wrote.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MobileInputUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	private Image _background;
	public Image background {
		get {
			if (_background == null) {
				_background = GetComponent<Image>();
			}
			return _background;
		}
	}
	private RectTransform _rectTransform;
	public RectTransform rectTransform {
		get {
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
	}

	public Image front;

	[HideInInspector]
	public Vector2 mobileInput;

	public bool useAWSD;
	public bool useArrows;
	public bool useMouseClickDelta;
	public bool usePointAndClickMove;

	Vector3 lastMousePos;
	public float mouseForceY = 2;
	public float mouseForceX = 2;

	Vector2 backgroundSize;
	Vector2 canvasSize;

	bool isPressing;
	Vector2 dragMousePos;

	bool showMobileUI;

	Plane m_Plane;
	float frontSensitivityUI = 3;
	float limitsAreaUI = 0.6f;

	void Start() {
		canvasSize = Singleton<Game>.instance.rectTransform.GetSize();
		backgroundSize = background.rectTransform.GetSize();
		showMobileUI = Application.isMobilePlatform;
		if (!showMobileUI) {
			front.enabled = false;
			background.enabled = false;
			m_Plane = new Plane(Vector3.up, Vector3.zero);
		}
	}

	void Update() {
		if (showMobileUI) {
			if (isPressing) {
				UIToMoveInput(dragMousePos);
			} else {
				mobileInput = Vector2.zero;
			}
			UpdateFrontUI();
		} else {
			ReadKeyboardInput();
			ReadPointAndClickInput();
			ReadMouseInput();
		}
	}

	void OnEnable() {
		mobileInput = Vector2.zero;
	}

	void ReadKeyboardInput() {
		if (!useArrows && !useAWSD) {
			return;
		}

		// Arrows are read after WASD, so they win on any axis where both are held. Within each
		// pair, S beats W and A beats D. Normalizing turns a diagonal (1, 1) into about (0.707,
		// 0.707).
		mobileInput = Vector3.zero;
		if (useAWSD) {
			if (Input.GetKey(KeyCode.W)) {
				mobileInput.y = 1;
			}
			if (Input.GetKey(KeyCode.S)) {
				mobileInput.y = -1;
			}
			if (Input.GetKey(KeyCode.D)) {
				mobileInput.x = 1;
			}
			if (Input.GetKey(KeyCode.A)) {
				mobileInput.x = -1;
			}
		}
		if (useArrows) {
			if (Input.GetKey(KeyCode.UpArrow)) {
				mobileInput.y = 1;
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				mobileInput.y = -1;
			}
			if (Input.GetKey(KeyCode.RightArrow)) {
				mobileInput.x = 1;
			}
			if (Input.GetKey(KeyCode.LeftArrow)) {
				mobileInput.x = -1;
			}
		}

		if (mobileInput != Vector2.zero) {
			mobileInput.Normalize();
		}
	}

	void ReadMouseInput() {
		if (!useMouseClickDelta) {
			return;
		}
		if (!Input.GetMouseButton(1)) {
			// Zero stands for "no previous sample", so the first frame the button is held gives a
			// zero delta.
			lastMousePos = Vector3.zero;
			return;
		}
		if (lastMousePos == Vector3.zero) {
			lastMousePos = Input.mousePosition;
		}
		var delta = Input.mousePosition - lastMousePos;
		lastMousePos = Input.mousePosition;
		// The result is not normalized: a 50-pixel delta with force 2 at 0.02 seconds per frame
		// gives 2.
		float x = delta.x * mouseForceX * Time.deltaTime;
		float y = delta.y * mouseForceY * Time.deltaTime;

		mobileInput.y = y;
		mobileInput.x = x;
	}


	void ReadPointAndClickInput() {
		if (!usePointAndClickMove) {
			return;
		}

		if (!useArrows && !useAWSD) {
			// The vector is cleared only when no keyboard scheme will already have reset it this
			// frame.
			mobileInput = Vector2.zero;
		}

		if (Camera.main == null) {
			return;
		}

		if (!MoveManager.IsControlling) {
			return;
		}

		if (Input.GetMouseButton(0)) {
			var currentCharacterPos = Singleton<MoveManager>.instance.currentCharacter.transform.position;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// The click ray hits a horizontal plane at the character's height, so the direction
			// has no vertical part.
			m_Plane.SetNormalAndPosition(Vector3.up, currentCharacterPos);

			float f;

			if (m_Plane.Raycast(ray, out f)) {
				var targetPoint = ray.GetPoint(f);

				var currentPointXZ = currentCharacterPos;
				var targetPointXZ = targetPoint;
				var direction = targetPointXZ - currentPointXZ;
				// A squared length of 0.5 means clicks within about 0.71 units of the character
				// leave the input unchanged.
				if (direction.sqrMagnitude > 0.5f) {
					mobileInput = CameraManager.UncalculateMove(direction);
				}
			}
		}
	}

	void UIToMoveInput(Vector2 mouseInput) {
		// The background position and the mouse position both become fractions centred on zero.
		// Dividing the offset by the background's fractional size evens out width and height, and
		// Normalize keeps only the direction, so the stick is either full or zero.
		Vector2 normalizedBackgroundPos = new Vector2(background.transform.localPosition.x / canvasSize.x, background.transform.localPosition.y / canvasSize.y);
		Vector2 normalizedMousePos = new Vector2((mouseInput.x / Screen.width) - 0.5f, (mouseInput.y / Screen.height) - 0.5f);
		Vector2 normalizedBackgound = new Vector2(backgroundSize.x / canvasSize.x, backgroundSize.y / canvasSize.y);
		Vector2 mousePosInBackgroundArea = normalizedMousePos - normalizedBackgroundPos;
		mobileInput.x = mousePosInBackgroundArea.x / normalizedBackgound.x;
		mobileInput.y = mousePosInBackgroundArea.y / normalizedBackgound.y;
		mobileInput.Normalize();
	}

	void UpdateFrontUI() {
		Vector2 mobileInputSensibility = mobileInput * frontSensitivityUI;
		// A unit input times 3 is clamped to 0.6, which puts the front image 30% of the
		// background's width from its centre.
		mobileInputSensibility = Vector2.ClampMagnitude(mobileInputSensibility, limitsAreaUI);
		front.transform.localPosition = new Vector3(mobileInputSensibility.x * backgroundSize.x / 2, mobileInputSensibility.y * backgroundSize.y / 2);
	}


	#region  mobile events

	public void OnBeginDrag(PointerEventData data) {
		if (!showMobileUI) {
			return;
		}
		isPressing = true;
		// Input starts from zero at the start of each drag and only takes a direction once Update
		// runs with the drag active.
		mobileInput = Vector2.zero;
	}

	public void OnEndDrag(PointerEventData data) {
		if (!showMobileUI) {
			return;
		}
		isPressing = false;
	}

	public void OnDrag(PointerEventData data) {
		if (!showMobileUI) {
			return;
		}
		if (!isPressing) {
			return;
		}
		dragMousePos = data.position;
	}
	#endregion


}
