/*
 * Runs a multiple-choice question as a coroutine that shows a panel, builds one button per option
 * and waits until the right button is clicked before hiding the panel again. GameplayChoice resets
 * the question state on the shared instance, rebuilds the buttons through CleanButtons and
 * GenerateButton, and then yields GameplayManager.ExecutingGameplay with a win check that reads
 * finish. Each button's listener calls OnClickChoice, which compares the button's sibling index
 * with rightAnswer and, on a match, schedules finish to become true. In skip mode, transitions
 * take no time and finish is set shortly after the buttons appear, with no click needed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceController : MonoBehaviour
{
    public ChoiceUI choicePrefab;
    public Transform buttonsParent;
    public MovingRectTransform choicePanel;
    public Text title;

    [HideInInspector]
	public int currentChoice = -1;
    private bool choosedRightAnswer;
    private bool finish;
    private int rightAnswer;

    /// <summary>
    /// Resolved through GameplayManager.Get on every access rather than cached, so each use of
    /// instance in GameplayChoice looks the controller up again.
    /// </summary>
    public static ChoiceController instance {
		get { 
			return GameplayManager.Get<ChoiceController>();
		}
	}

	
	public static IEnumerator GameplayChoice (string titleusa = "", 
	                                          string titlebra = "", 
	                                          int    rightAnswer = 0,
											  string[] optionsbra=null,
											  string[] optionsusa=null,
											  string[] options=null,
											  float transitionTime = 0.3f)
	{
		// The localized arrays replace options only when both are given; otherwise the caller must
		// pass options, because the loop below reads options.Length.
		if (optionsbra!=null && optionsusa!=null)
		{
			options = LocalizationManager.Get<string[]>(optionsbra,
	                                                    optionsusa);
			
		}

		instance.gameObject.SetActive (true);

		// Skip mode turns both the show and the hide into instant transitions.
		if (Singleton<PlaybackManager>.instance.skipChoices)
			transitionTime = 0f;
		
		instance.choicePanel.Show(Direction.Down, transitionTime);
		
		instance.title.text=LocalizationManager.Get<string>(titlebra,
		                                                    titleusa);

		// These fields persist on the instance between questions, so they must be reset here
		// before any new button can be clicked.
		instance.choosedRightAnswer=false;
		instance.finish = false;
		instance.rightAnswer = rightAnswer;
		instance.CleanButtons();

		for (int i = 0; i < options.Length; i++) 
		{
			instance.GenerateButton(options[i]);
		}

		System.Func<bool> hasWon = delegate {
			return instance.finish;
		};
		
		// In skip mode, ExecuteIn(0.05f) sets finish so the wait below ends without any player
		// input.
		if (Singleton<PlaybackManager>.instance.skipChoices)
			instance.ExecuteIn(0.05f, delegate {
				instance.finish = true;
			});
			
		//Choice is made, wait till player click wrong or right
		yield return GameplayManager.ExecutingGameplay(haswon: hasWon);

		// The 0.7 second pause leaves the green or red feedback visible before the panel slides
		// away; skip mode omits it.
		if (!Singleton<PlaybackManager>.instance.skipChoices)
			yield return new WaitForSeconds(0.7f);
		
		instance.choicePanel.Hide (Direction.Down, transitionTime);

		instance.gameObject.SetActive(false);
	}

    void OnClickChoice(ChoiceUI choiceUI)
    {
        // Once the right answer is found, later clicks are ignored; wrong answers can be clicked
        // again and again.
        if (choosedRightAnswer)
            return;

        // rightAnswer is a zero-based position among buttonsParent's children, so a value of 0 is
        // meant to match the button built from options[0].
        choosedRightAnswer=rightAnswer==choiceUI.transform.GetSiblingIndex();
        if (choosedRightAnswer)
        {
            AnimUtils.AnimateFocus(choiceUI.gameObject, 0.5f, 1f);
            SoundManager.PlayAudio("Correct", volume: 0.5f);
            // Alpha is set to zero first, so the green fade starts from a transparent button.
            choiceUI.button.image.canvasRenderer.SetAlpha(0f);
            this.FadeImageTo(choiceUI.button.image, time: 0.5f, color: Color.green, initialDelay: 0.05f);

            // finish is set one second later, which keeps the question open long enough for the
            // focus animation to play.
            this.ExecuteIn(1f, delegate {
                finish = true;
            });
        }
        else
        {
            this.FadeImageTo(choiceUI.button.image, time: 0.5f, color: Color.red, initialDelay: 0.05f);
            AnimUtils.AnimateFocus(choiceUI.gameObject, 0.3f, 0.2f);
            SoundManager.PlayAudio("Wrong", volume: 0.5f);
        }
    }

	private void GenerateButton(string text)
	{
		ChoiceUI newChoiceUI = Instantiate(choicePrefab.gameObject).GetComponent<ChoiceUI>();
		newChoiceUI.text.text = text;

		newChoiceUI.transform.SetParent(buttonsParent);
		// SetParent keeps world transforms by default, which can change the local scale under a
		// scaled canvas; resetting it keeps the button at prefab size.
		newChoiceUI.transform.localScale = Vector3.one;

		// The delegate captures this button's ChoiceUI, so OnClickChoice receives the button that
		// was actually clicked.
		newChoiceUI.button.onClick.AddListener(delegate 
		                                       {
		                                       		OnClickChoice(newChoiceUI);
		                                       });
	}

	private void CleanButtons()
	{
		// Removes every button from the previous question before new ones are generated.
		Button[] buttons = buttonsParent.GetComponentsInChildren<Button>();
		for (int i = 0; i < buttons.Length; i++) 
		{
			Destroy(buttons[i].gameObject);
		}
	}
}
