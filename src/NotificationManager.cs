/*
 * Displays notification banners that slide in from the left, stay, and slide back out. Notify
 * builds a NotificationData and either pushes it onto a static stack or starts it at once
 * alongside others. The Running loop polls that stack every 0.2 s and shows its entries one at a
 * time. Event handlers turn character switches, inventory gains and the first stage of a chapter
 * into notifications.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : Singleton<NotificationManager> {
    public class NotificationData {
        public Sprite sprite;
        public string text;
        public float duration;
        public float animationTime;
        public NotificationData(Sprite sprite, string text, float duration, float animationTime) {
            this.sprite = sprite;
            this.text = text;
            this.duration = duration;
            this.animationTime = animationTime;
        }
    }

    public GameObject scrollPrefab;
    /// <summary>
    /// Because this is a stack, when several notifications are waiting the newest one queued is
    /// shown first.
    /// </summary>
    private static Stack<NotificationData> stack = new Stack<NotificationData>();
    private Vector3 originalPos;
    private float originalWidth;
    // Use this for initialization
    void Start() {
        originalPos = scrollPrefab.transform.position;
        originalWidth = scrollPrefab.GetComponent<RectTransform>().GetWidth();
        StartCoroutine(Running());
    }

    public static void Notify(string message = "", Sprite sprite = null, string bra = "", string usa = "", float duration = 0, float secondsPerLetter = 0.2f, float animationTime = 2f, bool useStack = true) {
        // Localizes only when both strings are given; otherwise message is used as passed.
        if (bra != string.Empty && usa != string.Empty)
            message = LocalizationManager.Get(bra, usa);

        // With no explicit duration the stay time scales with length: 20 characters at 0.2 s per
        // letter stay 4 seconds.
        NotificationData data = new NotificationData(sprite, message, duration > 0 ? duration : secondsPerLetter * message.Length, animationTime);

        if (useStack) {
            stack.Push(data);
        } else {
            instance.StartCoroutine(instance.Notifying(data));
        }
    }

    IEnumerator Running() {
        while (true) {
            yield return new WaitForSeconds(0.2f);
            if (stack.Count == 0) {
                continue;
            } else {
                // Waits for this notification to finish before polling again, so stacked
                // notifications never overlap.
                yield return Notifying(stack.Pop());
            }
        }
    }

    IEnumerator Notifying(NotificationData data) {
        // Exits before any banner is created, so a notification popped while skipping is dropped
        // rather than kept.
        if (PlaybackManager.instance.skipNotification) {
            yield break;
        }
        // The prefab object is the template; each banner is a copy parented to this manager and
        // destroyed at the end.
        var scroll = Instantiate(scrollPrefab, scrollPrefab.transform.position, scrollPrefab.transform.rotation, transform);
        scroll.SetActive(true);
        scroll.GetComponentInChildren<Text>().text = data.text;
        scroll.GetComponentInChildrenByName<Image>("Icon").sprite = data.sprite;
        scroll.GetComponentInChildrenByName<Image>("Icon").color = data.sprite != null ? Color.white : Color.clear;
        // MoveFrom starts the banner 1.1 widths left of the template's position and eases it back
        // there.
        iTween.MoveFrom(scroll, iTween.Hash("position", originalPos + (Vector3.left * 1.1f * originalWidth), "time", data.animationTime, "easetype", iTween.EaseType.easeOutQuad));
        yield return iTweenUtils.WaitingItween(scroll);
        yield return new WaitForSeconds(data.duration);
        // Slides out by the same offset.
        iTween.MoveAdd(scroll, iTween.Hash("amount", Vector3.left * 1.1f * originalWidth, "time", data.animationTime, "easetype", iTween.EaseType.easeInQuad));
        yield return iTweenUtils.WaitingItween(scroll);
        scroll.transform.position = originalPos;
        Destroy(scroll);
    }


    public override void OnEventRaised(CustomHash hash) {
        base.OnEventRaised(hash);
        if (hash.Get("event", string.Empty) == "OnMoveStart" && hash.Get<bool>("notification", false)) {
            Notify(LocalizationManager.Get("Jogando com ", "Playing With ") + MoveManager.instance.currentCharacter.GetLocalizedNickname());
        }
        if (hash.Get("event", string.Empty) == "OnAddInventoryItem") {
            var title = hash.Get("title", string.Empty);
            var quantity = hash.Get("quantity", 0);
            var sprite = hash.Get<Sprite>("sprite");
            Notify("+1 " + title + (quantity > 1 ? string.Empty : "-" + quantity), sprite, duration: 2, animationTime: 0.5f, useStack: false);
        }
        if (hash.Get("event", string.Empty) == "OnStageInitialized" && StageManager.instance.currentStageInstance.IsFirstStage) {
            // The chapter number is the zero-based index plus one, so index 0 shows as Chapter 1.
            int chapterNumber = StageManager.GetLastPlayedChapter().GetMyChapterIndex + 1;
            string chapterTitle = StageManager.GetLastPlayedChapter().chapterData.GetLocalizedTitle;
            this.ExecuteIn(1, () => {
                Notify(LocalizationManager.Get("Capítulo ", "Chapter ") + chapterNumber + " " + chapterTitle);
            });
        }
    }
}
