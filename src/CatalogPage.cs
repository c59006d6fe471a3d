/*
 * Page of a CatalogBook that places itself as one half of a two-page spread and fills an optional
 * title, icon and three text blocks. Only sections with non-empty text are written and activated;
 * the others keep their prefab state. Child objects are found by the fixed paths TopTitle,
 * TopIcon, TextBlockUp, TextBlockMiddle and TextBlockDown.
 */
using UnityEngine;
using UnityEngine.UI;



public class CatalogPage : ILocalizable {
	private RectTransform _rectTransform;
	public RectTransform rectTransform { get {
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform> ();
			}
			return _rectTransform;
		} }

	public void Setup(string id = "",string title = "",string iconId = "",string blockUp = "",string blockMiddle = "",string blockDown = ""){
		// Even sibling indices go on the left and odd ones on the right, so pages pair off in
		// spawn order.
		bool isRight = transform.GetSiblingIndex () % 2 == 0 ? false : true;
		var parent = GetComponentInParent<CatalogBook> ();
		Vector2 parentSize = parent.rectTransform.GetSize ();
		// For a book 800 wide, each page is 400 wide and sits at x -200 on the left or 200 on the
		// right.
		Vector3 pos = new Vector3 ((isRight? 1:-1) * parentSize.x / 4, 0, 0);
		rectTransform.SetSize (new Vector2(parentSize.x / 2,parentSize.y));
		rectTransform.localPosition = pos;


		// name
		if (id != string.Empty)
			name = id;

		//title

		if (title != string.Empty) {
			Text topTitle = this.GetComponentInChildByPath<Text> ("TopTitle");
			topTitle.text = title;
			topTitle.gameObject.SetActive (true);
		}

		//icon
		if (iconId != string.Empty) {
			IconData icon = IconManager.GetIcon (iconId);
			Image iconImage =  this.GetComponentInChildByPath<Image> ("TopIcon");
			icon.Setup (iconImage);
			iconImage.gameObject.SetActive (true);
		}


		//blockUp
		if (blockUp != string.Empty) {
			Text blockTitle = this.GetComponentInChildByPath<Text> ("TextBlockUp");
			blockTitle.text = blockUp;
			blockTitle.gameObject.SetActive (true);
		}

		//blockMiddle
		if (blockMiddle != string.Empty) {
			Text blockTitle = this.GetComponentInChildByPath<Text> ("TextBlockMiddle");
			blockTitle.text = blockMiddle;
			blockTitle.gameObject.SetActive (true);
		}

		//blockDown
		if (blockDown != string.Empty) {
			Text blockTitle = this.GetComponentInChildByPath<Text> ("TextBlockDown");
			blockTitle.text = blockDown;
			blockTitle.gameObject.SetActive (true);
		}
	}
}
