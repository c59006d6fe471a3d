/*
 * Each test stores a language preference, then calls Play to load the Game scene at a zero-based
 * chapter and stage index, and drives the stage with Space, clicks and elapsed engine time. The
 * checks read caption or subtitle text and the event names that Play's dialog callback has
 * collected in the shared events list. Tests with NPCs first wait for Controlled to return the
 * player's character and then place an NPC, or the character, within reach.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Narration captions and spoken lines in the chosen language, advanced by Space, a click or
    /// time; a talk button for each NPC with dialog within reach of the controlled character.
    /// </summary>
    public class TalkTests : PlayingStageTest
    {
        [Fact]
        public void NarrationShowsEachCaptionInTheChosenLanguageUntilSpaceAClickOrItsTime()
        {
            // Stored before Play, so the preference is in place when the Game scene loads; the
            // English captions below are the ones expected for "USA".
            PlayerPrefs.SetString("Language", "USA");
            Play(0, 0);
            var narrative = NarrativeManager.instance;
            // The test fails unless narration is showing within the RunUntil limit of 300.
            Assert.True(Engine.RunUntil(() => narrative.IsShowing, 300));

            Assert.Equal("It was a time of wealth for Egypt.", narrative.textTitle.text);
            Assert.Equal("Chapter 1 Moses in Egypt", NotificationManager.instance.GetComponentInChildren<Text>().text);
            // The first caption is advanced by Space, the second by a click, and the third, after
            // 6 seconds with no input, by its own time; each 1.5 second wait lets the next caption
            // appear.
            Press(KeyCode.Space);
            Engine.RunSeconds(1.5f);
            Assert.Equal("Time of many ships, monuments and big cities.", narrative.textTitle.text);
            Click(narrative.titleButton);
            Engine.RunSeconds(1.5f);
            Assert.Equal("The profit was multiplied by the work of their slaves.", narrative.textTitle.text);
            Engine.RunSeconds(6f);
            Assert.Equal("With lot of markets its habitants lived with comfort.", narrative.textTitle.text);
            // Four captions were shown (the first, then after Space, after the click and after the
            // timeout), each raising OnNarrative once.
            Assert.Equal(4, events.FindAll(e => e == "OnNarrative").Count);
        }

        [Fact]
        public void TalkButtonForAnNpcWithinReachSpeaksItsLinesUntilSpaceAClickOrTheirTime()
        {
            PlayerPrefs.SetString("Language", "USA");
            Play(0, 1);
            Character player = Controlled();
            Transform talkButtons = InteractionManager.instance.buttonsParent;
            // Placed 3 units to the right of the player so it is within reach; each line has a
            // Portuguese and an English variant, and only the usa ones are expected here.
            CharacterManager.Spawn(recipe: "EgyptianMan", position: player.transform.position + Vector3.right * 3,
                interaction_bra: "Bom dia!", interaction_usa: "Good morning!",
                interaction_bra1: "O Nilo subiu.", interaction_usa1: "The Nile has risen.",
                interaction_bra2: "Até logo.", interaction_usa2: "See you.");
            Engine.RunSeconds(1f);
            // Only the first of three talk buttons is active, one for the single NPC within reach.
            Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => talkButtons.GetChild(i).gameObject.activeSelf));

            Click(talkButtons.GetChild(0));
            Text subtitle = DialogManager.instance.dialogSubtitle.text;
            // The speaker is shown in bold as "Egyptian", not as the recipe name.
            Assert.Equal("<b>Egyptian</b>: Good morning!", subtitle.text);
            Engine.RunSeconds(1f);
            Press(KeyCode.Space);
            Engine.RunSeconds(1f);
            Assert.Equal("<b>Egyptian</b>: The Nile has risen.", subtitle.text);
            Click(subtitle);
            Engine.RunSeconds(1f);
            Assert.Equal("<b>Egyptian</b>: See you.", subtitle.text);
            Engine.RunSeconds(4f);
            Assert.False(subtitle.gameObject.activeInHierarchy);
            // Each of the three lines is wrapped in OnDialogStart and OnDialogEnd, and the whole
            // talk in OnStartTalk and OnEndTalk; the filter drops unrelated events such as
            // OnNarrative.
            Assert.Equal(new[] { "OnStartTalk", "OnDialogStart", "OnDialogEnd", "OnDialogStart", "OnDialogEnd", "OnDialogStart", "OnDialogEnd", "OnEndTalk" },
                events.FindAll(e => e.Contains("Talk") || e.StartsWith("OnDialog")));

            // Space held through a whole talk starts it once, not again each time it ends.
            events.Clear();
            Input.PressKey(KeyCode.Space, 300);
            Engine.RunSeconds(10f);
            Assert.Single(events.FindAll(e => e == "OnStartTalk"));
        }

        [Fact]
        public void AStreetNpcsNextTalkIsInTheChosenLanguageToo()
        {
            PlayerPrefs.SetString("Language", "Brazil");
            Play(0, 1);
            Character player = Controlled();
            // 5 units right of the Corner spot in HousesDesertSide brings a street NPC within
            // reach during the 5 second wait.
            player.transform.position = ScenarioManager.GetSpotPos("HousesDesertSide", "Corner") + Vector3.right * 5;
            Engine.RunSeconds(5f);
            Text subtitle = DialogManager.instance.dialogSubtitle.text;
            Input.PressKey(KeyCode.Space);
            Engine.RunSeconds(1f);
            Assert.Equal("<b>Hebreia</b>: Eu estudo na Per Ankh Casa da Vida!", subtitle.text);
            // After 10 more seconds, Space starts the NPC's next talk, which must still be in
            // Portuguese.
            Engine.RunSeconds(10f);
            Input.PressKey(KeyCode.Space);
            Engine.RunSeconds(1f);
            Assert.Equal("<b>Hebreia</b>: Lá curamos pessoas com malária e outras doenças causadas pelo rio", subtitle.text);
        }

        [Fact]
        public void PitrasFirstLineIn0109ComesWithinSecondsOfTheStagesStart()
        {
            Play(0, 8);
            // Play(0, 8) is stage 01-09, because Play takes zero-based indexes.
            Assert.True(Engine.RunUntil(() => StageManager.instance.currentStageInstance is MosesYoungVisitsHebrews, 300));
            // The first line must appear within a limit of 150, half the 300 allowed for the stage
            // to start.
            Assert.True(Engine.RunUntil(() => DialogManager.instance.dialogSubtitle.text.text == "<b>Pitra</b>: Filho!", 150));
        }
    }
}
