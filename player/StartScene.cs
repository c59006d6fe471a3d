/*
 * Builds the title screen: StartPanel and ChaptersPanel at the root, a chapter card prefab, sized
 * settings sliders and the menus hidden, with a GPGSManager on its own object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    public static partial class Scenes
    {
        /// <summary>The title screen: StartPanel with its menus (hidden until asked for), the chapter
        /// list beside it (a chapter card is its button), and the games service kept across scenes.</summary>
        static void BuildStart()
        {
            var startPanel = UI("StartPanel", null, typeof(StartPanel)).GetComponent<StartPanel>();
            startPanel.chaptersPanel = UI("ChaptersPanel", null, typeof(ChaptersPanel)).GetComponent<ChaptersPanel>();
            startPanel.chaptersPanel.chapterUIPrefab = Engine.BuildPrefab("ChapterUI", typeof(RectTransform), typeof(Button), typeof(ChapterUI)).GetComponent<ChapterUI>();
            // Must come before the lines below, which read stageGuide, settingsMenu and the menus
            // from startPanel and would throw NullReferenceException if those were still unset.
            Engine.FillSerializedReferences(startPanel.gameObject);
            Engine.FillSerializedReferences(startPanel.chaptersPanel.gameObject);
            startPanel.stageGuide.buttonUIPrefab = Engine.BuildPrefab("StageButton", typeof(RectTransform), typeof(Button)).GetComponent<Button>();
            ScrollRect stages = startPanel.stageGuide.stagesScrollRect;
            stages.verticalScrollbar = UI("Scrollbar", stages.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
            // Each slider steps through indexes 0..last in whole numbers: with six quality levels,
            // maxValue is 5.
            foreach (var (slider, last) in new[] { (startPanel.settingsMenu.qualitySlider, QualitySettings.names.Length - 1), (startPanel.settingsMenu.aspectSlider, startPanel.settingsMenu.aspects.Length - 1) })
            {
                slider.maxValue = last;
                slider.wholeNumbers = true;
            }
            foreach (MonoBehaviour menu in new MonoBehaviour[] { startPanel.exitMenu, startPanel.stageGuide, startPanel.settingsMenu, startPanel.chaptersPanel })
                menu.gameObject.SetActive(false);
            new GameObject("GPGSManager").AddComponent<GPGSManager>();
        }
    }
}
