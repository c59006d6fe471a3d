using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's dialogue, narration, NPC talk and notifications (J7).</summary>
    public static partial class Scenes
    {
        static void BuildTalkParts(Transform game)
        {
            Transform talkButtons = UI("ButtonsParent", Get<InteractionManager>(game).transform).transform;
            for (int i = 0; i < 3; i++)
                UI("TalkButton" + i, talkButtons, typeof(Image), typeof(Button)).GetComponent<Button>().targetGraphic = talkButtons.GetChild(i).GetComponent<Image>();
            var notifications = Get<NotificationManager>(game);
            notifications.scrollPrefab = UI("Scroll", notifications.transform, typeof(Image));
            UI("Text", notifications.scrollPrefab.transform, typeof(Text));
            UI("Icon", notifications.scrollPrefab.transform, typeof(Image));
        }

        static void FinishTalkParts(Transform game)
        {
            Get<NarrativeManager>(game).titleBackground.gameObject.SetActive(false);
            Get<DialogManager>(game).dialogBox.gameObject.SetActive(false);
            Get<NotificationManager>(game).scrollPrefab.SetActive(false);
        }
    }
}
