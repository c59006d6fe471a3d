using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's dialogue, narration, NPC talk and notifications.</summary>
    public static partial class Scenes
    {
        static void BuildTalkParts(Transform game)
        {
            Transform talkButtons = UI("ButtonsParent", Get<InteractionManager>(game).transform).transform;
            for (int i = 0; i < 3; i++)
                UI("TalkButton" + i, talkButtons, typeof(Image), typeof(Button)).GetComponent<Button>().targetGraphic = talkButtons.GetChild(i).GetComponent<Image>();
            // The caption's background is its button; the caption's text sits on it.
            var narrative = Get<NarrativeManager>(game);
            narrative.titleBackground = UI("titleBackground", narrative.transform, typeof(Image), typeof(Button)).GetComponent<Image>();
            narrative.titleButton = narrative.titleBackground.GetComponent<Button>();
            narrative.titleButton.targetGraphic = narrative.titleBackground;
            narrative.textTitle = UI("textTitle", narrative.titleBackground.transform, typeof(Text)).GetComponent<Text>();
            var notifications = Get<NotificationManager>(game);
            notifications.scrollPrefab = UI("Scroll", notifications.transform, typeof(Image));
            UI("Text", notifications.scrollPrefab.transform, typeof(Text));
            UI("Icon", notifications.scrollPrefab.transform, typeof(Image));
        }

        static void FinishTalkParts(Transform game)
        {
            // Hidden until the scripts show them: the talk buttons (while the player controls a
            // character), the caption, the speech boxes and the notification's template.
            Get<InteractionManager>(game).buttonsParent.gameObject.SetActive(false);
            Get<NarrativeManager>(game).titleBackground.gameObject.SetActive(false);
            var dialog = Get<DialogManager>(game);
            dialog.dialogBox.gameObject.SetActive(false);
            dialog.dialogSubtitle.gameObject.SetActive(false);
            Get<NotificationManager>(game).scrollPrefab.SetActive(false);
        }
    }
}
