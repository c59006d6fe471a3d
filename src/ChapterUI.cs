/*
 * Holds UI element references for displaying one chapter entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterUI : MonoBehaviour {
	public Text title;
	public Text index;
	public Image background;
	public Button button;
    public GameObject checkmark;
}
