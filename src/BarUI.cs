using UnityEngine;

public class BarUI : MonoBehaviour {

    [Range(0f, 1f)]
    public float fillAmout;

    private float originalWidth;

    private RectTransform rect;

    // Use this for initialization
    void Start () {
        rect = GetComponent<RectTransform>();
        // The width at Start is the full-bar reference. fillAmout 0.5 of 200 gives 100.
        originalWidth = rect.GetWidth();
    }
	
	// Update is called once per frame
	void Update () {

        rect.SetWidth(fillAmout * originalWidth);

    }
}
