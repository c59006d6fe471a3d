/*
 * Shows a catalog book inside a UI panel and pages through it two pages at a time. Enabling the
 * area replaces any spawned book with a fresh instance of the prefab named by book, loaded from
 * Resources under Prefabs/Books, and resets to the first spread. The arrow buttons ask
 * BookBackground to play a flip animation and advance currentPage only in its completion callback,
 * so the page numbers stay hidden while a flip runs. Closing destroys the book, deactivates the
 * area and raises OnHideBookArea through MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookArea : MonoBehaviour {

    /// <summary>
    /// Index of the left page of the visible spread; it moves in steps of 2, so starting from 0 it
    /// stays even.
    /// </summary>
    public int currentPage;
    public string book;

    /// <summary>
    /// Looked up again among the children on every read, so it reflects whichever book SpawnBook
    /// placed under the panel.
    /// </summary>
    public CatalogBook GetCurrentBook { get { return GetComponentInChildren<CatalogBook>(); } }
    public BookBackground bookBackground;
    public RectTransform panel;

    public Button leftButton;
    public Button rightButton;
    public Button closeButton;

    public Text pageNumberLeft;
    public Text pageNumberRight;
    public Text pageNumberTotal;

    RectTransform _rectTransform;
    /// <summary>
    /// Looked up on first use, then cached.
    /// </summary>
    public RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    // Use this for initialization
    void Start () {
        // Listeners are added once in Start, while OnEnable runs again on every activation.
        rightButton.onClick.AddListener(OnClickRight);
        leftButton.onClick.AddListener(OnClickLeft);
        closeButton.onClick.AddListener(OnClickClose);

    }

    private void OnEnable()
    {
        DestroyCurrentBook();
        SpawnBook(book);
        currentPage = 0;
        UpdateUI();


    }

    /// <summary>
    /// An arrow shows only where a further spread exists: with 6 pages, index 0 shows only the
    /// right arrow, 2 shows both, and 4 shows only the left because 4 &lt; 4 fails. Page labels
    /// read currentPage+1 and +2, so index 2 shows 3 and 4.
    /// </summary>
    void UpdateUI(bool show = true) {
        rightButton.image.enabled = currentPage < GetCurrentBook.pages.Count-2;
        leftButton.image.enabled = currentPage > 1;
        GetCurrentBook.UpdateUI(currentPage, show);
        if (show)
        {
            pageNumberLeft.enabled = true;
            pageNumberRight.enabled = true;
            pageNumberLeft.text = (currentPage + 1).ToString();
            pageNumberRight.text = (currentPage + 2).ToString();
        }
        else {
            pageNumberLeft.enabled = false;
            pageNumberRight.enabled = false;
        }
        pageNumberTotal.enabled = GetCurrentBook.pages.Count > 2;
        // Spread counter: at currentPage 2 with 6 pages, (2+2)/2 = 2 and 6/2f = 3, giving "2/3".
        pageNumberTotal.text = (currentPage+2)/2 +"/"+ (GetCurrentBook.pages.Count / 2f);

    }

    void OnClickClose() {
        SoundManager.PlayAudio ("Confirm");

        DestroyCurrentBook();
        gameObject.SetActive(false);
        Singleton<MenuManager>.instance.RaiseEvent("event","OnHideBookArea");

    }

    void OnClickLeft() {

        // Both guards stop a click from going past the first spread or stacking a second flip on a
        // running one.
        if (currentPage == 0) { Debug.Log("already in the first page"); return; }
        if (bookBackground.IsFlippingPage) { Debug.Log("already flipping page"); return; }
        // Numbers are hidden before the animation; the callback changes the page and redraws only
        // once the flip completes.
        UpdateUI(false);
        AnimUtils.AnimateFocus(leftButton.gameObject, 0.5f, 0.3f);
        bookBackground.FlipLeftPage(0.5f, () =>
        {
            currentPage -= 2;
            UpdateUI();
        });

    }

    void OnClickRight() {

        if (currentPage == GetCurrentBook.pages.Count - 2) { Debug.Log("already in the last page"); return; }
        if (bookBackground.IsFlippingPage) { Debug.Log("already flipping page"); return; }
        UpdateUI(false);
        AnimUtils.AnimateFocus(rightButton.gameObject, 0.5f, 0.3f);
        bookBackground.FlipRightPage(0.5f, () => {
            currentPage += 2;
            UpdateUI();
        });
    }

    void DestroyCurrentBook() {
        if (GetCurrentBook != null)
        {
                Destroy(GetCurrentBook.gameObject);
        }
    }

    /// <summary>
    /// Logs and returns null when no prefab has that name. Otherwise it sizes the instance to the
    /// panel and resets local position and scale, since SetParent keeps the world transform and
    /// would leave them offset.
    /// </summary>
    CatalogBook SpawnBook(string book) {

        var bookPrefab = Resources.Load<CatalogBook>("Prefabs/Books/" + book);

        if (bookPrefab == null) { Debug.Log("SpawnBook failed not found=" +book);return null; }
        var instance = Instantiate(bookPrefab);
        instance.gameObject.GetOrAddComponent<RectTransform>();
        instance.transform.SetParent(panel);
        instance.rectTransform.SetSize(panel.GetSize());
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        return instance;
    }



}
