/*
 * Help panel. Start fills the headings with localized text, the about section with the current
 * stage's title and summary, and the help section with the string stored by SetHelpText. It then
 * records a ClickedHelpStage analytics event tagged with the stage id.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class HelpBook : CatalogBook {

    public Text aboutStageTitle;
    public Text aboutStage;
    public Text helpStageTitle;

    public Text helpstage;
    public Text helpTitle;

    /// <summary>
    /// PlayerPrefs key shared by SetHelpText and GetCurrentHelpLocalized.
    /// </summary>
    public static string currentHelpPlayerPrefsKeys = "CurrentHelp";

    void Start() {
        helpTitle.text = LocalizationManager.Get<string>("Ajuda", "Help");
        aboutStageTitle.text = LocalizationManager.Get<string>("Sobre A Cena", "About this Scene");
        helpStageTitle.text = LocalizationManager.Get<string>("O que devo fazer?", "What should I do?");
        aboutStage.text = "Cena : " + Singleton<StageManager>.instance.currentStageInstance.GetTitleLocalized +
            "\n\n" + "Resumo: " + Singleton<StageManager>.instance.currentStageInstance.GetAboutLocalized;
        // Shows whatever SetHelpText stored last; PlayerPrefs returns an empty string when nothing
        // has been stored.
        helpstage.text = GetCurrentHelpLocalized();

        //analytics
        string eventName = "ClickedHelpStage";
        Dictionary<string, object> eventValuePairs = new Dictionary<string, object> {
            { "StageId",StageManager.GetCurrentStageId }//track if the click of clicking help is higher on a specific stage
        };
        Analytics.CustomEvent(eventName, eventValuePairs);
    }
    public static void SetHelpText(string help) {
        PlayerPrefs.SetString(currentHelpPlayerPrefsKeys, help);
    }
    public static string GetCurrentHelpLocalized() {
        return PlayerPrefs.GetString(currentHelpPlayerPrefsKeys);
    }
}
